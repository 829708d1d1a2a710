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
            Host.Step(0.02f);
            return entity;
        }

        [Fact]
        public void ResistanceLowersDamageUnlessIgnored()
        {
            Entity entity = Make("baseHealth", 100, "baseResistance", 3);

            entity.TakeDamage(10, null);
            Assert.Equal(93, entity.health.Value);
            entity.TakeDamage(2, null);
            Assert.Equal(93, entity.health.Value);
            entity.TakeDamage(10, null, true);
            Assert.Equal(83, entity.health.Value);
        }

        [Fact]
        public void DiesOnceWithItsEvent()
        {
            Entity entity = Make("baseHealth", 20);
            int deaths = 0;
            EventManager.Instance.AddListener<EntityDieEvent>(e => { if (e.entity == entity) deaths++; });

            entity.TakeDamage(15, null);
            Assert.False(entity.IsDead);
            entity.TakeDamage(50, null);
            entity.TakeDamage(50, null);
            Host.Step(0.02f);

            Assert.Equal(1, deaths);
            Assert.True(entity.IsDead);
            Assert.True(entity == null);
        }

        [Fact]
        public void HealStopsAtMax()
        {
            Entity entity = Make("baseHealth", 100);

            entity.TakeDamage(30, null);
            entity.Heal(50);

            Assert.Equal(100, entity.health.Value);
        }

        [Fact]
        public void IgniteTicksToItsEnd()
        {
            Entity entity = Make("baseHealth", 100, "baseResistance", 50);

            // 3 ticks 0.8 s apart, resistance ignored.
            entity.ApplyEffect(new Ignite(3, 5), null);
            Host.Run(1f);
            Assert.Equal(90, entity.health.Value);
            Host.Run(3f);
            Assert.Equal(85, entity.health.Value);
        }

        [Fact]
        public void RegeneratesEachSecond()
        {
            Entity entity = Make("baseHealth", 100, "baseMana", 50, "baseHealthRegen", 4, "baseManaRegen", 2);
            entity.TakeDamage(20, null);
            entity.mana.Value = 10;

            Host.Run(2.1f);

            Assert.Equal(88, entity.health.Value);
            Assert.Equal(14, entity.mana.Value);
        }

        [Fact]
        public void WalksAtItsSpeed()
        {
            Entity entity = Make("baseSpeed", 4);

            entity.SetDirection(Vector3.right);
            Host.Run(1f);
            entity.SetDirection(Vector3.zero);
            Host.Run(1f);

            Assert.InRange(entity.transform.position.x, 3.8f, 4.2f);
        }
    }
}
