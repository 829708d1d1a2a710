/*
 * Builds one entity in a fresh scene from name, value field pairs, then checks how it takes
 * damage: a hit under its resistance, and repeated hits after it has died.
 */
using BRIREVAN.Events;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EntityTests
    {
        private static Entity Make(params object[] fields)
        {
            Scene.Fresh();
            Entity entity = null;
            Host.LoadScene(() =>
            {
                GameObject go = Scene.Make("Entity");
                go.AddComponent<CharacterController>();
                entity = Scene.Add<Entity>(go, fields);
            });
            Host.Step(Commands.FrameTime);
            return entity;
        }

        [Fact]
        public void DamageBelowResistanceTakesNothing()
        {
            Entity entity = Make("baseHealth", 100, "baseResistance", 3);

            // 2 is under the resistance of 3, so health must stay at 100.
            entity.TakeDamage(2, null);
            Assert.Equal(100, entity.health.Value);
        }

        [Fact]
        public void DamageOnTheDeadRaisesNoSecondDeath()
        {
            Entity entity = Make("baseHealth", 20);
            int deaths = 0;
            EventManager.Instance.AddListener<EntityDieEvent>(e => { if (e.entity == entity) deaths++; });

            entity.TakeDamage(50, null);
            // The second hit lands on an entity already dead from the first, and the test expects
            // no second death event; after the step the entity is destroyed, so it compares equal
            // to null.
            entity.TakeDamage(50, null);
            Host.Step(Commands.FrameTime);

            Assert.Equal(1, deaths);
            Assert.True(entity == null);
        }
    }
}
