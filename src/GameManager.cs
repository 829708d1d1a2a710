using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BRIREVAN.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Common;

/// <see cref="Singleton"/> <see cref="Manager"/> <see cref="GameState"/>
public class GameManager : Singleton<GameManager>, IGameManagerMessageTarget
{
    /// DO NOT EDIT. Current state of the game.
    private GameState m_GameState;

    /// <summary> Gets and sets the Current/Last State of the Game. </summary>
    public GameState GameState
    {
        get
        {
            return m_GameState;
        }

        set
        {
            if (value == m_GameState)
            {
                return;
            }

            m_GameState = value;
            EventManager.Instance.Raise(new GameStateChangedEvent { state = m_GameState });
        }
    }

    /// <summary> Shortcut to check if the game is being played. <br/> State = GamePlay or GamePause </summary>
    public bool IsPlaying
    {
        get { return m_GameState == GameState.gamePlay; }
    }

    private GameState previousState;

    public MusicManager musicManager;

    private MenuManager menuM;
    public LevelManager levelM;

    private VideoPlayer vp;
    private Dictionary<KeyCode, bool> keys = new Dictionary<KeyCode, bool>();


    public bool pause;

    public Camera mainCamera;
    public CanvasGroup menuUi;
    public Text highScoreText;
    public int totalScore;
    public int highScore;

    public Champion championPrefab;
    public int currentLevelIndex;

    private bool insideTipsScreen;

    public int[] nEnemyForLevelIndex = new int[] { 10, 15, 20, 25, 30 };
    

    private IEnumerator PlayTipsRandomly()
    {
        while (insideTipsScreen)
        {
            yield return new WaitForSeconds(5);
        }
    }

    public void MenuCallBack(int index, int menuIndex)
    {
        if (menuIndex == 0)
        {
            if (index == 1)
            {
                menuM.SwitchCanvas(5);
                insideTipsScreen = true;
            }
            else if (index == 2)
            {
                musicManager.StopMusic();
                SetState(GameState.gamePlay);
                HideUI();
                SwitchToGameCamera();

                Champion champion = Instantiate(championPrefab);

                Player.Instance.SetChampion(champion);
                currentLevelIndex = 0;
                totalScore = 0;

                EventManager.Instance.Raise(new LevelChangedEvent()
                {
                    level = currentLevelIndex + 1
                });

                levelM.InstantiateLevel(nEnemyForLevelIndex[currentLevelIndex], totalScore);
            }
            else if (index != 0)
            {
                Application.Quit();
            }
        }
        else if (menuIndex == 1) // level selection
        {
            int levelIndex = 0;

            if (index == 4) //level 1
            {
                levelIndex = 0;
            }
            else if (index == 5) //level 2
            {
                levelIndex = 1;
            }
            else if (index == 6) //level 3
            {
                levelIndex = 2;
            }
            else if (index == 7) //level 4
            {
                levelIndex = 3;
            }
            else if (index == 8)
            {
                menuM.SwitchCanvas(0);
                return;
            }

            musicManager.StopMusic();
            SetState(GameState.gamePlay);
            HideUI();
            SwitchToGameCamera();
            levelM.InstantiateLevel(nEnemyForLevelIndex[levelIndex], 0);


        }
        else if (menuIndex == 2) // pause
        {
            if (index == 9)
            {
                Unpause();
            }
            else if (index == 10)
            {
                SwitchToMenuCamera(5);
            }
            else
            {
                Debug.Log("Destroying level");
                levelM.DestroyLevel();
                Destroy(Player.Instance.champion.gameObject);
                Unpause();
                ShowUI();
                SetState(GameState.gameMenu);
                SwitchToMenuCamera(0);
            }


        }
        else if (menuIndex == 3) // gameover
        {
            if (index == 12)
            {
                //back to menu
                levelM.DestroyLevel();
                SetState(GameState.gameMenu);
                ShowUI();
                totalScore = 0;

                SwitchToMenuCamera(0);
            }
            else
            {
                Application.Quit();
            }
        }
        else if (menuIndex == 4) //gameend
        {
            if (index == 14)
            {
                SetState(GameState.gameMenu);
                ShowUI();

                //nextpage main menu
                SwitchToMenuCamera(0);
            }
            else
            {
                Application.Quit();
            }
        }
        else if (menuIndex == 5) // tips screen
        {
            insideTipsScreen = false;

            if (m_GameState == GameState.gamePause)
            {
                menuM.SwitchCanvas(2);
            }
            else
            {
                menuM.SwitchCanvas(0);
            }
        }

    }

