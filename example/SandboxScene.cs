using System.Collections.Generic;
using Gameplay.Inventory;
using ObtaTo.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The sandbox scene of the older scripts: the Knight, its monster and actions, Inventaire and Boutique, the new Inventory
/// and Shop, the small enemies and trees, the orbit camera and the little parts, as the Unity scene held them.
/// </summary>
public static class SandboxScene
{
    /// <summary>
    /// Build registers the fireball and trap prefabs under these paths, so any code loading them
    /// must use the same strings.
    /// </summary>
    public const string FireballPath = "Pelrozo/Actions/Fireball/Prefabs/Fireball";
    public const string FireTrapPath = "Pelrozo/Actions/FireTrap/Prefabs/FireTrap";

    /// <summary>
    /// Each name is passed to Scene.Set as the member of Inventaire to fill, and the blank sprite
    /// given to it takes the same name.
    /// </summary>
    private static readonly string[] ItemSprites =
    {
        "pomme", "banane", "raisin", "poisson", "pain", "potionBleu", "potionVert",
        "casque1", "armure1", "shoes1", "gant1", "bouclier1", "epee1"
    };

    public static void Build(int seed)
    {
        // The scene is cleared and the random state seeded before anything is built, so the same
        // seed repeats the random draws made while loading.
        Scene.Fresh();
        Random.InitState(seed);
        Host.LoadScene(() =>
        {
            // Prefabs are registered before any object is built, so they exist before a component
            // built below can load them.
            Host.RegisterResource(FireballPath, FireballPrefab());
            Host.RegisterResource(FireTrapPath, FireTrapPrefab());
            World();
            // The Knight comes first because Ui, Enemies and Small all take it, and Enemies reads
            // the Player component it carries.
            GameObject player = Knight();
            Monster();
            Ui(player.transform);
            Enemies(player);
            Small(player);
        });
    }

    // ---- the world ----

