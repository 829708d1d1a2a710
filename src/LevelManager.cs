/*
 * Runs one level from setup to result. InstantiateLevel resets the counters, generates the map,
 * builds pathfinding from it, places the champion and spawns one random monster per spawn point
 * under LevelContainer. The listeners added in Start drive the rest: each entity death raises the
 * kill count and score, spawns the boss when half the monsters are dead, and ends in success when
 * the boss dies or every child is dead. Success clears the containers and offers three random
 * skills; choosing one, or the player's death, sends LevelCallBack to GameManager. Instance is
 * assigned only in Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Menu.SpellSelection;
using BRIREVAN.Events;
using Gameplay.Skills;
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelManager : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject LevelContainer;
    public GameObject MiscContainer;

    public List<Material> materials;
    public List<Material> skyboxes;

    public bool started = false;
    public bool ready = false;
    public bool playing = false;
    public bool ended = false;
    public int score = 0;

    public Player player;

    public MapGenerator mapGenerator;

    public int maxDifficultyToEndLevel = 4;
    private int currentDifficulty = 0;

    private int enemyCount;
    private int killedEnemies = 0;
    /// <summary>
    /// The kill count at which the boss spawns, set to half the enemy count by integer division.
    /// </summary>
    private int minKilledEnemies;
    
    public Pathfinding pathfinding;


    #region Singleton

    public static LevelManager Instance;

    #endregion
    public GameObject monsterPrefab;

    [Header("Skills")] 
    public SpellSelectionMenu spellSelectionMenu;

    public List<Skill> availableSkills;

    public List<GameObject> monstersPrefab;
    public GameObject[] bossPrefabs;

    private Entity boss;

    public void InstantiateLevel(int nEnemy, int score = 0)
    {
        Debug.Log("Instantiate level");

        ready = false;
        currentDifficulty = 0;

        this.score = score;
        ended = false;
        playing = true;
        started = false;
        ready = true;
        
        enemyCount = nEnemy;
        killedEnemies = 0;
        // Integer division rounds down: 7 enemies give a threshold of 3.
        minKilledEnemies = nEnemy / 2;
        
        // Raised before the map is built, so listeners start from zero kills for the new level.
        EventManager.Instance.Raise(new LevelEnemyCountChangedEvent() {killedEnemies = killedEnemies, minKilledEnemies = minKilledEnemies});

        mapGenerator.spawnsCount = nEnemy;
        mapGenerator.Generate();
        // Pathfinding is rebuilt from the new map, and monsters reach it through
        // LevelManager.Instance.
        pathfinding = new Pathfinding(mapGenerator.Map);

        Debug.Log("Shall set position to " + mapGenerator.baseSpawn.position);
        // Player.SetPosition dereferences player.champion, so a champion must be set before a
        // level is built.
        player.SetPosition(mapGenerator.baseSpawn.position);
        player.SetMapTexture();
        player.hud.enabled = true;
        player.champion.health.Value = player.champion.health.Max;
        player.champion.mana.Value = player.champion.mana.Max;

        foreach (var spawn in mapGenerator.spawns)
        {
            // Each spawn point gets an independent, uniform pick from monstersPrefab, which must
            // not be empty.
            int index = UnityEngine.Random.Range(0, monstersPrefab.Count);
            GameObject monster = Instantiate(monstersPrefab[index], LevelContainer.transform);
            monster.GetComponent<Entity>().SetPosition(spawn.position);

        }
    }

    public void SpawnBossWhenMoitieEnemieAreDead()
    {
            // The boss prefab is indexed by GameManager.currentLevelIndex, so bossPrefabs needs an
            // entry for each level index. The boss is parented under LevelContainer, so it also
            // counts in the all-dead check and gets a minimap pin.
            GameObject monster =
                Instantiate(bossPrefabs[this.GameManager.currentLevelIndex], LevelContainer.transform);

            boss = monster.GetComponent<Entity>();
            boss.SetPosition(mapGenerator.enemySpawn.position);

    }
    
    private void SetRandomSkybox()
    {
        RenderSettings.skybox = skyboxes[UnityEngine.Random.Range(0, skyboxes.Count)];
    }

    public void DestroyLevel()
    {
        playing = false;
        // Only LevelContainer is cleared here; Destroy takes effect at the end of the frame.
        foreach (Transform child in LevelContainer.transform)
        {
            Destroy(child.gameObject);
        }

        ResetLevel();
    }

    private void ResetLevel()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;

        ended = false;
        playing = false;
        ready = false;

        EventManager.Instance.AddListener<GameStateChangedEvent>(e => { OnGameStateChanged(e.state); });
        // The current state is applied at once, because the listener only fires on later changes.
        OnGameStateChanged(Singleton<GameManager>.Instance.GameState);

        // Player death reports failure, since LevelCallBack receives !playerDead.
        EventManager.Instance.AddListener<PlayerDeathEvent>(e => { OnLevelEnd(true); });
        EventManager.Instance.AddListener<PlayerSelectedSkillEvent>(e => { OnPlayerSelectedSkill(e.skill); });
        EventManager.Instance.AddListener<EntityDieEvent>(e => { OnEntityDied(e.entity); });
    }

    // Update is called once per frame
    void Update()
    {
        if (playing && ready && !ended)
        {
            ended = false;
            if (ended)
            {
                if (currentDifficulty < maxDifficultyToEndLevel)
                {
                    ended = false;
                    return;
                }

                OnLevelEnd(false);
            }
        }
    }

    private void CleanUpLevel()
    {
        // Walks the children from last to first; Destroy is deferred, so childCount stays stable
        // during the loop.
        for (int i = LevelContainer.transform.childCount - 1; i >= 0; i--) {
            var child = LevelContainer.transform.GetChild(i);
            if (child != null && child.transform != null) {
                Destroy(LevelContainer.transform.GetChild(i).gameObject);
            }
        }
        
        for (int i = MiscContainer.transform.childCount - 1; i >= 0; i--) {
            var child = MiscContainer.transform.GetChild(i);
            if (child != null && child.transform != null) {
                Destroy(MiscContainer.transform.GetChild(i).gameObject);
            }
        }
    }

    private void OnEntityDied(Entity entity)
    {
        Debug.Log("Entity destroyed " + LevelContainer.transform.childCount);
        // Every entity death is counted, the boss included, and adds one to the score.
        killedEnemies++;
        score++;
        EventManager.Instance.Raise(new LevelEnemyCountChangedEvent() {killedEnemies = killedEnemies, minKilledEnemies = minKilledEnemies});
        Singleton<SfxManager>.Instance.Play3DFromSFXList(11, entity.transform);

        // Killing the boss wins at once, whatever monsters remain.
        if (entity == boss)
        {
            OnPlayerSuccess();
            return;
        }
        else
        {
            // The check is an equality, so the boss spawns once, on the kill that reaches the
            // threshold exactly.
            if (killedEnemies == minKilledEnemies)
            {
                SpawnBossWhenMoitieEnemieAreDead();
                EventManager.Instance.Raise(new BossIncomingEvent());
            }
        }
        
        // Success needs every LevelContainer child to carry an Entity with IsDead set; children
        // destroyed earlier in this frame are still counted until removal.
        for (int i = 0; i < LevelContainer.transform.childCount; i++)
        {
            if (!LevelContainer.transform.GetChild(i).GetComponent<Entity>().IsDead)
                return;
        }

        OnPlayerSuccess();
    }

    private void OnLevelEnd(bool playerDead)
    {
        playing = false;
        // ExecuteEvents calls LevelCallBack on each IGameManagerMessageTarget on GameManager's
        // GameObject, passing the score and whether the player survived.
        ExecuteEvents.Execute<IGameManagerMessageTarget>(GameManager.gameObject, null,
            (x, y) => x.LevelCallBack(score, !playerDead));
    }

    private void OnGameStateChanged(GameState state)
    {
        // The map and both containers are shown only in the gamePlay state.
        bool isInGameplay = state == GameState.gamePlay;
        mapGenerator.gameObject.SetActive(isInGameplay);
        LevelContainer.SetActive(isInGameplay);
        MiscContainer.SetActive(isInGameplay);
    }

    private void OnPlayerSuccess()
    {
        Singleton<SfxManager>.Instance.Play3DFromSFXList(13, Player.Instance.transform);
        CleanUpLevel();        
        List<Skill> chosenSkills = new List<Skill>();
        // Draws three distinct skills without replacement and removes them from availableSkills
        // for good, so the pool shrinks from level to level. With fewer than three left, the index
        // into an empty list throws.
        for (int i = 0; i < 3; i++)
        {
            Debug.Log(availableSkills.Count);
            // The int Range leaves out its max, so the index stays below the count.
            int index = UnityEngine.Random.Range(0, availableSkills.Count);
            Debug.Log("Trying to access " + index);
            Skill chosen = availableSkills[index];
            chosenSkills.Add(chosen);
            availableSkills.RemoveAt(index);
        }
        
        spellSelectionMenu.SetSkills(chosenSkills);
        spellSelectionMenu.Mount();
    }

    private void OnPlayerSelectedSkill(Skill skill)
    {
        // Choosing a skill ends the level as a success.
        OnLevelEnd(false);
    }
}