    public void LevelCallBack(int score, bool won = true)
    {
        Debug.Log("QUIT IMPOSSIBLE");
        // The level's score already carries the total of the levels before it.
        totalScore = score;
        if (won)
        {
            Debug.Log("Level ended");
            levelM.DestroyLevel();
            musicManager.StopMusic();

            currentLevelIndex++;
            
            EventManager.Instance.Raise(new LevelChangedEvent() { level = currentLevelIndex + 1 });
            
            if(currentLevelIndex >= 4){
                Debug.Log("End Of Game");
                SetState(GameState.gameMenu);

                if(totalScore > highScore){
                    highScore = totalScore;
                    PlayerPrefs.SetInt("HIGHSCORE", highScore);
                    highScoreText.text = "Top Score : " + highScore.ToString();

                }

                ShowUI();
                
                SwitchToMenuCamera(4);
            }
            else{
                SetState(GameState.gamePlay);
                HideUI();
                SwitchToGameCamera();
                levelM.InstantiateLevel(nEnemyForLevelIndex[currentLevelIndex], totalScore);
            }

        }
        else
        {
            Debug.Log("Game Over");

            levelM.DestroyLevel();
            SetState(GameState.gameOver);

            ShowUI();

            SwitchToMenuCamera(3);

            if(totalScore > highScore){
                    highScore = totalScore;
                    PlayerPrefs.SetInt("HIGHSCORE", highScore);
                    highScoreText.text = "Top Score : " + highScore.ToString();

                }
        }
       
    }

    private void Start()
    {
        if(PlayerPrefs.HasKey("HIGHSCORE")){
            highScore = PlayerPrefs.GetInt("HIGHSCORE");
        }
        else{

            highScore = 0;
            
        }

        highScoreText.text = "Top Score : " + highScore.ToString();
        
        SetState(GameState.gameMenu);
        InitMenu();

        pause = false;
        totalScore = 0;
    }

    public void AddKey(KeyCode k) {
        if(!keys.ContainsKey(k)) {
            keys.Add(k,false);
        }
    }

    public void RemoveKey(KeyCode k) {
        keys.Remove(k);
    }

    private void Update()
    {

        if (m_GameState == GameState.gamePlay)
        {
            if (Input.GetButtonDown("Cancel"))
            {
                Pause();
            }
        }
        else if (m_GameState == GameState.gamePause)
        {
            if (Input.GetButtonDown("Cancel"))
            {
                Unpause();
            }
        }

        foreach(KeyCode k in keys.Keys.ToList()) {
            if(Input.GetKey(k)) {
                if(!keys[k]) // Only triggers state change
                    EventManager.Instance.Raise(new ButtonPressedEvent { key = k });

                keys[k] = true;
            }
            else {
                keys[k] = false;
            }
        }
        

    }

    /// <summary> Set the state depending on the current one. </summary>
    private void SetState(GameState state)
    {
        previousState = GameState;
        m_GameState = state;
        EventManager.Instance.Raise(new GameStateChangedEvent { state = state });
    }

    private void InitMenu()
    {
        // Start of the game
        menuM = transform.Find("MenuManager").GetComponent<MenuManager>();
                
        menuM.InitGMInCanvas(this);

        //Only music for the main menu
        musicManager.playIntroduction();
    }

    private void SwitchToGameCamera()
    {
        menuM.Disable();

        mainCamera.GetComponent<Camera>().enabled = true;

        musicManager.StopMusic();
        musicManager.playLevel();
    }

    private void SwitchToMenuCamera(int index)
    {
        menuM.Enable(index);

        musicManager.StopMusic();
        musicManager.playIntroduction();
    }

    public void ShowUI()
    {
        menuUi.alpha = 1;
        menuUi.blocksRaycasts = true;
    }

    public void HideUI()
    {
        menuUi.alpha = 0;
        menuUi.blocksRaycasts = false;
    }

    public void Pause()
    {
        Debug.Log("PAUSE");

        pause = true;
        GameState = GameState.gamePause;
        Time.timeScale = 0;

        ShowUI();

        SwitchToMenuCamera(2);
    }

    /// <summary> Only called from the Pause menu. </summary>
    public void Unpause()
    {
        pause = false;
        Time.timeScale = 1;
        HideUI();

        SwitchToGameCamera();

        GameState = GameState.gamePlay;
    }

    public void LaunchVideo()
    {

        HideUI();

        vp = GameObject.Find("Main Menu Camera").GetComponent<VideoPlayer>();
        vp.renderMode = VideoRenderMode.CameraNearPlane;
        vp.Play();
    }

    public void StopVideo()
    {
        ShowUI();
        vp.Stop();
        SetState(previousState);
    }
}
