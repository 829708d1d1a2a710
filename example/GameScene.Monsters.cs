/*
 * Builds three monster prefabs and four dragon boss prefabs on bodies from MonsterBody, attaching
 * skills, trigger zones and behaviour components through Scene.Add, which takes fields as name and
 * value pairs. Skill prefabs are made once and the same instance goes to every monster using it,
 * so all four dragons share one Griffure, Flamme, Explosion and Abri. MonsterStats needs an entity
 * whose object came from MonsterBody, since it looks up the "Aim" child and the FixedHUDBar made
 * there.
 */
using System.Collections.Generic;
using Gameplay;
using Gameplay.Skills;
using Gameplay.Skills.Projectiles;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The monster and boss prefabs of the game scene, as the Unity prefabs held them.
/// </summary>
public static partial class GameScene
{
    private static List<GameObject> MakeMonsterPrefabs()
    {
        GameObject basic = MonsterBody("BasicMonster");
        // Charge has cooldown 2, range 2 and attack delay 0.3; MonsterStats below takes health,
        // damage and speed in that order, here 40, 8 and 3.
        Charge charge = Scene.Add<Charge>(Scene.Prefab("Charge"), "displayName", "Charge", "cooldown", 2f, "range", 2f,
            "attackDelay", 0.3f);
        MonsterStats(Scene.Add<BasicMonster>(basic, "charge", charge, "pathfindingThreshold", 2f), 40, 8, 3);

        GameObject hitAndFlee = MonsterBody("HitAndFleeMonster");
        DarknessBall ball = Scene.Add<DarknessBall>(Scene.Prefab("DarknessBall"), "displayName", "Darkness Ball",
            "cooldown", 2f, "range", 8f, "darknessBall", MonsterProjectile("DarknessBallProjectile"));
        // "areaRange" takes the trigger's GameObject, not its AreaZoneIA component; the zone
        // reaches 6 units.
        HitAndFleeIA flee = Scene.Add<HitAndFleeIA>(hitAndFlee, "fleeSpeed", 4, "dB", ball,
            "areaRange", MonsterTrigger<AreaZoneIA>("AreaRange", hitAndFlee, 6f).gameObject);
        MonsterStats(flee, 30, 6, 4);
        Scene.Add<HitAndFleeTree>(hitAndFlee, "IA", flee);

        GameObject kamikaze = MonsterBody("KamikazeMonster");
        GameObject effect = Scene.Prefab("ExplosionEffect");
        effect.AddComponent<ParticleSystem>();
        Scene.Add<ExplosionBoum>(Scene.Make("Explosion", kamikaze.transform), "displayName", "Explosion", "explo", effect);
        // Two nested zones on the kamikaze: an outer one of radius 8 and an inner one of 1.5.
        KamikazeIA boom = Scene.Add<KamikazeIA>(kamikaze, "areaRange", MonsterTrigger<AreaZoneIA>("AreaRange", kamikaze, 8f).gameObject,
            "areaRangeKamikaze", MonsterTrigger<AreaZoneIA>("AreaRangeKamikaze", kamikaze, 1.5f).gameObject);
        MonsterStats(boom, 20, 20, 5);
        Scene.Add<KamikazeTree>(kamikaze, "IA", boom);

        // BasicMonster comes first: Build also passes monsters[0] to LevelManager as its single
        // monsterPrefab.
        return new List<GameObject> { basic, hitAndFlee, kamikaze };
    }

