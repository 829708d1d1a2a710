/*
 * Drives the game scene headlessly through Host and Commands to check monster and boss behaviour
 * end to end. Each test starts a game from the main menu, clears the level and spawns one monster
 * prefab at a chosen cell. It then steps frames while watching positions, health and the clips
 * recorded in AudioSource.ClipsPlayedAtPoint. The helpers share the singletons behind Champion,
 * Level and Map, so NewGame (or Lane, which calls it) must run before any of them is read. Sound
 * checks count the recorded clips before an action and look only at entries added after that
 * count.
 */
using System;
using System.IO;
using System.Linq;
using DefaultNamespace;
using Gameplay;
using Gameplay.Skills;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class MonsterTests
    {
        /// <summary>
        /// These properties are re-read on every access, so each new game's champion, level and map
        /// are used.
        /// </summary>
        private static Champion Champion => Player.Instance.champion;
        private static LevelManager Level => LevelManager.Instance;
        private static Map Map => Level.mapGenerator.Map;

        /// <summary>
        /// The game scene, and a new game started from the main menu as a player does.
        /// </summary>
        private static void NewGame()
        {
            // A fresh temporary prefs file per game keeps saved settings from one test out of the
            // next.
            Host.PlayerPrefsPath = Path.GetTempFileName();
            GameScene.Build(1);
            // The menu keystrokes move the selection down twice and submit, and the short wait
            // runs before the caller reads the scene.
            Type("press VerticalDown", "press VerticalDown", "press Submit", "wait 0.1");
        }

        /// <summary>
        /// Feeds each line to Commands.Execute as a typed command and discards any text it prints.
        /// </summary>
        private static void Type(params string[] lines)
        {
            foreach (string line in lines)
            {
                Commands.Execute(line, TextWriter.Null);
            }
        }

        /// <summary>
        /// Clears the level's monsters (and the dragon's shelters and health spheres) and puts a clone of the prefab at the place.
        /// </summary>
        private static T Spawn<T>(GameObject prefab, Vector3 place) where T : Entity
        {
            // Children of the level container are removed along with any dragon shelter or health
            // sphere, so none of them acts alongside the new clone.
            foreach (GameObject go in Host.SceneObjects.Where(go => go.transform.parent == Level.LevelContainer.transform
                || go.GetComponent<DragonAbri>() != null || go.GetComponent<DragonSphereHealth>() != null))
            {
                Object.Destroy(go);
            }
            // Unity's Destroy takes effect at the end of a frame, so one step is needed before the
            // new clone is added to the container.
            Host.Step();
            T monster = Object.Instantiate(prefab, Level.LevelContainer.transform).GetComponent<T>();
            monster.SetPosition(place);
            // A second step runs the clone through a frame at its place before the caller starts
            // checking it.
            Host.Step();
            return monster;
        }

        /// <summary>
        /// Map's indexer is true for a blocked cell, so a point is free when its cell reads false.
        /// </summary>
        private static bool Free(Vector3 p) => !Map[Map.TransformPosition(p)];

        /// <summary>
        /// A free cell centre at a distance from the champion in the range, whose straight line to it is (not) clear.
        /// </summary>
        private static Vector3 Cell(float min, float max, bool clear, Func<Vector3, bool> also = null)
        {
            // Cells are tried in the map's enumeration order and the first match wins. IsWayFree
            // decides whether the straight line counts as clear. The method throws, rather than
            // returning a default, when no cell fits.
            Vector3 home = Champion.transform.position;
            foreach (Coord c in Map)
            {
                Vector3 p = Map.CellCenter(c);
                float d = Vector3.Distance(p, home);
                if (!Map[c] && d >= min && d <= max && Helper.Instance.IsWayFree(p, home) == clear && (also == null || also(p)))
                {
                    return p;
                }
            }
            throw new InvalidOperationException("no such cell");
        }

        /// <summary>
        /// A new game, the champion where a clear lane of 14 runs mostly along z: its place and the lane's direction.
        /// </summary>
        private static (Vector3, Vector3) Lane()
        {
            NewGame();
            // Builds twelve directions at 30° steps and keeps those whose z part exceeds 0.5: 0°
            // (z = 1) and 30° (z ≈ 0.87) pass, 90° (z = 0) does not. It then picks the first free
            // cell and direction whose 171 samples all land in free cells. In those samples, i / 3
            // steps 0 to 56 quarter units (0 to 14 along the lane) and i % 3 - 1 offsets -0.6, 0
            // or 0.6 across it.
            Vector3[] dirs = Enumerable.Range(0, 12).Select(i => Quaternion.Euler(0, 30 * i, 0) * Vector3.forward).Where(d => Mathf.Abs(d.z) > 0.5f).ToArray();
            (Vector3 home, Vector3 dir) = Map.Where(c => !Map[c]).SelectMany(c => dirs.Select(d => (Map.CellCenter(c), d)))
                .First(t => Enumerable.Range(0, 57 * 3).All(i => Free(t.Item1 + t.d * (i / 3 * 0.25f) + Vector3.Cross(t.d, Vector3.up) * (i % 3 - 1) * 0.6f)));
            // The champion is moved onto the lane start. First throws if no cell has such a lane.
            Champion.SetPosition(home);
            return (home, dir);
        }

        // Runs the seconds with the champion kept alive; true when the dragon clawed, threw a flame or exploded.
        private static bool DragonAttacks(float seconds)
        {
            // Only clips recorded after this count are considered, so earlier sounds in the same
            // test do not count.
            int sounds = AudioSource.ClipsPlayedAtPoint.Count;
            for (int i = 0; i < seconds * 50; i++)
            {
                // Healing on each step keeps damage from killing the champion mid-run. For
                // example, 10 seconds gives 500 steps.
                Champion.Heal(1000);
                Host.Step();
            }
            return Played(10, sounds) || Played(4, sounds) || Played(3, sounds);
        }

        private static bool Played(int sfx, int from = 0)
        {
            // Matches recorded entries by clip reference from the SfxManager list, skipping the
            // first from entries.
            AudioClip clip = SfxManager.Instance.sfxList[sfx].clip;
            return AudioSource.ClipsPlayedAtPoint.Skip(from).Any(s => s.clip == clip);
        }

        [Fact]
        public void MonstersChaseAroundWallsShootFleeAndExplode()
        {
            NewGame();
            Vector3 home = Champion.transform.position;

            // Behind a wall, but a clear first stretch: the basic monster never steps into a wall and charges in range.
            Vector3 start = Cell(6, 12, false, p => Enumerable.Range(0, 17).All(i => Free(Vector3.MoveTowards(p, home, i * 0.25f))));
            // The start cell lies 6 to 12 units away with no clear line to the champion. The 17
            // points at quarter steps toward the champion, up to 4 units, are all free.
            BasicMonster basic = Spawn<BasicMonster>(Level.monstersPrefab[0], start);
            // Runs at most 750 steps, stopping at the first damage to the champion. Every step
            // also asserts that the monster stands in a free cell.
            for (int i = 0; i < 750 && Champion.health.Value == Champion.health.Max; i++)
            {
                Host.Step();
                Assert.True(Free(basic.transform.position), "in a wall at " + basic.transform.position);
            }
            Assert.True(Champion.health.Value < Champion.health.Max);
            // The monster must be within its charge range of the champion when the hit lands.
            Assert.InRange(Vector3.Distance(basic.transform.position, home), 0, basic.charge.range);

            // Its health bar shows its health and follows it on the screen.
            FixedHUDBar bar = (FixedHUDBar)basic.healthBar;
            // A 10 point hit is expected to leave the bar three quarters full. The bar must sit at
            // the monster's screen point raised by yOffset.
            basic.TakeDamage(10, Champion, true);
            Host.Step();
            Assert.Equal(0.75f, bar.fill.fillAmount, 3);
            Assert.True(Vector3.Distance(bar.bar.position, Camera.main.WorldToScreenPoint(basic.transform.position) + Vector3.up * bar.yOffset) < 0.01f);

            // Once the champion is in its area, the hit-and-flee monster shoots a darkness ball that hurts, and flees.
            Champion.Heal(1000);
            Vector3 near = Cell(3.5f, 5, true);
            int sounds = AudioSource.ClipsPlayedAtPoint.Count;
            // The monster is spawned 30 units beyond the chosen cell, far enough that one second
            // passes without sfx 12. It is then moved into the cell, 3.5 to 5 units away with a
            // clear line.
            HitAndFleeIA flee = Spawn<HitAndFleeIA>(Level.monstersPrefab[1], near + Vector3.forward * 30);
            Host.Run(1);
            Assert.False(Played(12, sounds));
            flee.SetPosition(near);
            Host.Run(1.5f);
            Assert.True(Played(12, sounds));
            Assert.True(Champion.health.Value < Champion.health.Max);
            // Fleeing is shown by ending more than one unit further from the champion than the
            // cell it was placed in.
            Assert.True(Vector3.Distance(flee.transform.position, home) > Vector3.Distance(near, home) + 1);

            // The kamikaze rushes in and explodes next to the champion.
            Champion.Heal(1000);
            // The kamikaze starts 5 to 7 units away with a clear line to the champion.
            KamikazeIA kamikaze = Spawn<KamikazeIA>(Level.monstersPrefab[2], Cell(5, 7, true));
            Vector3 last = kamikaze.transform.position;
            int still = 0;
            // The loop ends when Unity's overloaded == reports the destroyed kamikaze as null.
            // last keeps its position from just before the step in which it exploded.
            for (int i = 0; i < 200 && kamikaze != null; i++)
            {
                last = kamikaze.transform.position;
                Host.Step();
                // still counts steps where the kamikaze existed and did not move at all.
                still += kamikaze != null && kamikaze.transform.position == last ? 1 : 0;
            }
            // It runs on every frame, without stopping every other one.
            Assert.Equal(0, still);
            Assert.True(kamikaze == null);
            Assert.InRange(Vector3.Distance(last, home), 0, 2.2f);
            // The explosion must cost the champion 17 to 18 health and leave a playing explosion
            // effect in the scene.
            Assert.InRange(Champion.health.Max - Champion.health.Value, 17, 18);
            Assert.Contains(Host.SceneObjects, go => go.name == "ExplosionEffect(Clone)" && go.GetComponent<ParticleSystem>().isPlaying);
        }

        [Fact]
        public void KillsCountAndTheBossComesOnceAtHalfAndBlinks()
        {
            NewGame();
            Text counter = GameObject.Find("KillCounter").GetComponent<Text>();
            LevelHUD hud = counter.GetComponentInParent<LevelHUD>();
            GameObject alert = GameObject.Find("BossAlertHUD").GetComponent<BossAlertHUD>().alert;
            // The level starts with ten monsters, and the counter asks for five kills, half of
            // them.
            Entity[] monsters = Level.LevelContainer.GetComponentsInChildren<Entity>();
            Assert.Equal(10, monsters.Length);
            Assert.Equal("0 / 5", counter.text);

            for (int i = 0; i < 4; i++)
            {
                // Damage of 1000 kills each at once. Four kills keep the waiting colour and bring
                // no boss yet.
                monsters[i].TakeDamage(1000, Champion);
            }
            Assert.Equal("4 / 5", counter.text);
            Assert.Equal(hud.waitingColor, counter.color);
            Assert.Null(Level.LevelContainer.GetComponentInChildren<DragonIA>());

            // The fifth kill validates the counter and spawns the boss at the map's enemy spawn
            // point.
            monsters[4].TakeDamage(1000, Champion);
            Assert.Equal("5 / 5", counter.text);
            Assert.Equal(hud.validatedColor, counter.color);
            DragonIA boss = Level.LevelContainer.GetComponentInChildren<DragonIA>();
            Assert.True(boss.transform.position == Level.mapGenerator.enemySpawn.position);
            Assert.True(alert.activeSelf);
            // The alert blinks: it is off after 0.6 s and back on 0.5 s later.
            Host.Run(0.6f);
            Assert.False(alert.activeSelf);
            Host.Run(0.5f);
            Assert.True(alert.activeSelf);

            // Past half no second boss comes (its death ending the level is tested in GameTests).
            monsters[5].TakeDamage(1000, Champion);
            // A sixth kill still leaves exactly one boss under the level container.
            Assert.Single(Level.LevelContainer.GetComponentsInChildren<DragonIA>());
        }

        [Fact]
        public void TheDragonApproachesAttacksBacksOffDodgesHealsAndHides()
        {
            (Vector3 home, Vector3 dir) = Lane();
            // Lane has put the champion at home on a clear 14 unit strip along dir, and every
            // placement below is measured along it.
            GameObject prefab = Level.bossPrefabs[0];

            // A champion who walks under a health sphere takes it.
            GameObject sphere = Object.Instantiate(((Abri)prefab.GetComponent<DragonIA>().Abri).healthPrefab,
                home + dir * 2 + Vector3.Cross(dir, Vector3.up) * 0.3f + Vector3.up * 2.5f, Quaternion.identity);
            // Walking along dir for 0.6 s carries the champion under the sphere placed 2 units
            // ahead, 0.3 aside and 2.5 up. Invariant formatting keeps decimal points in the typed
            // axis values.
            Type(FormattableString.Invariant($"axis Horizontal {dir.x}"), FormattableString.Invariant($"axis Vertical {dir.z}"), "wait 0.6", "axis Horizontal 0", "axis Vertical 0");
            Assert.True(sphere == null);
            // The champion is moved back so the fight starts from home.
            Champion.SetPosition(home);

            // From afar it comes into reach, attacks with its flame, drops shelters and spheres, then backs off out of its far zone.
            DragonIA dragon = Spawn<DragonIA>(prefab, home + dir * 12);
            int sounds = AudioSource.ClipsPlayedAtPoint.Count;
            float nearest = 12, farthest = 0, highest = 0;
            GameObject[] shelters = null;
            // Runs 1000 steps with the champion healed each time. farthest grows only once the
            // dragon has come within 4 units and is held at 0 before that, so farthest > 10 means
            // it backed away more than 10 units after closing in. shelters keeps the first batch
            // of placed objects, checked against before, the dragon's position just before the
            // step that placed them.
            for (int i = 0; i < 1000; i++)
            {
                Champion.Heal(1000);
                Vector3 before = dragon.transform.position;
                Host.Step();
                float d = Vector3.Distance(dragon.transform.position, home);
                nearest = Mathf.Min(nearest, d);
                highest = Mathf.Max(highest, dragon.transform.position.y);
                farthest = nearest < 4 ? Mathf.Max(farthest, d) : 0;
                GameObject[] placed = Host.SceneObjects.Where(go => go.GetComponent<DragonAbri>() != null || go.GetComponent<DragonSphereHealth>() != null).ToArray();
                if (shelters == null && placed.Length > 0)
                {
                    shelters = placed;
                    // Shelters and spheres are scattered 5 to 14 units away from the dragon on each axis.
                    Assert.All(placed, go => Assert.InRange(Mathf.Abs(go.transform.position.x - before.x), 5, 14));
                    Assert.All(placed, go => Assert.InRange(Mathf.Abs(go.transform.position.z - before.z), 5, 14));
                }
            }
            Assert.InRange(nearest, 0, 4);
            Assert.True(farthest > 10);
            Assert.NotNull(shelters);
            // sfx 4 must have played during the run.
            Assert.True(Played(4, sounds));
            // It fights on the champion's ground.
            Assert.Equal(0, highest);

            // The champion's fire ball makes it dash sideways at its dodge speed.
            dragon = Spawn<DragonIA>(prefab, home + dir * 7);
            Vector3 p = dragon.transform.position;
            // Points at the dragon and presses Action2 then mouse1 to cast the fire ball.
            Type(FormattableString.Invariant($"point {p.x} {p.z}"), "press Action2", "press mouse1");
            float? x0 = null;
            float sideways = 0;
            bool fast = false;
            for (int i = 0; i < 60; i++)
            {
                Host.Step();
                // x0 is fixed on the first step where needDodge is true. sideways is then the
                // largest change in x from there, since x runs across a lane that points mostly
                // along z.
                x0 = x0 ?? (dragon.needDodge ? dragon.transform.position.x : null);
                // fast records whether speed ever equalled dodge_speed.
                fast |= dragon.speed.Value == dragon.dodge_speed;
                sideways = Mathf.Max(sideways, Mathf.Abs(dragon.transform.position.x - (x0 ?? dragon.transform.position.x)));
            }
            Assert.True(fast);
            Assert.True(sideways > 3);

            // Hurt, it fetches a health sphere that shows up in its far zone.
            dragon = Spawn<DragonIA>(prefab, home + dir * 14);
            // The dragon takes 100 damage, then a sphere appears 5 units nearer the champion.
            // After 3 s the sphere must be gone and health must end 50 below max.
            dragon.TakeDamage(100, null, true);
            sphere = Object.Instantiate(((Abri)dragon.Abri).healthPrefab, home + dir * 9 + Vector3.up * 2.5f, Quaternion.identity);
            Host.Run(3);
            Assert.True(sphere == null);
            Assert.Equal(dragon.health.Max - 50, dragon.health.Value);

            // It goes to a shelter that shows up, whose hiding spot turns away from the champion.
            dragon = Spawn<DragonIA>(prefab, home + dir * 14);
            GameObject shelter = Object.Instantiate(((Abri)dragon.Abri).abriPrefab, home + dir * 9 + Vector3.up * 2.5f, Quaternion.identity);
            bool hiding = false;
            // Loops until goHide has turned on and back off, at most 150 steps. hiding records
            // that it was ever on.
            for (int i = 0; i < 150 && (dragon.goHide || !hiding); i++)
            {
                Host.Step();
                hiding |= dragon.goHide;
            }
            Assert.True(hiding);
            Assert.False(dragon.goHide);
            Vector3 center = shelter.transform.position;
            // Arrived means within 4 units of the shelter centre dropped to ground level, y = 0.
            Assert.InRange(Vector3.Distance(dragon.transform.position, new Vector3(center.x, 0, center.z)), 0, 4);
            Host.Run(2);
            // A negative dot product puts HidePlayer on the far side of the shelter centre from
            // the champion.
            Assert.True(Vector3.Dot(shelter.transform.Find("HidePlayer").position - center, home - center) < 0);
        }

        [Fact]
        public void TheDragonDropsAShelterGoneOnTheWayAndFightsOn()
        {
            (Vector3 home, Vector3 dir) = Lane();
            DragonIA dragon = Spawn<DragonIA>(Level.bossPrefabs[0], home + dir * 14);
            GameObject shelter = Object.Instantiate(((Abri)dragon.Abri).abriPrefab, home + dir * 9, Quaternion.identity);
            // Steps at most 50 times until the dragon heads to the shelter 5 units nearer the
            // champion, then the shelter is destroyed under it.
            for (int i = 0; i < 50 && !dragon.goHide; i++)
            {
                Host.Step();
            }
            Assert.True(dragon.goHide);
            Object.Destroy(shelter);

            // Console output is captured while the dragon fights on. It is restored in finally
            // even if the assertion throws, so later tests print normally. The captured text must
            // not contain the word Exception.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Assert.True(DragonAttacks(10));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Fact]
        public void TheDragonOnItsWayToAShelterStopsThereToDodge()
        {
            (Vector3 home, Vector3 dir) = Lane();
            // The dragon starts 5 units out with the shelter behind it at 14, so it is heading
            // away from the champion when the fire ball comes.
            DragonIA dragon = Spawn<DragonIA>(Level.bossPrefabs[0], home + dir * 5);
            Object.Instantiate(((Abri)dragon.Abri).abriPrefab, home + dir * 14, Quaternion.identity);
            for (int i = 0; i < 50 && !dragon.goHide; i++)
            {
                Host.Step();
            }
            Assert.True(dragon.goHide);

            Vector3 p = dragon.transform.position;
            Type(FormattableString.Invariant($"point {p.x} {p.z}"), "press Action2", "press mouse1");
            // Its way to the shelter stops while it dashes sideways.
            Vector3 side = Vector3.Cross(dir, Vector3.up);
            float sideways = 0;
            for (int i = 0; i < 30; i++)
            {
                Host.Step();
                // Sideways distance is the projection on the lane's perpendicular, so motion along
                // the lane toward the shelter does not count.
                sideways = Mathf.Max(sideways, Mathf.Abs(Vector3.Dot(dragon.transform.position - p, side)));
            }
            Assert.True(sideways > 2, "sideways " + sideways);
        }

        [Fact]
        public void TheDragonFightsAChampionWhoStepsOutOfItsReachAndBackIn()
        {
            (Vector3 home, Vector3 dir) = Lane();
            DragonIA dragon = Spawn<DragonIA>(Level.bossPrefabs[0], home + dir * 3.2f);
            // The dragon stands 3.2 units out, and the champion steps back to 5.2 units for 3.1 s.
            // The champion then returns, and another 2.4 s pass, 5.5 s after leaving, which is
            // past the 5 s mark.
            Champion.SetPosition(home - dir * 2);
            Host.Run(3.1f);
            Champion.SetPosition(home);
            Host.Run(2.4f);
            // The approach 5 s after the champion left comes to nothing while it stands in reach.
            Assert.False(dragon.approachPlayer);
            Assert.True(DragonAttacks(10));
        }

        [Fact]
        public void AChargeMissesAChampionWhoStepsAwayInTime()
        {
            NewGame();
            Vector3 home = Champion.transform.position;
            int sounds = AudioSource.ClipsPlayedAtPoint.Count;
            // The monster spawns 1 to 1.5 units away with a clear line. The test waits at most 100
            // steps for sfx 2, then moves the champion 6 units along x.
            Spawn<BasicMonster>(Level.monstersPrefab[0], Cell(1, 1.5f, true));
            for (int i = 0; i < 100 && !Played(2, sounds); i++)
            {
                Host.Step();
            }
            Assert.True(Played(2, sounds));
            Champion.SetPosition(home + Vector3.right * 6);
            Host.Run(1);
            // Full health after a second means the charge hit nothing.
            Assert.Equal(Champion.health.Max, Champion.health.Value);
        }

        [Fact]
        public void AKamikazeKilledByTheChampionExplodesHarmlesslyAndCounts()
        {
            NewGame();
            // The kamikaze spawns 30 units away, so its explosion does not reach the champion.
            KamikazeIA kamikaze = Spawn<KamikazeIA>(Level.monstersPrefab[2], Champion.transform.position + Vector3.forward * 30);
            int sounds = AudioSource.ClipsPlayedAtPoint.Count;
            kamikaze.TakeDamage(1000, Champion);
            // One step lets the destruction take effect before the null check.
            Host.Step();
            Assert.True(kamikaze == null);
            Assert.True(Played(6, sounds));
            Assert.Equal(Champion.health.Max, Champion.health.Value);
            // The kill still counts toward the five.
            Assert.Equal("1 / 5", GameObject.Find("KillCounter").GetComponent<Text>().text);
        }

        [Fact]
        public void AKillPlaysTheDeathSoundWhereTheMonsterDied()
        {
            NewGame();
            Entity monster = Level.LevelContainer.GetComponentInChildren<Entity>();
            Vector3 place = monster.transform.position;
            // Clearing the record leaves only clips from this kill.
            AudioSource.ClipsPlayedAtPoint.Clear();

            monster.TakeDamage(1000, Champion);

            AudioClip death = SfxManager.Instance.sfxList[11].clip;
            // The recorded position must equal exactly where the monster stood.
            Assert.Contains(AudioSource.ClipsPlayedAtPoint, s => s.clip == death && s.position == place);
        }
    }
}
