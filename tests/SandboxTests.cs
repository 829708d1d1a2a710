/*
 * Plays the sandbox scene through typed commands and checks its smaller systems one test at a
 * time. These cover the knight's actions, mana, speed and gold, the inventory, shop and stats
 * panels, several enemy AIs, a camera, flags and events. Start builds a fresh scene with its own
 * prefs file and plays the opening input. Play feeds further lines into the same scene and returns
 * what it printed, so tests alternate Play calls with asserts on objects found by name. Passing
 * the same prefs path to Start twice carries saved flags from one scene build to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRIREVAN.Events;
using Gameplay.Inventory;
using ObtaTo.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SandboxTests
    {
        private static string Start(string input = "", string prefs = null)
        {
            // Uses a new temporary prefs file unless the caller passes one to reuse.
            Host.PlayerPrefsPath = prefs ?? Path.GetTempFileName();
            SandboxScene.Build(1);
            return Play(input);
        }

        // The player's typed lines (the first frame runs first, as at the start); returns what the screen printed.
        private static string Play(string input)
        {
            StringWriter output = new StringWriter();
            // Semicolons become line breaks, so a whole sequence fits in one string that
            // Commands.Run reads line by line.
            Commands.Run(new StringReader(input.Replace(';', '\n')), output);
            return output.ToString();
        }

        private static T Get<T>(string name)
        {
            // GameObject.Find returns null for a missing or inactive object, in which case
            // GetComponent throws.
            return GameObject.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// The knight is looked up anew on every use.
        /// </summary>
        private static Character Knight => Get<Character>("Player");

        [Fact]
        public void KnightSlashesFiresTrapsAndEarnsGoldForTheKill()
        {
            Start("wait 3");
            Character monster = Get<Character>("Monster");

            // Pointing at 3,0 and pressing mouse0 then mouse1 leaves the monster at 20 and puts
            // action 0 off ready.
            Play("point 3 0; press mouse0; press mouse1");
            Assert.Equal(20, monster.getPv());
            Assert.False(Knight.getAction(0).getReady());

            // Action1 at 7,0 with a second of waiting leaves the monster at 5 and mana at 72.
            Play("point 7 0; press Action1; press mouse1; wait 1");
            Assert.Equal(5, monster.getPv());
            Assert.Equal(72, Knight.getPm());

            // Action3 lays a trap at 3,0. After 5 s the monster is gone, mana is 70, and 50 gold
            // shows both in the state and in the printed text.
            string screen = Play("press Action3; point 3 0; press mouse1; wait 5; show");
            Assert.True(monster == null);
            Assert.Equal(70, Knight.getPm());
            Assert.Equal(50, Knight.getGold());
            Assert.Contains("[text] UpdateGold: Gold : 50", screen);
            Assert.DoesNotContain("[character] Monster", screen);
        }

        [Fact]
        public void KnightWalksOnTheAxesAndTheBoostRaisesSpeedForFiveSeconds()
        {
            // One second of full forward input moves about 7 units, which is the base speed.
            Start("axis Vertical 1; wait 1; axis Vertical 0");
            Assert.Equal(7f, Knight.transform.position.z, 0);

            Play("press Action2; press mouse1; axis Horizontal -1; wait 1; axis Horizontal 0");
            // The boosted speed of 9.45 is 1.35 times the base 7, so one second of left input
            // covers about 9.45 units in x.
            Assert.Equal(9.45f, Knight.getSpeed(), 3);
            Assert.Equal(73, Knight.getPm());
            Assert.Equal(-9.45f, Knight.transform.position.x, 0);

            // A second mouse1 press costs no mana.
            Play("press mouse1");
            Assert.Equal(73, Knight.getPm());

            // After 5 more seconds the boost has ended: speed is back at base and PowerUp is
            // removed.
            Play("wait 5");
            Assert.Equal(7f, Knight.getSpeed(), 3);
            Assert.Null(Knight.GetComponent<PowerUp>());
        }

        [Fact]
        public void ActionsNeedManaWhenSelectedAndWhenLaunched()
        {
            Start();
            // With mana lowered by 73, Action1 can still be selected.
            Knight.removePm(73);
            Play("press Action1");
            Assert.Equal("Slash", Knight.m_current_action.getName());

            Play("press Action3; point 5 5");
            // Removing one more point after choosing Action3 leaves mana at 1. Launching then
            // spends nothing, places no trap and keeps the action ready.
            Knight.removePm(1);
            Play("press mouse1; wait 0.1");
            Assert.Equal(1, Knight.getPm());
            Assert.Null(GameObject.Find("FireTrap(Clone)"));
            Assert.True(Knight.getAction(3).getReady());
        }

        [Fact]
        public void MonsterWalksToThePlayerAndHitsOnCooldown()
        {
            string screen = Start("wait 3; show");
            // After 3 s the player has lost 2 of 40 health, and the monster stands about 3 units
            // from the origin.
            Assert.Contains("[character] Player at (0.00, 0.00, 0.00) health 38/40", screen);
            Assert.Equal(3f, Vector3.Distance(Get<Transform>("Monster").position, Vector3.zero), 1);

            // No hit lands in the next second, and the second hit lands within the 1.5 s after
            // that, leaving 36.
            Play("wait 1");
            Assert.Equal(38, Knight.getPv());
            Play("wait 1.5");
            Assert.Equal(36, Knight.getPv());
        }

        [Fact]
        public void InventaireShowsCountsAndIconsUsesAndPicksUp()
        {
            string screen = Start("press I; show");
            Assert.Contains("[text] Case0Nombre: 2", screen);
            Assert.Equal("pomme", Get<Image>("Case0Icone").sprite.name);
            Assert.Equal("pain", Get<Image>("Case2Icone").sprite.name);

            // Using slot 0 lowers its count to 1.
            screen = Play("click Utiliser0; show");
            Assert.Contains("[text] Case0Nombre: 1", screen);

            // Pressing O shows armure1 in slot 1.
            Play("press O");
            Assert.Equal("armure1", Get<Image>("Case1Icone").sprite.name);

            // R picks up the Banane object: it leaves the scene, joins listeInventaire and shows
            // in slot 3, while PotionBleue stays.
            Play("press R; press I");
            Inventaire inventaire = Get<Inventaire>("Inventaire");
            Assert.Contains("banane", inventaire.listeInventaire);
            Assert.Equal("banane", Get<Image>("Case3Icone").sprite.name);
            Assert.Null(GameObject.Find("Banane"));
            Assert.NotNull(GameObject.Find("PotionBleue"));

            // After Utiliser6 and C, the list holds 4 entries and the canvas is disabled.
            Play("click Utiliser6; press C");
            Assert.Equal(4, inventaire.listeInventaire.Count);
            Assert.False(inventaire.GetComponent<Canvas>().enabled);
        }

        [Fact]
        public void AnEmptySpellsViewLeavesTheConsumablesNextCellAlone()
        {
            string screen = Start("press I; press P; press R; press I; show");
            Assert.Contains("[text] Case0Nombre: 2", screen);
            Assert.Equal("pomme", Get<Image>("Case0Icone").sprite.name);
            Assert.Equal("banane", Get<Image>("Case3Icone").sprite.name);
        }

        [Fact]
        public void BoutiqueSellsWhatIsAffordableIntoTheInventaire()
        {
            // M enables both the shop and the merchant prompt.
            Start("press M");
            Assert.True(Get<Canvas>("Boutique").enabled);
            Assert.True(Get<Canvas>("MarchandPrompt").enabled);

            // Each purchase costs the price shown, taken off the money of the Stats panel (500).
            string screen = Play("click ArticleArmure; click InfoAcheter; wait 0.02; show");
            // Armour priced at 250 leaves 250 of the 500. The inventory then holds two armure1
            // entries.
            Assert.Contains("Armure lvl 1 \n Prix : 250", screen);
            Assert.Contains("ACHAT EFFECTU", screen);
            Assert.Contains("[text] StatsMoney: Money : 250", screen);
            Assert.Equal(2, Get<Inventaire>("Inventaire").InventaireItems.Count(i => i == "armure1"));

            // Two apple purchases bring money to 0 and the list to 5 entries.
            screen = Play("click ArticlePomme; click InfoAcheter; click InfoAcheter; wait 0.02; show");
            Assert.Contains("[text] StatsMoney: Money : 0", screen);
            Assert.Equal(5, Get<Inventaire>("Inventaire").listeInventaire.Count);

            // With no money left, the banana's buy button cannot be clicked, the refusal text
            // shows, and the list stays at 5.
            screen = Play("click ArticleBanane; click InfoAcheter; show");
            Assert.Contains("InfoAcheter cannot be clicked", screen);
            Assert.Contains("[text] InfoAcheterTexte: Vous ne pouvez pas l'acheter", screen);
            Assert.Equal(5, Get<Inventaire>("Inventaire").listeInventaire.Count);

            // FermerInfo disables the info canvas, and M disables the shop again.
            Play("click FermerInfo; press M");
            Assert.False(Get<Canvas>("Info").enabled);
            Assert.False(Get<Canvas>("Boutique").enabled);
        }

        [Fact]
        public void StatistiquesInventoryAndShop()
        {
            string screen = Start("show");
            Assert.Contains("[text] StatsMoney: Money : 500", screen);
            Assert.Contains("[text] StatsVie: Vie : 40", screen);

            Play("press I");
            Assert.True(Get<Canvas>("Inventory").enabled);
            Assert.Equal("heal", Get<Image>("InventorySlot0Icon").sprite.name);
            Assert.False(Get<Image>("InventorySlot1Icon").enabled);
            Play("press B");
            Assert.True(Get<Canvas>("Shop").enabled);
            Play("press C");
            Assert.False(Get<Canvas>("Inventory").enabled);
            Assert.False(Get<Canvas>("Shop").enabled);

            // A bare entity with a CharacterController takes 50 damage, then the shop's first two
            // items are used on it, ending at 70 health and speed 7.
            Entity entity = new GameObject("Target", typeof(CharacterController)).AddComponent<Entity>();
            entity.TakeDamage(50, null);
            List<Item> items = Get<Shop>("Shop").items;
            ((Consumable)items[0]).Use(entity);
            ((Consumable)items[1]).Use(entity);
            Assert.Equal(70, entity.health.Value);
            Assert.Equal(7, entity.speed.Value);
        }

        [Fact]
        public void LaseratorShootsAFireballAtThePlayerInItsAreaAndFlees()
        {
            // After 0.1 s a fireball exists. 0.1 s later it is nearer the origin, where the player
            // stands, while the Laserator is further away.
            Start("wait 0.1");
            GameObject shot = GameObject.Find("Fireball(Clone)");
            Assert.NotNull(shot);
            Transform laserator = Get<Transform>("Laserator");
            float before = Vector3.Distance(shot.transform.position, Vector3.zero);
            float away = Vector3.Distance(laserator.position, Vector3.zero);
            Play("wait 0.1");
            Assert.True(Vector3.Distance(shot.transform.position, Vector3.zero) < before);
            Assert.True(Vector3.Distance(laserator.position, Vector3.zero) > away);
            // One shot while the player stays in the area.
            Assert.Single(Host.SceneObjects, go => go.name == "Fireball(Clone)");

            // Walking forward for a second, then standing 2 s, leaves no fireball. Walking back
            // diagonally for 1.2 s brings a new one.
            Play("axis Vertical 1; wait 1; axis Vertical 0; wait 2");
            Assert.Null(GameObject.Find("Fireball(Clone)"));
            Play("axis Vertical -1; axis Horizontal -1; wait 1.2");
            Assert.NotNull(GameObject.Find("Fireball(Clone)"));
        }

        [Fact]
        public void PatrolLoopsItsWaypointsAndObtaToFollowsPatrolsFleesAndWaits()
        {
            Start();
            Transform patroling = Get<Transform>("ObtaToPatrol");
            Transform fleeing = Get<Transform>("ObtaToFleeing");
            Vector3 patrolStart = patroling.position;
            Vector3 fleeStart = fleeing.position;
            Transform patrol = Get<Transform>("Patrol");
            Vector3[] pos = Get<PatrolTree>("Patrol").pos;
            List<int> visited = new List<int>();
            // Runs 650 waits of 0.02 s, 13 s in all. A waypoint index is recorded when the patrol
            // comes within 0.11 of it at height 1, skipping a repeat of the last index, so
            // 0,1,2,3,0 is one full loop back to the start.
            for (int frame = 0; frame < 650; frame++)
            {
                Play("wait 0.02");
                for (int i = 0; i < pos.Length; i++)
                {
                    if (Vector3.Distance(patrol.position, new Vector3(pos[i].x, 1, pos[i].z)) < 0.11f && (visited.Count == 0 || visited[^1] != i))
                    {
                        visited.Add(i);
                    }
                }
            }
            Assert.Equal(new[] { 0, 1, 2, 3, 0 }, visited);

            Play("wait 3.5");
            Enemy enemy = Get<Enemy>("ObtaToEnemy");
            // After 3.5 s more, ObtaToEnemy is waiting within a unit of the origin.
            Assert.Equal(StateAI.WAITING, enemy.getState());
            Assert.True(Vector3.Distance(enemy.transform.position, Vector3.zero) < 1);
            // Made to flee from there, it runs away from the player, not past it.
            enemy.setState(StateAI.FLEEING);
            Play("wait 1");
            Assert.True(Vector3.Distance(enemy.transform.position, Vector3.zero) > 1.5f);

            // The patrol points stand 45 degrees apart on a circle around where the patrol began.
            List<PatrolPoint> points = patroling.GetComponent<PatrolPointManager>().patrolPoints;
            // There must be six points, each consecutive pair 45 degrees apart as seen from
            // patrolStart in the xz plane.
            Assert.Equal(6, points.Count);
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 from = points[i - 1].pp - patrolStart, to = points[i].pp - patrolStart;
                Assert.Equal(45f, Vector3.Angle(new Vector3(from.x, 0, from.z), new Vector3(to.x, 0, to.z)), 1);
            }
            Assert.True(Vector3.Distance(patroling.position, patrolStart) > 5);
            Assert.Equal(StateAI.FLEEING, fleeing.GetComponent<Enemy>().getState());
            // The fleeing one ends more than 15 units further from the origin than it began.
            Assert.True(fleeing.position.magnitude > fleeStart.magnitude + 15);
        }

        [Fact]
        public void TestTreeClimbsUntilItsActionFailsAndDummyTreeTicksOnce()
        {
            // Console output is captured during the scene's first 0.2 s and restored in finally.
            TextWriter console = System.Console.Out;
            StringWriter log = new StringWriter();
            System.Console.SetOut(log);
            try
            {
                Start("wait 0.2");
            }
            finally
            {
                System.Console.SetOut(console);
            }
            // By then TestTree must be at y 105, the log must hold the failure line, and "Custom
            // action" must appear on exactly one line.
            Assert.Equal(105f, Get<Transform>("TestTree").position.y, 3);
            Assert.Contains("[ * ] Do Failure", log.ToString());
            Assert.Single(log.ToString().Split('\n'), l => l.Trim() == "Custom action");
        }

        [Fact]
        public void OrbitCameraDragsAndIgnoresClicksOverUi()
        {
            Start("wait 1");
            Transform orbit = Get<Transform>("OrbitCamera");
            Vector3 before = orbit.position;

            // Dragging with mouse1 held from x 0 to 5 moves the camera more than half a unit while
            // it stays 2 units from the knight.
            Play("point 0 0; hold mouse1; wait 0.1; point 5 0; wait 0.5; release mouse1; wait 1");
            Assert.True(Vector3.Distance(orbit.position, before) > 0.5f);
            Assert.Equal(2f, Vector3.Distance(orbit.position, Knight.transform.position), 2);

            // A scroll of 0.5 settles the orthographic size at about 3.
            Play("axis Mouse ScrollWheel 0.5; wait 0.1; axis Mouse ScrollWheel 0; wait 2");
            Assert.Equal(3f, Get<Camera>("OrbitCamera").orthographicSize, 1);

            // Hovering a UI element makes the pointer check true, and pointing at 5,5 makes it
            // false.
            Play("hover StatsVie");
            Assert.True(UITools.IsPointerOverUIElement());
            Play("point 5 5");
            Assert.False(UITools.IsPointerOverUIElement());
        }

        [Fact]
        public void SmallParts()
        {
            string prefs = Path.GetTempFileName();
            // The prefs path is kept so the second Start reads what this one saved.
            Start("wait 2", prefs);
            Assert.Equal(Vector3.zero, Knight.transform.position);
            Assert.NotNull(GameObject.Find("Cool GameObject made from Code").GetComponent<BoxCollider>());
            Assert.False(Get<ParticleSystem>("FireFlames").isPlaying);
            // After the porte flag is set, the decal is present at 4.9 s in and gone by 5.1 s.
            FlagsManager.Instance.SetFlag("porte", true);
            Play("wait 2.9");
            Assert.NotNull(GameObject.Find("Decal"));
            Play("wait 0.2");
            Assert.Null(GameObject.Find("Decal"));

            // A rebuild with the same prefs file still reads porte as true. InvertFlag returns the
            // new value: false for porte, and true for the unset coffre.
            Start("", prefs);
            Assert.True(FlagsManager.Instance.GetFlag("porte"));
            Assert.False(FlagsManager.Instance.InvertFlag("porte"));
            Assert.True(FlagsManager.Instance.InvertFlag("coffre"));

            // The listener counts only one raise, because it is removed before the second.
            int raised = 0;
            EventManager.EventDelegate<PlayerDeathEvent> count = e => raised++;
            EventManager.Instance.AddListener(count);
            EventManager.Instance.Raise(new PlayerDeathEvent());
            EventManager.Instance.RemoveListener(count);
            EventManager.Instance.Raise(new PlayerDeathEvent());
            Assert.Equal(1, raised);
        }
    }
}