    private static void World()
    {
        GameObject camera = Scene.Make("Main Camera");
        camera.tag = "MainCamera";
        // The camera sits 40 units up and is turned 90° about x, so it looks straight down on the
        // ground.
        camera.transform.position = new Vector3(0, 40, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>().fieldOfView = 60;

        GameObject ground = Scene.Make("Ground");
        BoxCollider box = ground.AddComponent<BoxCollider>();
        // A box 1 high centred at -0.5 puts its top face at y = 0; being 300 across, it spans -150
        // to 150 on x and z.
        box.center = new Vector3(0, -0.5f, 0);
        box.size = new Vector3(300, 1, 300);

        // Unity UI buttons receive no clicks without an EventSystem in the scene.
        Scene.Make("EventSystem").AddComponent<EventSystem>();
    }

    private static GameObject FireballPrefab()
    {
        GameObject fireball = Scene.Prefab("Fireball");
        fireball.transform.position = new Vector3(0, 0.5f, 0);
        fireball.AddComponent<Fireball>();
        fireball.AddComponent<MeshRenderer>();
        Trigger(fireball, new Vector3(0.5f, 0.5f, 0.5f));
        // With gravity off, the fireball keeps its height of 0.5. Unity raises trigger events only
        // when one collider of the pair has a Rigidbody.
        fireball.AddComponent<Rigidbody>().useGravity = false;
        return fireball;
    }

    private static GameObject FireTrapPrefab()
    {
        GameObject trap = Scene.Prefab("FireTrap");
        trap.AddComponent<SuperFireTrap>();
        trap.AddComponent<MeshRenderer>();
        // The trap has no Rigidbody, so its trigger only fires against colliders that carry one,
        // such as the bodies built by Body.
        Trigger(trap, new Vector3(2, 1, 2));
        return trap;
    }

    // A visible object (its model drawn by a MeshRenderer).
    private static GameObject Model(string name, Vector3 position)
    {
        GameObject go = Scene.Make(name);
        go.transform.position = position;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    private static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    // A Character's body: animator, capsule controller and rigidbody, with a health and a mana bar above it.
    private static void Body(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Animator>();
        CharacterController controller = go.AddComponent<CharacterController>();
        // A centre of 1 and a height of 2 run the capsule from y = 0 to y = 2, with the feet at
        // the object's origin; the bars at 2.6 and 2.3 float just above it.
        controller.center = new Vector3(0, 1, 0);
        controller.height = 2;
        controller.radius = 0.5f;
        // Being kinematic, the body is moved by the CharacterController and never pushed by
        // physics, yet triggers still detect it.
        go.AddComponent<Rigidbody>().isKinematic = true;
        Bar<GUIHealthBar>(go.name + "HealthBar", go.transform, 2.6f);
        Bar<GUIManaBar>(go.name + "ManaBar", go.transform, 2.3f);
    }

    private static void Bar<T>(string name, Transform parent, float height) where T : MonoBehaviour
    {
        GameObject bar = Scene.Make(name, parent);
        bar.transform.localPosition = new Vector3(0, height, 0);
        bar.AddComponent<Canvas>();
        bar.AddComponent<T>();
        // The background is made before the fill because later siblings draw on top in Unity UI,
        // so the fill covers the background.
        Scene.Make(name + "Fond", bar.transform).AddComponent<Image>();
        Scene.Make(name + "Remplissage", bar.transform).AddComponent<Image>();
    }

    private static GameObject Knight()
    {
        GameObject player = Scene.Make("Player");
        player.transform.position = new Vector3(-3, 0, -3);
        Scene.Add<Knight>(player, "Playable", true);
        Body(player);
        // The Laserator aims at a Player and its AreaZone looks for one: the Knight carries that component, switched
        // off (its game-side Start needs the game's GameManager and HUD).
        player.AddComponent<Player>().enabled = false;
        return player;
    }

    private static void Monster()
    {
        GameObject monster = Scene.Make("Monster");
        monster.tag = "Attackable";
        monster.transform.position = new Vector3(8, 0, 0);
        monster.AddComponent<MonsterBasic>();
        monster.AddComponent<TrackPlayer>();
        Body(monster);
    }

    // ---- the UI ----

    private static GameObject UiObject(string name, Transform parent, float x, float y, float width = 100, float height = 30)
    {
        GameObject go = Scene.Make(name, parent);
        // Layer 5 is Unity's built-in UI layer.
        go.layer = 5;
        // The x, y default of 640, 360 is the middle of the 1280 × 720 area that every canvas here
        // is given.
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    private static Text Label(string name, Transform parent, float x, float y, string text, bool enabled = true)
    {
        Text label = UiObject(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        label.enabled = enabled;
        return label;
    }

    private static Canvas UiCanvas(string name, bool enabled, float x = 640, float y = 360)
    {
        Canvas canvas = UiObject(name, null, x, y, 1280, 720).AddComponent<Canvas>();
        canvas.enabled = enabled;
        return canvas;
    }

    private static Button UiButton(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction call)
    {
        GameObject go = UiObject(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (call != null)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    private static Sprite Blank(string name)
    {
        // Each call makes its own texture and sprite, so no two callers share one.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    private static void Ui(Transform player)
    {
        Canvas hud = UiCanvas("HUD", true);
        GameObject gold = UiObject("UpdateGold", hud.transform, 100, 700, 160);
        gold.AddComponent<TextMeshProUGUI>().text = "Gold : 0";
        gold.AddComponent<UpdateGold>();

        // Stats: Acheter reads its third Text, the money.
        GameObject stats = UiCanvas("Stats", true).gameObject;
        Text vie = Label("StatsVie", stats.transform, 100, 670, "Vie : 0");
        Text score = Label("StatsScore", stats.transform, 100, 645, "Score : 0");
        Text money = Label("StatsMoney", stats.transform, 100, 620, "Money : 0");
        Scene.Add<Statistiques>(stats, "txtMoney", money, "txtVie", vie, "txtScore", score, "money", 500, "vie", 40, "score", 0);

        Inventaire();
        Boutique(player);
        Pickup("Banane", "banane", new Vector3(2, 0, -3), player);
        // This potion lies at x = 120, far from the Knight at -3 but still inside the ±150 ground.
        Pickup("PotionBleue", "potionBleu", new Vector3(120, 0, 0), player);
        NewInventoryAndShop();
    }

    private static void Inventaire()
    {
        GameObject canvas = UiCanvas("Inventaire", true).gameObject;
        Inventaire inventaire = canvas.AddComponent<Inventaire>();
        foreach (string item in ItemSprites)
        {
            Scene.Set(inventaire, item, Blank(item));
        }
        GameObject panel = UiObject("InventairePanel", canvas.transform, 640, 120, 560, 80);
        panel.AddComponent<Image>();
        // Eight cells 70 apart from x = 395 end at 885, which centres them on 640 under the
        // 560-wide panel (8 × 70).
        for (int i = 0; i < 8; i++)
        {
            GameObject cell = UiObject("Case" + i, panel.transform, 395 + 70 * i, 120, 60, 60);
            // The icon starts hidden and the count starts empty and hidden, so an empty cell shows
            // nothing.
            UiObject("Case" + i + "Icone", cell.transform, 395 + 70 * i, 130, 40, 40).AddComponent<Image>().enabled = false;
            Label("Case" + i + "Nombre", cell.transform, 410 + 70 * i, 105, "", false);
            // No listener is passed here: the Utiliser component must exist on the button first,
            // and its method is then added as the click handler.
            Button use = UiButton("Utiliser" + i, cell.transform, 395 + 70 * i, 85, null);
            use.onClick.AddListener(use.gameObject.AddComponent<Utiliser>().SelectionObjet);
        }
    }

    private static void Boutique(Transform player)
    {
        GameObject boutique = UiCanvas("Boutique", true).gameObject;
        // The Info canvas starts hidden and is handed to Boutique as p_info; it sits at 1000, 400,
        // right of the articles.
        GameObject info = UiCanvas("Info", false, 1000, 400).gameObject;
        Scene.Add<Boutique>(boutique, "p_info", info);
        Acheter acheter = boutique.AddComponent<Acheter>();

        (string, UnityEngine.Events.UnityAction)[] articles =
        {
            ("ArticleArmure", acheter.onSelectArmure), ("ArticleShoes", acheter.onSelectShoes),
            ("ArticleGants", acheter.onSelectGants), ("ArticleCasque", acheter.onSelectCasque),
            ("ArticleBouclier", acheter.onSelectBouclier), ("ArticleEpee", acheter.onSelectEpee),
            ("ArticlePomme", acheter.onSelectPomme), ("ArticleBanane", acheter.onSelectBanane),
            ("ArticleRaisin", acheter.onSelectRaisin), ("ArticlePoisson", acheter.onSelectPoisson),
            ("ArticlePain", acheter.onSelectPain), ("ArticlePotionBleu", acheter.onSelectPotionBleu),
            ("ArticlePotionVert", acheter.onSelectPotionVert)
        };
        for (int i = 0; i < articles.Length; i++)
        {
            // There are seven buttons per row: the column is i % 7 and the row i / 7, each row 60
            // lower. The 13 articles fill 7 then 6, so article 8 lands at x = 410, y = 440.
            UiButton(articles[i].Item1, boutique.transform, 300 + 110 * (i % 7), 500 - 60 * (i / 7), articles[i].Item2);
        }
        UiButton("FermerInfo", boutique.transform, 1000, 300, acheter.quit);

        // Info: the article's text first, then the Buy button with its label (Acheter takes the first Text and Button).
        Label("InfoTexte", info.transform, 1000, 450, "");
        // The Buy button passes an empty name and starts non-interactable.
        Button buy = UiButton("InfoAcheter", info.transform, 1000, 380, () => acheter.AcheterObjet(""));
        buy.interactable = false;
        Label("InfoAcheterTexte", buy.transform, 1000, 380, "Acheter");

        // The shop stall in the world, with its prompt.
        GameObject stall = Model("Marchand", new Vector3(-6, 0, 6));
        Canvas prompt = UiCanvas("MarchandPrompt", false, 640, 600);
        Label("MarchandPromptTexte", prompt.transform, 640, 600, "Appuyez sur M pour ouvrir la boutique");
        // The stall gets the player's transform and its hidden prompt canvas as nearBoutiqueTxt.
        Scene.Add<OuvrirBoutique>(stall, "player", player, "nearBoutiqueTxt", prompt);
    }

    private static void Pickup(string name, string item, Vector3 position, Transform player)
    {
        GameObject pickup = Model(name, position);
        // The tag carries the item name given in Ui, for example "banane", one of ItemSprites.
        pickup.tag = item;
        Canvas prompt = UiCanvas(name + "Prompt", false, 640, 560);
        Label(name + "PromptTexte", prompt.transform, 640, 560, "Appuyez sur R pour ramasser : " + item);
        Scene.Add<RamasserObjet>(pickup, "player", player, "nearObjectTxt", prompt);
    }

    private static void NewInventoryAndShop()
    {
        Sprite healSprite = Blank("heal");
        // Heal costs 10 and Swiftess Potion 15; the shop labels below read these back, for example
        // "Heal : 10".
        Heal heal = Scene.Add<Heal>(Scene.Prefab("Heal"), "sprite", healSprite, "cost", 10, "displayName", "Heal", "value", 20);
        SwiftessPotion swiftness = Scene.Add<SwiftessPotion>(Scene.Prefab("SwiftessPotion"), "sprite", Blank("swiftness"), "cost", 15,
            "displayName", "Swiftess Potion", "value", 2);

        GameObject inventory = UiCanvas("Inventory", false).gameObject;
        Scene.Add<Inventory>(inventory, "test", heal, "pomme", Blank("pomme"));
        GameObject panel = UiObject("InventoryPanel", inventory.transform, 640, 250, 300, 80);
        // Four slots 70 apart from 535 end at 745, which centres them on 640 in the 300-wide
        // panel.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = UiObject("InventorySlot" + i, panel.transform, 535 + 70 * i, 250, 60, 60);
            UiObject("InventorySlot" + i + "Icon", slot.transform, 535 + 70 * i, 255, 40, 40).AddComponent<Image>();
            Label("InventorySlot" + i + "Text", slot.transform, 535 + 70 * i, 230, "");
        }

        GameObject shop = UiCanvas("Shop", false).gameObject;
        GameObject shopPanel = UiObject("ShopPanel", shop.transform, 640, 400, 300, 160);
        Item[] items = { heal, swiftness };
        for (int i = 0; i < items.Length; i++)
        {
            // Two slots 140 apart, at 570 and 710, are centred on 640.
            GameObject slot = UiObject("ShopSlot" + i, shopPanel.transform, 570 + 140 * i, 400, 120, 120);
            UiObject("ShopSlot" + i + "Icon", slot.transform, 570 + 140 * i, 420, 60, 60).AddComponent<Image>().sprite = items[i].sprite;
            Label("ShopSlot" + i + "Text", slot.transform, 570 + 140 * i, 360, items[i].displayName + " : " + items[i].cost);
        }
        // Shop gets a new list copied from the array.
        Scene.Add<Shop>(shop, "items", new List<Item>(items), "panelBoutique", shopPanel);
    }

    // ---- the enemies and the trees ----

    private static void Enemies(GameObject player)
    {
        GameObject laserator = Model("Laserator", new Vector3(-8, 0, -4));
        GameObject laseratorArea = Area("LaseratorArea", laserator.transform, 10);
        LaseratorIA ia = Scene.Add<LaseratorIA>(laserator, "areaRange", laseratorArea, "fleeSpeed", 3);
        // This reads the Player component the Knight added, so Enemies must run after Knight.
        Scene.Add<LaseratorTree>(laserator, "IA", ia, "playerInstance", player.GetComponent<Player>());

        GameObject patrol = Model("Patrol", new Vector3(17, 1, -15));
        PatrolIA patrolIA = Scene.Add<PatrolIA>(patrol, "areaRange", Area("PatrolArea", patrol.transform, 5));
        // The points are the corners of a 6 × 6 square just east of the Patrol at x = 17.
        Scene.Add<PatrolTree>(patrol, "IA", patrolIA, "pos", new[]
        {
            new Vector3(20, 0, -15), new Vector3(26, 0, -15), new Vector3(26, 0, -9), new Vector3(20, 0, -9)
        });

        // This one gets an empty initState, unlike the two named states below.
        ObtaTo("ObtaToEnemy", new Vector3(-12, 0, 12), player, "");
        ObtaTo("ObtaToPatrol", new Vector3(-12, 0, -12), player, StateAI.PATROLING);
        ObtaTo("ObtaToFleeing", new Vector3(12, 0, -12), player, StateAI.FLEEING);

        Model("TestTree", new Vector3(-20, 0, 15)).AddComponent<TestTree>();
        Model("DummyTree", new Vector3(-22, 0, 18)).AddComponent<DummyTree>();
    }

    private static void ObtaTo(string name, Vector3 position, GameObject player, string initState)
    {
        GameObject obtato = Model(name, position);
        Scene.Add<Enemy>(obtato, "target", player, "initState", initState);
        obtato.AddComponent<PatrolPointManager>();
    }

    private static GameObject Area(string name, Transform parent, float radius)
    {
        GameObject area = Scene.Make(name, parent);
        SphereCollider sphere = area.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
        area.AddComponent<AreaZone>();
        return area;
    }

    // ---- the orbit camera and the small parts ----

    private static void Small(GameObject player)
    {
        GameObject rig = Scene.Make("CameraRig");
        GameObject orbit = Scene.Make("OrbitCamera", rig.transform);
        orbit.transform.position = new Vector3(2, 2, 0);
        Camera orbitCamera = orbit.AddComponent<Camera>();
        orbitCamera.orthographic = true;
        // An orthographic size of 6 shows 12 world units from top to bottom.
        orbitCamera.orthographicSize = 6;
        CameraRotation rotation = Scene.Add<CameraRotation>(orbit, "target", player);
        CameraController controller = Scene.Add<CameraController>(rig, "cameraRotation", rotation, "camera", orbitCamera);
        Scene.Add<GlobalController>(rig, "cameraController", controller);

        Scene.Make("FlagsManager").AddComponent<FlagsManager>();
        Model("Decal", new Vector3(4, 0, 4)).AddComponent<DecalDestroyer>();

        GameObject fire = Model("Fire", new Vector3(15, 0, 10));
        fire.AddComponent<BoxCollider>();
        Scene.Add<ExtinguishableFire>(fire, "fireParticleSystem", Particles("FireFlames", fire.transform),
            "smokeParticleSystem", Particles("FireSmoke", fire.transform));
        GameObject hose = Scene.Make("WaterHose");
        hose.transform.position = new Vector3(15, 0, 6);
        ParticleSystem water = hose.AddComponent<ParticleSystem>();
        // At 2 units a second for 3 seconds, a particle travels about 6 units; the fire stands 4
        // units away along z.
        water.startSpeed = 2f;
        water.startLifetime = 3f;
        water.Play();
        hose.AddComponent<ParticleCollision>();

        Scene.Make("afficherItems").AddComponent<afficherItems>();

        GameObject map = Scene.Make("MapGenerator");
        Transform baseSpawn = Scene.Make("Base Spawn", map.transform).transform;
        MapGenerator generator = Scene.Add<MapGenerator>(map, "baseSpawn", baseSpawn);
        // The game manager receives the same generator that holds baseSpawn.
        Scene.Add<SimpleGameManager>(Scene.Make("SimpleGameManager"), "player", player, "mapGenerator", generator);
    }

    // A particle system playing on awake.
    private static ParticleSystem Particles(string name, Transform parent)
    {
        ParticleSystem particles = Scene.Make(name, parent).AddComponent<ParticleSystem>();
        particles.Play();
        return particles;
    }
}