    private static GameObject[] MakeBossPrefabs()
    {
        // These boss skill prefabs are built once, outside the loop below, and shared by every
        // dragon.
        Flamme flamme = Scene.Add<Flamme>(Scene.Prefab("Flamme"), "displayName", "Flamme", "cooldown", 2f, "range", 8f,
            "flammePrefab", MonsterProjectile("FlammeProjectile"));
        Explosion explosion = Scene.Add<Explosion>(Scene.Prefab("Explosion"), "displayName", "Explosion", "cooldown", 8f,
            "range", 10f, "ExplosionPrefab", MonsterProjectile("ExplosionProjectile"));
        Griffure griffure = Scene.Add<Griffure>(Scene.Prefab("Griffure"), "displayName", "Griffure", "cooldown", 1f,
            "range", 3f);

        // A shelter: a pillar named "Abri" that stops projectiles like a wall, and the hiding spot that DragonAbri turns
        // away from the champion.
        GameObject shelter = Scene.Prefab("Abri");
        shelter.tag = "Wall";
        shelter.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
        GameObject spot = Scene.Make("HidePlayer", shelter.transform);
        spot.transform.localPosition = new Vector3(0, 0, 2);
        Scene.Add<DragonAbri>(shelter, "obj", spot);

        // DragonTree looks the health spheres up by the clone name "HealthPrefab(Clone)".
        GameObject sphere = Scene.Prefab("HealthPrefab");
        SphereCollider pickup = sphere.AddComponent<SphereCollider>();
        pickup.isTrigger = true;
        // Abri sets the spheres at y 2.5: this reach meets the head of a champion walking under one.
        pickup.radius = 1f;
        sphere.AddComponent<DragonSphereHealth>();

        Abri abri = Scene.Add<Abri>(Scene.Prefab("Abri Skill"), "displayName", "Abri", "cooldown", 10f, "range", 15f,
            "abriPrefab", shelter, "healthPrefab", sphere);

        GameObject[] bosses = new GameObject[4];
        // Dragon i+1 scales with i: for i = 0 to 3, health is 200, 250, 300, 350, damage 10, 12,
        // 14, 16 and dodge_speed 8 to 11, while speed stays 3.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = MonsterBody("Dragon " + (i + 1));
            DragonIA dragon = Scene.Add<DragonIA>(go, "Griffe", griffure, "Flamme", flamme, "Explosion", explosion,
                "Abri", abri, "dodge_speed", 8 + i, "approachPlayer", true);
            MonsterStats(dragon, 200 + 50 * i, 10 + 2 * i, 3);
            // The tree and the DragonIA point at each other: the tree gets the dragon as a field,
            // and the returned tree is stored on dragon.tree.
            dragon.tree = Scene.Add<DragonTree>(go, "dragon", dragon, "griffe_luck", 50, "flamme_luck", 50,
                "explosion_luck", 30, "abri_luck", 30, "idle_luck", 20, "dodge_luck", 100, "move_away_luck", 100);
            // Three zones around each dragon, with radius 3 for CaC, 10 for Far and 4 for Dodge;
            // Dodge also gets a direct reference to its dragon.
            MonsterTrigger<CaCTrigger>("CaC", go, 3f);
            MonsterTrigger<FarTrigger>("Far", go, 10f);
            MonsterTrigger<Dodge>("Dodge", go, 4f).dragon = dragon;
            bosses[i] = go;
        }
        return bosses;
    }

    /// <summary>
    /// A monster prefab's body: "Attackable", a CharacterController, an Animator, the "Aim" child and a health bar.
    /// </summary>
    private static GameObject MonsterBody(string name)
    {
        GameObject go = Body(name, new Vector3(0, 1, 0));

        // The bar sits on a screen-space canvas: FixedHUDBar moves it over the monster's screen point.
        GameObject canvas = Scene.Make("HealthBar", go.transform);
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        GameObject bar = Scene.Make("Bar", canvas.transform);
        bar.AddComponent<RectTransform>();
        GameObject fill = Scene.Make("Fill", bar.transform);
        fill.AddComponent<RectTransform>();
        // FixedHUDBar gets the Fill image, the Bar transform and the monster's root transform as
        // its anchor.
        Scene.Add<FixedHUDBar>(canvas, "fill", fill.AddComponent<Image>(), "anchor", go.transform, "bar", bar.transform,
            "yOffset", 40f);
        return go;
    }

    private static void MonsterStats(Entity entity, int health, int damage, int speed)
    {
        // transform.Find with a plain name looks at direct children, and GetComponentInChildren
        // searches the object and its descendants, so both find what MonsterBody made.
        Scene.Set(entity, "baseHealth", health, "baseMana", 0, "baseDamage", damage, "baseSpeed", speed,
            "aim", entity.transform.Find("Aim"), "healthBar", entity.GetComponentInChildren<FixedHUDBar>());
    }

    private static T MonsterTrigger<T>(string name, GameObject owner, float radius) where T : Component
    {
        // Each zone is a child of its owner, a trigger sphere centred 1 unit up at the body's mid
        // height, so it moves with the monster.
        GameObject go = Scene.Make(name, owner.transform);
        SphereCollider area = go.AddComponent<SphereCollider>();
        area.isTrigger = true;
        area.center = new Vector3(0, 1, 0);
        area.radius = radius;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A monster's projectile: a small trigger tagged "IAProjectile" (the dragon's Dodge ignores it).
    /// </summary>
    private static ProjectileObject MonsterProjectile(string name)
    {
        GameObject go = Scene.Prefab(name);
        go.tag = "IAProjectile";
        SphereCollider ball = go.AddComponent<SphereCollider>();
        // Same 0.3 radius and speed 6 as the player's Ball in GameScene; the tag is what sets
        // monster projectiles apart.
        ball.isTrigger = true;
        ball.radius = 0.3f;
        return Scene.Add<ProjectileObject>(go, "speed", 6f);
    }
}
