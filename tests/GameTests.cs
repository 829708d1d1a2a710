/*
 * Drives the whole game scene through typed input commands and checks menus, movement, skills,
 * combat, the HUD, music and level progress. Start builds the scene with its own prefs file. Type
 * feeds lines such as "press Submit" or "wait 0.1" to Commands, and Screen captures the text and
 * entity lines that Commands prints. The helpers read the singletons the scene creates, and Arena
 * strips a running level down to the champion and one target, so that skill and damage numbers can
 * be traced.
 */
using System.IO;
using System.Linq;
using Common;
using Gameplay;
using Gameplay.Skills;
using Gameplay.Skills.Projectiles;
using Gameplay.Skills.Ranges;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game scene, driven with the player's typed commands.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Collects what Commands.Execute writes for each typed line; the tests read the screen
        /// through Screen instead.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        private void Start(int highScore = -1)
        {
            // Each test points the saved prefs at a new temporary file, so a high score exists
            // only when the test passes one; the default of -1 writes none.
            Host.PlayerPrefsPath = Path.GetTempFileName();
            if (highScore >= 0)
            {
                PlayerPrefs.SetInt("HIGHSCORE", highScore);
            }
            GameScene.Build(1);
            Host.Step();
        }

        private void Type(params string[] lines)
        {
            foreach (string line in lines)
            {
                Commands.Execute(line, output);
            }
        }

        private static string Screen()
        {
            StringWriter screen = new StringWriter();
            // Show prints the screen as lines such as "[text] Name: value" or "[entity] Name at
            // position health x/y", which the tests match by substring.
            Commands.Show(screen);
            return screen.ToString();
        }

        private void NewGame()
        {
            // Two steps down from entry 0 select main menu entry 2, which starts a game, as the
            // navigation test confirms; the wait lets the level come up.
            Type("press VerticalDown", "press VerticalDown", "press Submit", "wait 0.1");
        }

        private static Champion Champion => Player.Instance.champion;
        private static GameManager Game => GameManager.Instance;
        private static MenuManager Menus => Game.GetComponentInChildren<MenuManager>(true);

        private static int ShownMenu()
        {
            // The tests use canvases 0 main, 2 pause, 3 game over, 4 end and 5 tips. The result is
            // -1 when no canvas or more than one is active, so asserting one index also proves
            // that no other menu is showing.
            int[] shown = Enumerable.Range(0, 6).Where(i => Menus.canvases[i].gameObject.activeInHierarchy).ToArray();
            return shown.Length == 1 ? shown[0] : -1;
        }

        private static MenuButtonController Controller(int menu)
        {
            return Menus.canvases[menu].GetComponent<MenuButtonController>();
        }

        private static Transform Level => LevelManager.Instance.LevelContainer.transform;

        private static void Kill(int monsters)
        {
            // A killed entity is only removed at the next step, so GetChild(i) still reaches the
            // first monsters in turn. The score tests show these deaths, credited to the champion,
            // being counted.
            for (int i = 0; i < monsters; i++)
            {
                Level.GetChild(i).GetComponent<Entity>().TakeDamage(10000, Champion);
            }
            Host.Step();
        }

        /// <summary>
        /// Kills half the monsters, then the boss that comes: the level is won and the skill choice shows.
        /// </summary>
        private static void WinLevel()
        {
            // Integer halving: 15 monsters give 7, matching the 0 / 7 counter on level 2. The boss
            // is looked up only after the step that ends Kill.
            Kill(Level.childCount / 2);
            Level.GetComponentInChildren<DragonIA>().TakeDamage(10000, Champion);
            Host.Step();
        }

        /// <summary>
        /// An empty arena: the monsters and walls gone, the champion at the origin and a still target in front of it.
        /// </summary>
        private static Entity Arena(Vector3 target)
        {
            // Clearing the level and disabling the generator's object removes the monsters and the
            // walls, so movement and projectiles meet nothing but the target.
            LevelManager.Instance.DestroyLevel();
            LevelManager.Instance.mapGenerator.gameObject.SetActive(false);
            Player.Instance.SetPosition(Vector3.zero);
            // The body's center is raised by 1, which with Unity's default capsule height of 2
            // puts the base of the body at y = 0.
            GameObject go = new GameObject("Target") { tag = "Attackable" };
            CharacterController body = go.AddComponent<CharacterController>();
            body.center = new Vector3(0, 1, 0);
            Entity entity = go.AddComponent<Entity>();
            entity.SetPosition(target);
            Host.Step();
            return entity;
        }

        private static T Skill<T>() where T : Skill
        {
            // First throws if no available skill has this type, so the test fails at once.
            return (T)LevelManager.Instance.availableSkills.First(s => s is T);
        }

        [Fact]
        public void MainMenuShowsTheTopScoreWithIntroMusic()
        {
            // A stored best of 7 must show on the main menu, while HUD text stays hidden.
            Start(7);

            Assert.Equal(0, ShownMenu());
            Assert.True(MusicManager.Instance.Introduction.isPlaying);
            Assert.Contains("[text] TopScore: Top Score : 7", Screen());
            Assert.DoesNotContain("HealthText", Screen());
        }

        [Fact]
        public void MenuNavigationWrapsAndSubmits()
        {
            Start();
            MenuButtonController main = Controller(0);

            // The four entries wrap: up from 0 goes to 3, and down from 3 goes back to 0.
            Type("press VerticalUp");
            Assert.Equal(3, main.index);
            Type("press VerticalDown");
            Assert.Equal(0, main.index);
            Type("press VerticalDown", "press VerticalDown", "press VerticalDown", "press VerticalUp");
            Assert.Equal(2, main.index);
            Assert.Equal(4, Controller(1).index);

            // A held key steps once; a click submits the selected entry.
            Type("hold VerticalDown", "wait 0.1", "release VerticalDown", "wait 0.02", "press VerticalUp", "click MainMenuSubmit", "wait 0.02");
            // The held key stepped from 2 to 3 only once, the up went back to 2, and the click
            // started a game from that entry.
            Assert.Equal(2, main.index);
            Assert.Equal(GameState.gamePlay, Game.GameState);
        }

        [Fact]
        public void NewGameStartsLevelOne()
        {
            Start();
            NewGame();

            LevelManager level = LevelManager.Instance;
            Assert.NotNull(Champion);
            // The champion starts on the base spawn with one monster per spawn, 10 of each, and
            // the kill goal is half of them, 5.
            Assert.Equal(level.mapGenerator.baseSpawn.position, Champion.transform.position);
            Assert.NotNull(level.pathfinding);
            Assert.Equal(10, level.mapGenerator.spawns.Count);
            Assert.Equal(10, Level.GetComponentsInChildren<Entity>().Length);
            string screen = Screen();
            Assert.Contains("[text] LevelLabel: 1", screen);
            Assert.Contains("[text] KillCounter: 0 / 5", screen);
            Assert.Contains("[text] ASkillCost: 10", screen);
            Assert.Contains("[entity] Champion(Clone) at " + Champion.transform.position + " health 100/100", screen);
            Assert.False(MusicManager.Instance.Introduction.isPlaying);
            Assert.Contains(MusicManager.Instance.Levels, source => source.isPlaying);
        }

        [Fact]
        public void TipsGoBackToTheMenuTheyCameFromAndOnlyTheShownMenuAnswers()
        {
            Start();
            Type("press VerticalDown", "press Submit");
            Assert.Equal(5, ShownMenu());
            Assert.Contains("[text] Tip:", Screen());
            // Leaving tips returns to the main menu it was opened from; the main menu keeps entry
            // 1 selected and the tips controller ends at 16.
            Type("press VerticalDown", "press Submit");
            Assert.Equal(0, ShownMenu());
            Assert.Equal(1, Controller(0).index);
            Assert.Equal(16, Controller(5).index);

            // This starts a game, pauses it with Cancel, then opens tips from the pause menu.
            Type("press VerticalDown", "press Submit", "wait 0.1", "press Cancel", "press VerticalDown", "press Submit");
            Assert.Equal(5, ShownMenu());
            // Submit on tips now returns to the pause menu instead, and the game stays paused.
            Type("press Submit");
            Assert.Equal(2, ShownMenu());
            Assert.Equal(GameState.gamePause, Game.GameState);
            // The hidden main menu ignored all of this input and still holds entry 2 from starting
            // the game.
            Assert.Equal(2, Controller(0).index);
            Type("press VerticalUp", "press Submit");
            Assert.Equal(GameState.gamePlay, Game.GameState);
            Assert.False(Menus.gameObject.activeSelf);
        }

        [Fact]
        public void QuitFromTheMainMenuEndsTheRun()
        {
            Start();
            StringWriter screen = new StringWriter();
            // Run reads commands line by line; main menu entry 3 quits, after which the remaining
            // "show" is not run and the output ends with the quit message.
            Commands.Run(new StringReader("press VerticalUp\npress Submit\nshow\n"), screen);

            Assert.True(Host.QuitRequested);
            Assert.EndsWith("The game quit." + System.Environment.NewLine, screen.ToString());
            Assert.DoesNotContain("> show", screen.ToString());
        }

        [Fact]
        public void PauseFreezesTheGameAndResumesOrLeaves()
        {
            Start();
            NewGame();
            // With the time scale at 0, half a second of held axis leaves the champion still; its
            // position is read after that wait.
            Type("press Cancel", "axis Horizontal 1", "wait 0.5");
            Vector3 position = Champion.transform.position;
            Assert.Equal(2, ShownMenu());
            Assert.Equal(0, UnityEngine.Time.timeScale);
            Assert.DoesNotContain("KillCounter", Screen());
            // Cancel resumes, and the axis that is still held now carries the champion east.
            Type("press Cancel", "wait 0.2");
            Assert.Equal(GameState.gamePlay, Game.GameState);
            Assert.True(Champion.transform.position.x > position.x);

            Type("axis Horizontal 0", "press Cancel", "press Submit", "wait 0.1");
            Assert.Equal(GameState.gamePlay, Game.GameState);
            Assert.False(Menus.gameObject.activeSelf);

            // Champion always reads the player's current champion, so the old one is kept in a
            // local to check that it gets destroyed.
            Champion champion = Champion;
            // Two steps down in the pause menu leave the game: the champion is destroyed, the
            // level is emptied, the main menu shows and the time scale is back at 1.
            Type("press Cancel", "press VerticalDown", "press VerticalDown", "press Submit", "wait 0.1");
            Assert.Equal(0, ShownMenu());
            Assert.Equal(GameState.gameMenu, Game.GameState);
            Assert.True(champion == null);
            Assert.Equal(0, Level.childCount);
            Assert.Equal(1, UnityEngine.Time.timeScale);
        }

        [Fact]
        public void TheChampionMovesAtItsSpeedFacingTheMouse()
        {
            Start();
            NewGame();
            Vector3 home = Champion.transform.position;
            // The border wall one cell east of the base spawn stops the champion; then it walks back west.
            Type("axis Horizontal 1", "wait 0.5", "axis Horizontal -1", "wait 1", "axis Horizontal 0", "wait 0.1");
            // Speed 5 for one second west, starting one cell east of home, ends at home.x + 1 - 5,
            // checked to one decimal.
            Assert.Equal(home.x + 1 - 5, Champion.transform.position.x, 1);

            Vector3 start = Champion.transform.position;
            Type("axis Horizontal -1", "axis Vertical -1", "wait 1", "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
            Vector3 moved = Champion.transform.position - start;
            // Both axes at -1 for one second still cover 5, so diagonal input is no faster, and
            // the equal x and z show a 45 degree heading.
            Assert.Equal(5f, moved.magnitude, 1);
            Assert.Equal(moved.z, moved.x, 3);
            Vector3 mouse = Champion.transform.position + new Vector3(3, 0, -4);
            // Point sets the mouse on the ground at (x, z); the offset of (3, -4) lies off both
            // axes, so the angle check tests true facing.
            Type("point " + mouse.x + " " + mouse.z, "wait 0.04");
            Assert.True(Vector3.Angle(Champion.transform.forward, mouse - Champion.transform.position) < 1);
        }

        [Fact]
        public void SkillsAreRequestedThenLaunchedForManaAndCooldown()
        {
            Start();
            NewGame();
            Entity target = Arena(new Vector3(2, 0, 0));

            // Action2 only requests the A skill: its range indicator shows and turns toward the
            // mouse until a click launches it.
            Type("point 0 6", "press Action2");
            Assert.Same(Champion.ASkill, Champion.RequestedSkill);
            Assert.True(Player.Instance.hud.AHud.requested.enabled);
            SpellRange range = Champion.GetComponentInChildren<LinearSpellRange>();
            Type("point 6 0", "wait 0.04");
            Assert.True(Vector3.Angle(range.transform.forward, Vector3.right) < 1);

            // Mouse1 launches toward (0, 6), north and away from the target, so the target is
            // untouched; the cost of 10 shown on the HUD is spent and the cooldown starts.
            Type("point 0 6", "press mouse1", "wait 0.1");
            Assert.Null(Champion.RequestedSkill);
            Assert.Null(Champion.GetComponentInChildren<LinearSpellRange>());
            Assert.Equal(90, Champion.mana.Value);
            Assert.Single(LevelManager.Instance.MiscContainer.GetComponentsInChildren<ProjectileObject>());
            Assert.Matches(@"\[text\] ASkillCooldown: 0\.\ds", Screen());
            Assert.Equal(100, target.health.Value);

            // Mouse0 on the target hits it for 10, the champion's damage shown on the HUD.
            Type("point 2 0", "press mouse0");
            Assert.Equal(90, target.health.Value);

            // With the resistance of 2 shown on the HUD, 72 damage leaves 30; Action3, the
            // instantaneous Basic Heal on E, adds 50 for 80 and costs 30 mana with no request
            // step.
            Champion.TakeDamage(72, target);
            int mana = Champion.mana.Value;
            Type("press Action3");
            Assert.Equal(80, Champion.health.Value);
            Assert.Equal(mana - 30, Champion.mana.Value);
            Assert.Null(Champion.RequestedSkill);
        }

        [Fact]
        public void SkillRefusedWhenUnaffordableOrCoolingDown()
        {
            Start();
            NewGame();
            // The second Action2 comes right after the launch, while the A skill cools down, so
            // nothing is requested.
            Type("point 0 6", "press Action2", "press mouse1", "press Action2");
            Assert.Null(Champion.RequestedSkill);

            Type("wait 1", "press Action2");
            Assert.Same(Champion.ASkill, Champion.RequestedSkill);
            // With 5 mana, Action3 at 30 is refused: the A request stays and no mana is spent.
            Champion.mana.Value = 5;
            Type("press Action3");
            Assert.Same(Champion.ASkill, Champion.RequestedSkill);
            Assert.Equal(5, Champion.mana.Value);
        }

        [Theory]
        [InlineData("MeleeAttack", 0.1f, 90)]
        [InlineData("SwordHit", 0.5f, 80)]
        [InlineData("FireBall", 2f, 65)]
        [InlineData("BigFireBall", 1f, 60)]
        [InlineData("ThreeFireBall", 1.5f, 70)]
        [InlineData("ThreeArrows", 1f, 55)]
        [InlineData("PoisonFlare", 2f, 49)]
        [InlineData("PlasmaRifle", 1.5f, 60)]
        [InlineData("Bomb", 1.5f, 60)]
        [InlineData("SurroundingFlames", 1.1f, 85)]
        [InlineData("RepulsionAttack", 0.6f, 90)]
        [InlineData("FireTrap", 2.1f, 90)]
        [InlineData("HealTrap", 2.1f, 92)]
        [InlineData("CircleAttack", 1.1f, 86)]
        public void EachDamageSkillHurtsAsItsClassSays(string name, float seconds, int health)
        {
            Start();
            NewGame();
            Entity target = Arena(new Vector3(0, 0, 2.5f));
            Skill skill = LevelManager.Instance.availableSkills.First(s => s.GetType().Name == name);
            // Health 50 with no regeneration makes the HealTrap case exact: 58 means 8 regained.
            Champion.health.Value = 50;
            Champion.healthRegen.Value = 0;
            Player.Instance.SetASkill(skill);
            // A second target behind the first, for the plasma balls that stop at the first.
            Entity behind = name == "PlasmaRifle" ? Object.Instantiate(target.gameObject).GetComponent<Entity>() : null;
            behind?.SetPosition(new Vector3(0, 0, 5));
            // Instantaneous skills act on Action2 alone, so an empty line stands in for the mouse1
            // launch; the wait is each skill's own time to act.
            Type("point 0 2.5", "press Action2", skill.isInstantaneous ? "" : "press mouse1", "wait " + seconds);

            Assert.Equal(health, target.health.Value);
            Assert.True(behind == null || behind.health.Value == behind.health.Max);
            Assert.True(skill.cost == 0 || Champion.mana.Value < Champion.mana.Max);
            if (name == "HealTrap")
            {
                Assert.Equal(58, Champion.health.Value);
            }
            if (name == "RepulsionAttack")
            {
                Assert.True(target.transform.position.z > 6);
            }
        }

        [Fact]
        public void EachOtherSkillChangesWhatItsClassSays()
        {
            Start();
            NewGame();
            Entity target = Arena(new Vector3(0, 0, 2.5f));
            Player player = Player.Instance;

            // From one unit east, the teleport to (3, 4) lands there, and its sound plays at the
            // starting point.
            player.SetASkill(Skill<Teleportation>());
            player.SetPosition(Vector3.right);
            Type("wait 0.04", "point 3 4", "press Action2", "press mouse1");
            Assert.True(Vector3.Distance(new Vector3(3, 0, 4), Champion.transform.position) < 0.01f);
            Assert.Equal(Vector3.right, AudioSource.ClipsPlayedAtPoint.Last(s => s.clip.name == "Teleport").position);
            // (30, 4) is out of range, so the champion stays where it was.
            Type("point 30 4", "press Action2", "press mouse1");
            Assert.True(Vector3.Distance(new Vector3(3, 0, 4), Champion.transform.position) < 0.01f);
            player.SetPosition(Vector3.zero);

            // Berzerk raises damage from 10 to 15 and speed from 5 to 7; the damage is back to 10
            // after 5.1 seconds.
            player.SetASkill(Skill<Berzerk>());
            Type("press Action2");
            Assert.Equal(15, Champion.damage.Value);
            Assert.Equal(7, Champion.speed.Value);
            Type("wait 5.1");
            Assert.Equal(10, Champion.damage.Value);

            player.SetASkill(Skill<Gameplay.Skills.Effects.SlowSpeed>());
            Type("press Action2");
            Assert.Equal(3, Champion.speed.Value);

            player.SetASkill(Skill<Gameplay.Skills.Effects.BasicHeal>());
            Champion.health.Value = 20;
            Type("press Action2");
            Assert.Equal(70, Champion.health.Value);

            // The mud at the target cuts its speed from 5 to 2, and the speed is back to 5 after 4
            // more seconds.
            player.SetASkill(Skill<MudZone>());
            Type("point 0 2.5", "press Action2", "press mouse1", "wait 0.1");
            Assert.Equal(2, target.speed.Value);
            Type("wait 4");
            Assert.Equal(5, target.speed.Value);

            player.SetASkill(Skill<SlowDownAttack>());
            Type("press Action2", "wait 1.1");
            Assert.Equal(0, target.speed.Value);
        }

        [Fact]
        public void RangeIndicatorsFollowTheMouse()
        {
            Start();
            NewGame();
            Arena(new Vector3(0, 0, 2.5f));
            Player player = Player.Instance;

            // The teleport circle is scaled by 8 and shows green with the mouse 5 away, then red
            // with it 12 away.
            player.SetSpaceSkill(Skill<Teleportation>());
            Type("point 0 5", "press Action1");
            CircularSpellRange circle = Champion.GetComponentInChildren<CircularSpellRange>();
            Assert.Equal(Vector3.one * 8, circle.transform.localScale);
            Assert.Equal(Color.green, circle.renderer.material.color);
            Type("point 0 12", "wait 0.04");
            Assert.Equal(Color.red, circle.renderer.material.color);

            player.SetASkill(Skill<BigFireBall>());
            // Requesting the A skill replaces the circle with the fireball's line, 0.7 by 12,
            // turned east toward the mouse.
            Type("point 5 0", "press Action2");
            LinearSpellRange line = Champion.GetComponentInChildren<LinearSpellRange>();
            Assert.Equal(new Vector3(0.7f, 1, 12), line.transform.localScale);
            Assert.True(Vector3.Angle(line.transform.forward, Vector3.right) < 1);
            Assert.Null(Champion.GetComponentInChildren<CircularSpellRange>());

            player.SetESkill(Skill<Gameplay.Skills.Effects.PoisonFlare>());
            // The flare's fan has 5 lines aimed west, one of them about 30 degrees off the center.
            Type("point -5 0", "press Action3");
            SpreadLinearSpellRange fan = Champion.GetComponentInChildren<SpreadLinearSpellRange>();
            RangeLineDefault[] lines = fan.GetComponentsInChildren<RangeLineDefault>();
            Assert.Equal(5, lines.Length);
            Assert.True(Vector3.Angle(fan.transform.forward, Vector3.left) < 1);
            Assert.Contains(lines, l => Vector3.Angle(l.transform.forward, Vector3.left) > 29 && Vector3.Angle(l.transform.forward, Vector3.left) < 31);
        }

        [Fact]
        public void DamageHealingEffectsAndDeath()
        {
            Start();
            NewGame();
            Entity monster = Level.GetChild(0).GetComponent<Entity>();
            monster.TakeDamage(1000, Champion);
            Type("wait 0.1");
            Assert.True(monster == null);
            Assert.Contains("[text] KillCounter: 1 / 5", Screen());

            Entity target = Arena(new Vector3(5, 0, 0));
            // 12 damage minus resistance 2 leaves 90; after 3 seconds at a regeneration of 1,
            // health is 92 or 93, and the E heal stops at 100.
            Champion.TakeDamage(12, target);
            Assert.Equal(90, Champion.health.Value);
            Type("wait 3");
            Assert.InRange(Champion.health.Value, 92, 93);
            Type("press Action3");
            Assert.Equal(100, Champion.health.Value);

            // With regeneration off, only the effects change health: the ignite takes 5 at once
            // and 15 in all by 1.8 seconds, then the poison takes 8 within a second.
            Champion.healthRegen.Value = 0;
            Champion.ApplyEffect(new Ignite(3, 5), target);
            Type("wait 0.1");
            Assert.Equal(95, Champion.health.Value);
            Type("wait 1.7");
            Assert.Equal(85, Champion.health.Value);
            Champion.ApplyEffect(new Pelrozo.Scripts.Effects.Poison(2, 4), target);
            Type("wait 1");
            Assert.Equal(77, Champion.health.Value);
        }

        [Fact]
        public void ANewSkillBetweenLevelsThenTheEnd()
        {
            Start();
            NewGame();
            WinLevel();
            // Winning level 1 empties the level and shows the skill choice from 17 available
            // skills.
            Assert.True(GameObject.Find("SpellSelectionCanvas"));
            Assert.Equal(0, Level.childCount);
            Assert.Null(GameObject.Find("PositionContainer"));
            Assert.Equal(17, LevelManager.Instance.availableSkills.Count);

            Skill offered = GameObject.Find("SpellIcon1").GetComponent<Menu.SpellSelection.SpellIcon>().Skill;
            // After these clicks the skill in icon 1 is bound to A, and level 2 starts with 15
            // monsters and a goal of 7.
            Type("click BindA", "click SpellIcon1", "click BindA", "wait 0.1");
            Assert.Equal(offered.GetType(), Champion.ASkill.GetType());
            Type("hover ASkill");
            Assert.Contains("[text] SkillName: " + offered.displayName, Screen());
            Assert.Null(GameObject.Find("SpellSelectionCanvas"));
            Assert.Contains("[text] LevelLabel: 2", Screen());
            Assert.Contains("[text] KillCounter: 0 / 7", Screen());
            Assert.Equal(15, Level.childCount);

            // Levels 2 to 4 are won in turn, with icon 0 bound to E each time; after the fourth,
            // the end menu, canvas 4, shows.
            for (int level = 2; level <= 4; level++)
            {
                WinLevel();
                Type("click SpellIcon0", "click BindE", "wait 0.1");
            }
            Assert.Equal(4, ShownMenu());
            Assert.Equal(GameState.gameMenu, Game.GameState);
            // Half of 10, 15, 20 and 25 monsters, and the four bosses.
            Assert.Equal(5 + 7 + 10 + 12 + 4, PlayerPrefs.GetInt("HIGHSCORE"));

            Type("press VerticalDown", "press Submit");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void DeathShowsGameOverAndKeepsABeatenHighScore()
        {
            // The stored best is 3; dying after 4 kills saves 4 and shows game over, canvas 3,
            // with the level cleared.
            Start(3);
            NewGame();
            Kill(4);
            Champion.TakeDamage(1000, null);
            Type("wait 0.1");

            Assert.Equal(3, ShownMenu());
            Assert.Equal(GameState.gameOver, Game.GameState);
            Assert.Equal(0, Level.childCount);
            Assert.Equal(4, PlayerPrefs.GetInt("HIGHSCORE"));
            Type("press Submit", "wait 0.1");
            Assert.Equal(0, ShownMenu());
            Assert.Contains("[text] TopScore: Top Score : 4", Screen());

            // A second run dies after 2 kills; 2 does not beat 4, so the saved best stays, and
            // game over's second entry quits.
            Type("press Submit", "wait 0.1");
            Kill(2);
            Champion.TakeDamage(1000, null);
            Type("wait 0.1", "press VerticalDown", "press Submit");
            Assert.Equal(4, PlayerPrefs.GetInt("HIGHSCORE"));
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void TheHudShowsBarsStatsTooltipAndMinimap()
        {
            Start();
            NewGame();
            PlayerHUD hud = Player.Instance.hud;
            // 42 damage minus resistance 2 leaves 60 of 100, so the bar fills to 0.6.
            Champion.TakeDamage(42, null);
            Type("wait 0.1");
            string screen = Screen();
            Assert.Contains("[text] HealthText: 60", screen);
            Assert.Equal(0.6f, hud.healthBar.fill.fillAmount, 3);
            foreach (string stat in new[] { "Damage: 10", "Resistance: 2", "Speed: 5", "HealthRegen: 1", "ManaRegen: 2", "Gold: 100" })
            {
                Assert.Contains("[text] " + stat, screen);
            }

            // The tooltip closes only on leaving the slot it opened for: leaving ASkill keeps it,
            // leaving ESkill removes it.
            Type("hover ESkill");
            Assert.Contains("[text] SkillName: Basic Heal", Screen());
            Assert.Contains("[text] SkillInstantaneous: [Instantané]", Screen());
            Type("leave ASkill");
            Assert.Contains("SkillName", Screen());
            Type("leave ESkill");
            Assert.DoesNotContain("SkillName", Screen());

            Map map = LevelManager.Instance.mapGenerator.Map;
            Texture2D texture = hud.minimap.mapTexture.sprite.texture;
            // Texture rows run opposite to map rows, so cell y sits at row height - y - 1; with a
            // height of 40, y = 0 is row 39.
            Coord wall = map.First(c => map[c]), ground = map.First(c => !map[c]);
            Assert.Equal(hud.minimap.wallsColor, texture.GetPixel(wall.x, map.height - wall.y - 1));
            Assert.Equal(hud.minimap.groundColor, texture.GetPixel(ground.x, map.height - ground.y - 1));
            Coord cell = map.TransformPosition(Champion.transform.position);
            // The pin places a cell in a 200 by 200 square: with a width of 40, cell x 20 gives
            // 200 * 20 / 40 - 200 = -100, and the pin's y falls as the cell row rises.
            Assert.Equal(new Vector3(200f * cell.x / map.width - 200, 200 - 200f * cell.y / map.height, 0), hud.minimap.playerPin.transform.localPosition);
            // There is one enemy pin per monster, 10 on level 1, and a kill removes one.
            Assert.Equal(10, hud.minimap.GetComponentsInChildren<Image>().Count(i => i.name == "EnemyPin(Clone)"));
            Level.GetChild(0).GetComponent<Entity>().TakeDamage(1000, Champion);
            Type("wait 0.1");
            Assert.Equal(9, hud.minimap.GetComponentsInChildren<Image>().Count(i => i.name == "EnemyPin(Clone)"));
        }

        [Fact]
        public void MusicPerScreenAndASoundPerAction()
        {
            Start();
            // Cleared after Start, so only sounds from the new game onward are counted.
            AudioSource.ClipsPlayedAtPoint.Clear();
            NewGame();
            Assert.Contains(MusicManager.Instance.Levels, source => source.isPlaying);
            Type("press Cancel");
            Assert.True(MusicManager.Instance.Introduction.isPlaying);
            Assert.DoesNotContain(MusicManager.Instance.Levels, source => source.isPlaying);
            Type("press Cancel");

            Vector3 target = Champion.transform.position + Vector3.right;
            // The space skill teleports one unit east and the E skill heals, giving "Teleport"
            // then "Heal"; the hit adds one of three hurt sounds.
            Type("point " + target.x + " " + target.z, "press Action1", "press mouse1", "press Action3");
            Champion.TakeDamage(5, null);
            string[] sounds = AudioSource.ClipsPlayedAtPoint.Select(s => s.clip.name).ToArray();
            Assert.Equal(new[] { "Teleport", "Heal" }, sounds.Take(2));
            Assert.Contains(sounds[2], new[] { "Hurt1", "Hurt2", "Hurt3" });
        }

        [Fact]
        public void TheCameraFollowsTheChampion()
        {
            Start();
            NewGame();
            Transform camera = Camera.main.transform;
            // The camera keeps an offset of 20 up and 10 back and looks at the champion, also
            // after the champion walks.
            Assert.Equal(Champion.transform.position + new Vector3(0, 20, -10), camera.position);
            Type("axis Vertical -1", "wait 0.5", "axis Vertical 0", "wait 0.04");
            Assert.Equal(Champion.transform.position + new Vector3(0, 20, -10), camera.position);
            Assert.True(Vector3.Angle(camera.forward, Champion.transform.position - camera.position) < 1);
        }

        [Fact]
        public void PublicCallsWithNoCaller()
        {
            Start();
            // Called directly, with no menu input: the video plays on the menu camera's near plane
            // with the menu UI at alpha 0, and stopping it restores alpha 1.
            Game.LaunchVideo();
            VideoPlayer video = GameObject.Find("Main Menu Camera").GetComponent<VideoPlayer>();
            Assert.True(video.isPlaying);
            Assert.Equal(VideoRenderMode.CameraNearPlane, video.renderMode);
            Assert.Equal(0, Game.menuUi.alpha);
            Game.StopVideo();
            Assert.False(video.isPlaying);
            Assert.Equal(1, Game.menuUi.alpha);
            Assert.Equal(GameState.gameMenu, Game.GameState);

            NewGame();
            // Of 100 gold, 30 is spent, 71 is more than the 70 left and is refused, and 70 leaves
            // exactly 0.
            Assert.True(Player.Instance.Buy(30));
            Assert.False(Player.Instance.Buy(71));
            Assert.True(Player.Instance.Buy(70));
            Assert.Equal(0, Champion.gold.Value);

            // After one frame with the boss and a laucnhPro in place, the test expects the A skill
            // on cooldown, mana still at 100 and one projectile.
            DragonIA dragon = Object.Instantiate(LevelManager.Instance.bossPrefabs[0], Level).GetComponent<DragonIA>();
            dragon.SetPosition(Champion.transform.position + new Vector3(0, 0, 5));
            laucnhPro launcher = new GameObject("Launcher").AddComponent<laucnhPro>();
            launcher.c = Champion;
            launcher.d = dragon;
            Type("wait 0.04");
            Assert.False(Champion.ASkill.IsReady);
            Assert.Equal(100, Champion.mana.Value);
            Assert.Single(LevelManager.Instance.MiscContainer.GetComponentsInChildren<ProjectileObject>());
        }
    }
}
