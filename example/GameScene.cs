/*
 * Builds the whole game scene from code: Build clears the scene, seeds UnityEngine.Random, names
 * the ground and wall layers, then creates every prefab, manager, menu and HUD object inside the
 * callback given to Host.LoadScene. Each Make method returns the components later steps need, and
 * Build wires them into GameManager and LevelManager through Scene.Add and Scene.Set, which take
 * fields as name and value pairs. The order in the callback follows those needs: the camera before
 * the player, the skill list before the champion, GameManager before the LevelManager and menus
 * that refer to it or hang under it. Small helpers such as UI, Label, Picture, Trigger and Part
 * make the named children the text commands later find by name.
 */
using System.Collections.Generic;
using Common;
using DefaultNamespace;
using Gameplay;
using Gameplay.Skills;
using Gameplay.Skills.Effects;
using Gameplay.Skills.Projectiles;
using Gameplay.Skills.Ranges;
using Menu.SpellSelection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The game scene, as the Unity scene and its prefabs held it: managers, menus, HUD, cameras, the champion and skill prefabs.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// Layer numbers named Ground and Wall in Build; MapGenerator receives the wall number itself,
    /// and Helper gets masks built from both.
    /// </summary>
    public const int GroundLayer = 8;
    public const int WallLayer = 9;

    public static void Build(int seed)
    {
        Scene.Fresh();
        // Seeding before the scene loads makes UnityEngine.Random draws from here on repeat for
        // the same seed.
        Random.InitState(seed);
        Host.SetLayerName(GroundLayer, "Ground");
        Host.SetLayerName(WallLayer, "Wall");
        Host.LoadScene(() =>
        {
            List<GameObject> monsters = MakeMonsterPrefabs();
            GameObject[] bosses = MakeBossPrefabs();
            // MakeWorld returns the main camera, whose CharacterCamera the player needs, so it
            // runs before MakePlayer.
            Camera camera = MakeWorld();
            // MakeSkills also builds the range prefabs and the RangeManager through MakeRanges.
            List<Skill> skills = MakeSkills();
            Player player = MakePlayer(camera.GetComponent<CharacterCamera>());
            MakeSkillDescription();
            SpellSelectionMenu spellMenu = MakeSpellSelection();
            MusicManager music = MakeMusic();
            MakeSfx();

            // GameManager exists before LevelManager so the level can hold it; its own references
            // are filled in by the Scene.Set below, once level and champion exist.
            GameObject managerObject = Scene.Make("GameManager");
            GameManager gameManager = managerObject.AddComponent<GameManager>();
            GameObject levelObject = Scene.Make("LevelManager");
            GameObject mapObject = Scene.Make("MapGenerator", levelObject.transform);
            mapObject.AddComponent<MeshFilter>();
            mapObject.AddComponent<MeshRenderer>();
            // A 40 by 40 map whose two spawn points are child transforms of the generator.
            MapGenerator map = Scene.Add<MapGenerator>(mapObject, "width", 40, "height", 40, "wallLayer", WallLayer,
                "baseSpawn", Scene.Make("Base Spawn", mapObject.transform).transform,
                "enemySpawn", Scene.Make("Enemy Spawn", mapObject.transform).transform);
            // monstersPrefab gets the whole list, monsterPrefab only its first entry, the basic
            // monster.
            LevelManager level = Scene.Add<LevelManager>(levelObject, "GameManager", gameManager,
                "LevelContainer", Scene.Make("LevelContainer", levelObject.transform),
                "MiscContainer", Scene.Make("MiscContainer", levelObject.transform),
                "player", player, "mapGenerator", map, "spellSelectionMenu", spellMenu, "availableSkills", skills,
                "monstersPrefab", monsters, "monsterPrefab", monsters[0], "bossPrefabs", bosses);

            // The champion is only a prefab here: GameManager receives it as championPrefab.
            Champion champion = MakeChampion(skills);
            Scene.Set(gameManager, "musicManager", music, "levelM", level, "championPrefab", champion, "mainCamera", camera);
            // Menus come last because they are parented to the GameManager object and set its
            // menuUi.
            MakeMenus(gameManager);
        });
    }

    /// <summary>
    /// Cameras, ground, Helper and the EventSystem.
    /// </summary>
    private static Camera MakeWorld()
    {
        GameObject cameraObject = Scene.Make("Main Camera");
        // The MainCamera tag is what lets Camera.main, used by the point command, find this
        // camera.
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        // Placed 20 up and 10 back looking at the origin, the same 20 and 10 given to
        // CharacterCamera as hauteur and recul.
        cameraObject.transform.position = new Vector3(0, 20, -10);
        cameraObject.transform.LookAt(Vector3.zero);
        Scene.Add<CharacterCamera>(cameraObject, "hauteur", 20, "recul", 10);

        GameObject menuCamera = Scene.Make("Main Menu Camera");
        menuCamera.AddComponent<Camera>();
        menuCamera.AddComponent<VideoPlayer>();

        GameObject ground = Scene.Make("Ground");
        ground.layer = GroundLayer;
        // A box 1 high centred at y -0.5 puts the ground's top face at y 0.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

        Helper helper = Scene.Make("Helper").AddComponent<Helper>();
        // 1 << 8 is 256 and 1 << 9 is 512: masks with only the ground or the wall layer bit set.
        helper.groundLayerMask = 1 << GroundLayer;
        helper.wallsLayerMask = 1 << WallLayer;

        // Commands.Pointer builds its event data from EventSystem.current, which this object
        // supplies.
        Scene.Make("EventSystem").AddComponent<EventSystem>();
        return camera;
    }

    private static void MakeRanges(out SpellRange circle, out SpellRange line, out SpellRange spread)
    {
        GameObject circular = Scene.Prefab("CircularSpellRange");
        Scene.Add<CircularSpellRange>(circular, "renderer", circular.AddComponent<MeshRenderer>());
        GameObject linear = Scene.Prefab("LinearSpellRange");
        Scene.Add<LinearSpellRange>(linear, "renderer", linear.AddComponent<MeshRenderer>());
        GameObject fan = Scene.Prefab("SpreadLinearSpellRange");
        // The spread range keeps its line on a RangeLine child, handed in as rangeDefault.
        GameObject fanLine = Scene.Make("RangeLine", fan.transform);
        spread = Scene.Add<SpreadLinearSpellRange>(fan, "rangeDefault",
            Scene.Add<RangeLineDefault>(fanLine, "meshRenderer", fanLine.AddComponent<MeshRenderer>()));

        RangeManager manager = Scene.Add<RangeManager>(Scene.Make("RangeManager"), "goodColor", Color.green, "badColor", Color.red,
            "circularSpellRange", circular.GetComponent<CircularSpellRange>(),
            "linearSpellRange", linear.GetComponent<LinearSpellRange>());
        // circle and line are read back from the manager's fields rather than from the prefabs
        // directly; spread bypasses the manager.
        circle = manager.circularSpellRange;
        line = manager.linearSpellRange;
    }

    /// <summary>
    /// One prefab of every player skill class, with the sub-prefabs each instantiates.
    /// </summary>
    private static List<Skill> MakeSkills()
    {
        MakeRanges(out SpellRange circle, out SpellRange line, out SpellRange spread);
        // Each entry reads name, description, cost, cooldown, range, instant flag, range prefab,
        // then extra field pairs; Fire Ball, for one, costs 10, cools down for 1, reaches 10 and
        // shows the line range. Skills flagged instant get no range prefab, and neither does Melee
        // Attack.
        return new List<Skill>
        {
            SkillPrefab<MeleeAttack>("Melee Attack", "Strikes every enemy around the pointed spot.", 0, 0.5f, 3, false, null,
                "radius", 1.5f),
            SkillPrefab<SwordHit>("Sword Hit", "A sword blow in front of the champion.", 10, 1, 3, false, line,
                "width", 1.5f, "delay", 0.2f, "damage", 20),
            SkillPrefab<FireBall>("Fire Ball", "A ball of fire that ignites its target.", 10, 1, 10, false, line,
                "fireBallPrefab", Ball("FireBallProjectile"), "baseDamage", 20, "ticks", 3, "tickDamage", 5),
            SkillPrefab<BigFireBall>("Big Fire Ball", "A large ball of fire.", 25, 4, 12, false, line,
                "fireBallPrefab", Ball("BigFireBallProjectile"), "baseDamage", 30, "ratio", 1f),
            SkillPrefab<ThreeFireBall>("Three Fire Balls", "Three balls of fire in a row.", 20, 3, 10, false, line,
                "fireBallPrefab", Ball("SmallFireBallProjectile"), "baseDamage", 10),
            SkillPrefab<ThreeArrows>("Three Arrows", "Three arrows in a fan.", 15, 3, 10, false, spread,
                "fireBallPrefab", Ball("ArrowProjectile"), "angle", 15f, "width", 0.2f, "baseDamage", 10, "ratio", 0.5f),
            SkillPrefab<PoisonFlare>("Poison Flare", "Five poisoned darts in a fan.", 20, 5, 8, false, spread,
                "poisonFlareBallPrefab", Ball("PoisonFlareProjectile"), "baseDamage", 5, "poisonDamage", 3, "ticks", 4,
                "angle", 15f, "width", 0.2f),
            SkillPrefab<PlasmaRifle>("Plasma Rifle", "A burst of five plasma balls.", 15, 3, 10, false, line,
                "plasmaBallPrefab", Ball("PlasmaBallProjectile"), "damage", 8, "frequency", 0.1f),
            SkillPrefab<Bomb>("Bomb", "A bomb that explodes after a second.", 20, 5, 10, false, circle,
                "bombObject", Part<BombObject>("BombObject"), "explosionPrefab", Part<ParticleSystem>("BombExplosion").gameObject,
                "destroyTimeout", 1f, "timer", 1f, "damage", 40, "bombRadius", 3f),
            SkillPrefab<Teleportation>("Teleportation", "Jumps to the pointed spot.", 20, 5, 8, false, circle),
            SkillPrefab<Berzerk>("Berzerk", "More damage, speed and regeneration for a while.", 30, 15, 0, true, null,
                "duration", 5f, "damageBuff", 0.5f, "regenBuff", 5, "speedBuff", 0.5f),
            SkillPrefab<BasicHeal>("Basic Heal", "Heals half the champion's health.", 30, 10, 0, true, null),
            SkillPrefab<SlowSpeed>("Slow Speed", "Slows the champion down.", 0, 5, 0, true, null, "value", 2),
            SkillPrefab<MudZone>("Mud Zone", "A mud pool that slows the enemies in it.", 15, 6, 10, false, circle,
                "mudZonePrefab", Trigger<MudZoneObject>("MudZoneObject", 2), "duration", 4f, "slowValue", 3),
            SkillPrefab<SurroundingFlames>("Surrounding Flames", "Flames around the champion burn the enemies near it.", 25, 8, 3,
                true, null, "gfx", Part<ParticleSystem>("FlamesEffect").gameObject, "frequency", 0.5f, "damage", 5,
                "duration", 3f),
            SkillPrefab<RepulsionAttack>("Repulsion", "Pushes the enemies around away.", 20, 6, 4, true, null,
                "damage", 10, "repulsionDuration", 0.5f, "repulsionSpeed", 10f),
            SkillPrefab<FireTrap>("Fire Trap", "A trap that burns who stands in it.", 20, 6, 10, false, circle,
                "trapPrefab", Trigger<TrapObject>("FireTrapObject", 2), "duration", 4f, "frequency", 1f, "tickDamage", 5),
            SkillPrefab<HealTrap>("Heal Trap", "A trap that drains who stands in it.", 20, 6, 10, false, circle,
                "trapPrefab", Trigger<TrapObject>("HealTrapObject", 2), "duration", 4f, "frequency", 1f, "healValue", 4),
            SkillPrefab<CircleAttack>("Circle Attack", "Hurts the enemies around the champion.", 20, 6, 50, true, null,
                "trapPrefab", Trigger<TrapObject>("CircleAttackObject", 3), "duration", 3f, "frequency", 0.5f),
            SkillPrefab<SlowDownAttack>("Slow Down", "Slows the enemies around the champion.", 15, 6, 50, true, null,
                "trapPrefab", Trigger<TrapObject>("SlowDownObject", 3), "duration", 2f, "frequency", 1f),
        };
    }

    private static T SkillPrefab<T>(string displayName, string description, int cost, float cooldown, float range, bool instant,
        SpellRange rangePrefab, params object[] fields) where T : Skill
    {
        // The prefab takes the class name, so FireBall's prefab is "FireBall" whatever its display
        // name; the extra pairs go to Scene.Add and the shared fields are set after it returns.
        T skill = Scene.Add<T>(Scene.Prefab(typeof(T).Name), fields);
        skill.displayName = displayName;
        skill.description = description;
        skill.cost = cost;
        skill.cooldown = cooldown;
        skill.range = range;
        skill.isInstantaneous = instant;
        skill.rangeObjectPrefab = rangePrefab;
        // Each skill gets its own new 1 by 1 sprite.
        skill.sprite = Blank();
        return skill;
    }

    private static ProjectileObject Ball(string name)
    {
        // Player projectiles: a 0.3 trigger sphere with speed 6 and no tag, unlike
        // MonsterProjectile's "IAProjectile".
        ProjectileObject projectile = Trigger<ProjectileObject>(name, 0.3f);
        projectile.speed = 6;
        return projectile;
    }

    private static T Trigger<T>(string name, float radius) where T : Component
    {
        // Unlike MonsterTrigger, the prefab is a root object and the sphere keeps its default
        // centre at the origin.
        GameObject go = Scene.Prefab(name);
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
        return go.AddComponent<T>();
    }

    private static T Part<T>(string name) where T : Component
    {
        // Only adds the component to a fresh prefab, with no collider.
        return Scene.Prefab(name).AddComponent<T>();
    }

    /// <summary>
    /// An "Attackable" prefab body: a CharacterController, an Animator and the "Aim" child where projectiles start.
    /// </summary>
    private static GameObject Body(string name, Vector3 aim)
    {
        GameObject go = Scene.Prefab(name);
        go.tag = "Attackable";
        // With centre y 1 and height 2 the controller capsule runs from y 0 to y 2 above the
        // body's origin, with radius 0.5.
        CharacterController body = go.AddComponent<CharacterController>();
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.5f;
        body.height = 2;
        go.AddComponent<Animator>();
        Scene.Make("Aim", go.transform).transform.localPosition = aim;
        return go;
    }

    /// <summary>
    /// The champion prefab: an "Attackable" body, its stats, the aim point and its four default skills.
    /// </summary>
    private static Champion MakeChampion(List<Skill> skills)
    {
        // The champion aims 0.6 ahead of its centre at height 1.
        GameObject go = Body("Champion", new Vector3(0, 1, 0.6f));
        Transform aim = go.transform.Find("Aim");
        // skills.Find returns the first skill of each type in the MakeSkills list, or null when
        // none matches; the defaults are Melee Attack, Fire Ball, Basic Heal and Teleportation.
        return Scene.Add<Champion>(go, "baseHealth", 100, "baseMana", 100, "baseDamage", 10, "baseResistance", 2,
            "baseSpeed", 5, "baseHealthRegen", 1, "baseManaRegen", 2, "baseGold", 100, "aim", aim,
            "DefaultAutoSkill", skills.Find(s => s is MeleeAttack), "DefaultASkill", skills.Find(s => s is FireBall),
            "DefaultESkill", skills.Find(s => s is BasicHeal), "DefaultSpaceSkill", skills.Find(s => s is Teleportation));
    }

    /// <summary>
    /// Player with its HUD: bars, the four skill slots, the stats, the minimap, the level counters and the boss alert.
    /// </summary>
    private static Player MakePlayer(CharacterCamera characterCamera)
    {
        // A null parent makes HUD a root object.
        GameObject hudObject = UI("HUD", null);
        hudObject.AddComponent<Canvas>();
        PlayerHUD hud = hudObject.AddComponent<PlayerHUD>();
        hud.healthBar = Bar("Health", hudObject.transform);
        hud.manaBar = Bar("Mana", hudObject.transform);
        // The four slots share y 40 and step 80 along x, from 480 to 720.
        hud.AAHud = SkillSlot<SkillHUD>("AutoSkill", hudObject.transform, new Vector3(480, 40, 0));
        hud.AHud = SkillSlot<SkillHUD>("ASkill", hudObject.transform, new Vector3(560, 40, 0));
        hud.EHud = SkillSlot<SkillHUD>("ESkill", hudObject.transform, new Vector3(640, 40, 0));
        hud.SpaceHud = SkillSlot<SkillHUD>("SpaceSkill", hudObject.transform, new Vector3(720, 40, 0));

        GameObject stats = UI("Stats", hudObject.transform);
        // Six StatHUD children, each with a Text named after its stat.
        hud.stats = Scene.Add<StatsHUD>(stats, "damageHUD", StatLabel("Damage", stats.transform),
            "resistanceHUD", StatLabel("Resistance", stats.transform), "speedHUD", StatLabel("Speed", stats.transform),
            "healthRegenHUD", StatLabel("HealthRegen", stats.transform), "manaRegenHUD", StatLabel("ManaRegen", stats.transform),
            "goldHUD", StatLabel("Gold", stats.transform));

        GameObject minimap = UI("Minimap", hudObject.transform);
        minimap.transform.position = new Vector3(1160, 600, 0);
        // The minimap image is sized 200 by 200 just below; the Minimap object sits at (1160,
        // 600).
        Image texture = Picture("MinimapTexture", minimap.transform);
        ((RectTransform)texture.transform).sizeDelta = new Vector2(200, 200);
        GameObject pin = Scene.Prefab("EnemyPin");
        pin.AddComponent<RectTransform>();
        // The pin prefab gets a RectTransform before its Image, which becomes enemyPinPrefab.
        hud.minimap = Scene.Add<Minimap>(minimap, "groundColor", Color.white, "wallsColor", Color.black,
            "mapTexture", texture, "playerPin", Picture("PlayerPin", minimap.transform),
            "enemyPinPrefab", pin.AddComponent<Image>());

        GameObject levelHud = UI("LevelHUD", hudObject.transform);
        Scene.Add<LevelHUD>(levelHud, "levelLabel", Label("LevelLabel", levelHud.transform, ""),
            "enemyCountLabel", Label("KillCounter", levelHud.transform, ""), "validatedColor", Color.green,
            "waitingColor", Color.white);
        GameObject bossHud = UI("BossAlertHUD", hudObject.transform);
        GameObject alert = UI("BossAlert", bossHud.transform);
        alert.AddComponent<Text>().text = "The boss is coming!";
        Scene.Add<BossAlertHUD>(bossHud, "alert", alert, "blinkCount", 3, "blinkDuration", 0.5f);

        // Player gets the HUD and the camera component from MakeWorld.
        return Scene.Add<Player>(Scene.Make("Player"), "hud", hud, "characterCamera", characterCamera);
    }

    private static PlayerHUDBar Bar(string name, Transform parent)
    {
        GameObject go = UI(name + "Bar", parent);
        // For name "Health" this makes HealthBar with children HealthFill and HealthText.
        return Scene.Add<PlayerHUDBar>(go, "fill", Picture(name + "Fill", go.transform), "text", Label(name + "Text", go.transform, ""));
    }

    private static StatHUD StatLabel(string name, Transform parent)
    {
        GameObject go = UI(name, parent);
        // The StatHUD and its Text share one object.
        return Scene.Add<StatHUD>(go, "label", go.AddComponent<Text>());
    }

    /// <summary>
    /// A skill slot (or spell icon) named NAME: its image, hider, cooldown and cost labels, and the pointer wired as the
    /// inspector's EventTrigger did.
    /// </summary>
    private static T SkillSlot<T>(string name, Transform parent, Vector3 position) where T : SkillHUD
    {
        GameObject go = UI(name, parent);
        go.transform.position = position;
        // Child names derive from the slot name, such as ASkillHider, ASkillCooldown, ASkillCost
        // and ASkillRequested.
        T slot = Scene.Add<T>(go, "image", go.AddComponent<Image>(), "hider", Picture(name + "Hider", go.transform),
            "cooldown", Label(name + "Cooldown", go.transform, ""), "cost", Label(name + "Cost", go.transform, ""),
            "requested", Picture(name + "Requested", go.transform));
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        // Pointer enter and exit on the slot reach its handlers here; the hover and leave commands
        // send exactly these events.
        Listen(trigger, EventTriggerType.PointerEnter, slot.OnPointerEnter);
        Listen(trigger, EventTriggerType.PointerExit, slot.OnPointerExit);
        return slot;
    }

    /// <summary>
    /// Adds one EventTrigger entry per call, so several calls on one trigger keep separate entries.
    /// </summary>
    private static void Listen(EventTrigger trigger, EventTriggerType type, UnityAction action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        // The listener drops the BaseEventData and calls the parameterless slot method.
        entry.callback.AddListener(data => action());
        trigger.triggers.Add(entry);
    }

    private static void MakeSkillDescription()
    {
        GameObject manager = UI("SkillDescriptionManager", null);
        manager.AddComponent<Canvas>();
        GameObject tooltip = UI("SkillDescription", manager.transform);
        GameObject box = UI("DescriptionBox", tooltip.transform);
        // The six labels hang under DescriptionBox, not under the tooltip itself, with
        // headerOffset 40.
        SkillDescription description = Scene.Add<SkillDescription>(tooltip, "headerOffset", 40,
            "container", (RectTransform)box.transform, "skillName", Label("SkillName", box.transform, ""),
            "instantaneous", Label("SkillInstantaneous", box.transform, ""), "description", Label("SkillText", box.transform, ""),
            "cost", Label("SkillCost", box.transform, ""), "cooldown", Label("SkillCooldown", box.transform, ""));
        // The box is hidden after its labels are wired, so SkillDescription keeps the references
        // while Show and Find skip it.
        box.SetActive(false);
        Scene.Add<SkillDescriptionManager>(manager, "skillDescription", description);
    }

    /// <summary>
    /// The choice of a new skill between levels: three SpellIcons, then the A, E and Space buttons.
    /// </summary>
    private static SpellSelectionMenu MakeSpellSelection()
    {
        GameObject root = Scene.Make("SpellSelectionMenu");
        SpellSelectionMenu menu = root.AddComponent<SpellSelectionMenu>();
        GameObject canvas = UI("SpellSelectionCanvas", root.transform);
        // The Canvas sits on a child object; the menu holds that Canvas component, not the root.
        menu.canvas = canvas.AddComponent<Canvas>();
        Label("SpellSelectionTitle", canvas.transform, "Choose a new skill");
        menu.icons = new List<SpellIcon>();
        for (int i = 0; i < 3; i++)
        {
            // Icons sit at x 480, 640 and 800 on y 360.
            SpellIcon icon = SkillSlot<SpellIcon>("SpellIcon" + i, canvas.transform, new Vector3(480 + 160 * i, 360, 0));
            // The Button lets the click command reach OnButtonClicked once the menu is showing.
            icon.gameObject.AddComponent<Button>().onClick.AddListener(icon.OnButtonClicked);
            menu.icons.Add(icon);
        }
        GameObject positions = UI("PositionContainer", canvas.transform);
        MenuButton("BindA", positions.transform, "A", menu.BindOnASkill);
        MenuButton("BindE", positions.transform, "E", menu.BindOnESkill);
        MenuButton("BindSpace", positions.transform, "Space", menu.BindOnSpaceSkill);
        menu.positionContainer = positions;
        // The bind buttons and the whole canvas start hidden, so GameObject.Find cannot reach them
        // until shown.
        positions.SetActive(false);
        canvas.SetActive(false);
        return menu;
    }

    private static MusicManager MakeMusic()
    {
        GameObject go = Scene.Make("MusicManager");
        // One introduction track and two level tracks, all children of MusicManager.
        return Scene.Add<MusicManager>(go, "Introduction", Music("IntroMusic", go.transform),
            "Levels", new[] { Music("LevelMusic1", go.transform), Music("LevelMusic2", go.transform) });
    }

    private static AudioSource Music(string name, Transform parent)
    {
        AudioSource source = Scene.Make(name, parent).AddComponent<AudioSource>();
        source.clip = Clip(name);
        // Music loops and waits to be started instead of playing on awake.
        source.loop = true;
        source.playOnAwake = false;
        return source;
    }

    private static readonly string[] SfxNames =
    {
        "DragonRoar", "PoisonFlare", "Charge", "Explosion", "Flamme", "Teleport", "Boum", "Hurt1", "Spare",
        "Heal", "Griffure", "Death", "DarknessBall", "LevelWon", "Hurt2", "Hurt3",
    };

    private static void MakeSfx()
    {
        List<MyAudioClip> clips = new List<MyAudioClip>();
        foreach (string name in SfxNames)
        {
            // Each name yields a clip named after it, in list order, wrapped with 1f.
            clips.Add(new MyAudioClip(Clip(name), 1f));
        }
        Scene.Add<SfxManager>(Scene.Make("SfxManager"), "sfxList", clips);
    }

    /// <summary>
    /// GameManager's MenuManager child: the six menu canvases (0 main, 1 level choice, 2 pause, 3 game over, 4 end, 5 tips),
    /// each with its MenuButtonController, the labels of its entries and a submit button.
    /// </summary>
    private static void MakeMenus(GameManager gameManager)
    {
        GameObject menus = UI("MenuManager", gameManager.transform);
        // The menu manager's AudioSource lives on the same object as the CanvasGroup below.
        MenuManager manager = Scene.Add<MenuManager>(menus, "audioSource", menus.AddComponent<AudioSource>());
        // This CanvasGroup covers every menu canvas; at alpha 0, OnScreen in Commands hides all of
        // them from show.
        gameManager.menuUi = menus.AddComponent<CanvasGroup>();
        // firstEntry continues the numbering across canvases: MainMenu's four labels are 0 to 3,
        // LevelMenu's five 4 to 8, PauseMenu 9 to 11, GameOverMenu 12 and 13, EndMenu 14 and 15,
        // TipsMenu 16.
        manager.canvases = new[]
        {
            MenuCanvas("MainMenu", menus.transform, 0, 0, "Main Menu", "Tips", "New Game", "Quit"),
            MenuCanvas("LevelMenu", menus.transform, 1, 4, "Level 1", "Level 2", "Level 3", "Level 4", "Back"),
            MenuCanvas("PauseMenu", menus.transform, 2, 9, "Resume", "Tips", "Main Menu"),
            MenuCanvas("GameOverMenu", menus.transform, 3, 12, "Main Menu", "Quit"),
            MenuCanvas("EndMenu", menus.transform, 4, 14, "Main Menu", "Quit"),
            MenuCanvas("TipsMenu", menus.transform, 5, 16, "Back"),
        };
        // The high score label sits on the main menu canvas.
        gameManager.highScoreText = Label("TopScore", manager.canvases[0].transform, "");
        Label("GameOverTitle", manager.canvases[3].transform, "Game Over");
        Label("EndTitle", manager.canvases[4].transform, "You won!");
        // The tip text sits on canvas 5, the TipsMenu.
        Label("Tip", manager.canvases[5].transform, "Move with the axes, aim with the mouse; Space, A, E ready a skill, right click casts it, left click strikes.");
    }

    private static Canvas MenuCanvas(string name, Transform parent, int menuIndex, int firstEntry, params string[] entries)
    {
        GameObject go = UI(name, parent);
        Canvas canvas = go.AddComponent<Canvas>();
        // menuIndex matches the canvas's place in manager.canvases.
        MenuButtonController controller = Scene.Add<MenuButtonController>(go, "menuIndex", menuIndex);
        for (int i = 0; i < entries.Length; i++)
        {
            // Entry labels are named canvas name, "Entry" and the running number, such as
            // LevelMenuEntry4 for "Level 1".
            Label(name + "Entry" + (firstEntry + i), go.transform, entries[i]);
        }
        // Every canvas gets one OK button, named like MainMenuSubmit, that calls its controller's
        // clickSubmit.
        MenuButton(name + "Submit", go.transform, "OK", controller.clickSubmit);
        // Only the main menu, index 0, starts active.
        go.SetActive(menuIndex == 0);
        return canvas;
    }

    private static Button MenuButton(string name, Transform parent, string text, UnityAction action)
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(action);
        // The caption is a child named after the button plus "Label".
        Label(name + "Label", go.transform, text);
        return button;
    }

    private static GameObject UI(string name, Transform parent)
    {
        GameObject go = Scene.Make(name, parent);
        // A RectTransform makes the object a UI element; Label, Picture and the menu builders all
        // go through here.
        go.AddComponent<RectTransform>();
        return go;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        // Labels made with "" start blank.
        Text label = UI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, Transform parent)
    {
        return UI(name, parent).AddComponent<Image>();
    }

    private static Sprite Blank()
    {
        // A 1 by 1 texture wrapped in a sprite covering all of it, with the pivot at the corner.
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    }

    private static AudioClip Clip(string name)
    {
        // 44100 samples, one channel, 44100 Hz and no streaming: a one second mono clip.
        AudioClip clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return clip;
    }
}
