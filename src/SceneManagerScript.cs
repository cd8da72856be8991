/*
 * Runs one level. An intro coroutine shows the level name and an optional typed-out tip, then sets
 * GameStarted and shows the controls. From then on, the public action methods pass player input to
 * the Player, but only while the game has started and, for most of them, is not paused. Diamond
 * pickups are counted up to a fixed total, and reaching it starts the win coroutine; the death
 * sequence starts through PlayCenematic_PlayerDead. Restart, next-level and menu requests reset
 * the time scale and may show an interstitial ad before loading a scene through
 * LoadingScreenManager.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour {
    /// <summary>
    /// Chance out of 100 that Restart or RestartWhenDied shows a loaded interstitial.
    /// Random.Range(0, 100) yields 0 to 99, so 50 gives an even split.
    /// </summary>
    private int InterstitialPerc = 50;

    /// <summary>
    /// Number of diamonds that ends the level. CollectDiamond stops counting at this value and
    /// calls onWin when it is reached.
    /// </summary>
    private int TotalDiamonds = 10;
    public Player player;
    public GameObject Marker;
    public GameObject TipObject;

    [HideInInspector]
    public CameraScript CameraScript;
    /// <summary>
    /// Seconds gathered since the last step of the timer cycle. Update resets it to 0 once it
    /// passes 2.
    /// </summary>
    private float timervar;
    /// <summary>
    /// Steps 0, 1, 2, 3, then back to 0, one step each time timervar passes 2 seconds, so a full
    /// cycle takes a little over 8 seconds.
    /// </summary>
    [HideInInspector]
    public int timer = 0;

    public GameObject FireWorkPrefab;

    
    [Header("UI")]
    public Text txtDiamonds;

    public Text txtLevel;
    public Text txtLose;
    public Text txtWin;
    public Button btnRestart;
    public Button btnNextLevel;
    public Button btnMenu;
    private UI ui;
    public Text TxtTip;

    /// <summary>
    /// Set only at the end of Intro and cleared by the win and death coroutines. While it is false,
    /// the action methods, the MarkerPosition setter, FocusOnPlayer, Restart and Pause do nothing,
    /// and UI stops moving the camera.
    /// </summary>
    [HideInInspector]
    public bool GameStarted = false;

    /// <summary>
    /// Ranges from 0 to TotalDiamonds and is shown in txtDiamonds.
    /// </summary>
    [HideInInspector]
    public int collectedDiamons;

    /// <summary>
    /// Shown as the level name and used as the prefix of the PlayerPrefs key that records whether
    /// this level's tip was seen. Two scenes with the same Level share that record.
    /// </summary>
    public string Level = "Level 00";
    public bool ShowTip = true;

    [TextArea(4, 10)]
    public string TipText = string.Empty;

    public Vector3 TipLocation = Vector3.zero;

    private EventsRegistry eventsRegistry;
    private adsdemo ads;

    /// <summary>
    /// Null hides the marker. A set value is copied to the marker's position by Update every frame.
    /// </summary>
    private Vector3? _markerPosition;

    void UpdatetxtLevel()
    {
        if (txtLevel != null)
        {
            txtLevel.text = Level;
        }
    }

    void UpdatetxtDiamonds()
    {
        if (txtDiamonds != null)
        {
            txtDiamonds.text = collectedDiamons.ToString();
        }
    }

    /// <summary>
    /// Looks up EventsRegistry on this object again instead of using the field that Start fills.
    /// </summary>
    public void RaiseEvent_KeyPressEvent()
    {
        if(GameStarted && !paused)
            GetComponent<EventsRegistry>().RaiseEvent_KeyPressEvent();
    }

    public void CollectDiamond()
    {
        // The guard stops the count from passing TotalDiamonds, so extra collect calls do not
        // raise events, animate or win again.
        if (collectedDiamons < TotalDiamonds)
        {
            collectedDiamons = collectedDiamons + 1;
            // txtDiamonds must be assigned and carry an Animator here, unlike in
            // UpdatetxtDiamonds, which checks for null.
            txtDiamonds.gameObject.GetComponent<Animator>().SetTrigger("anim");

            eventsRegistry.RaiseEvent_DiamondCollectedEvent(this, new CustomEventHandlerParam(collectedDiamons));

            UpdatetxtDiamonds();
            // Checked inside the increment branch, so only the call that reaches the total wins.
            if (collectedDiamons == TotalDiamonds)
            {
                onWin();
            }
        }
    }


    /// <summary>
    /// Public so UI.Win can end the level directly. Each call raises PlayerWonEvent and starts a
    /// new win coroutine.
    /// </summary>
    public void onWin()
    {
        eventsRegistry.RaiseEvent_PlayerWonEvent(this, new CustomEventHandlerParam());
        playCenematic_Win();
    }

    /// <summary>
    /// Time.timeScale carries over between scene loads, and the intro's WaitForSeconds and Invoke
    /// would stall while it is 0. The objects named MainCamera, player and UI must exist in the
    /// scene.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;
        eventsRegistry = GetComponent<EventsRegistry>();
        this.CameraScript = GameObject.Find("MainCamera").GetComponent<CameraScript>();

        player = GameObject.Find("player").GetComponent<Player>();
        Marker.SetActive(false);
        UpdatetxtDiamonds();
        UpdatetxtLevel();
        // Must run before PlayCenematic_Intro, because the coroutine runs up to its first yield at
        // once and calls ui.HideControls there.
        ui = GameObject.Find("UI").GetComponent<UI>();

        PlayCenematic_Intro();
        ads = GetComponent<adsdemo>();
    }

    /// <summary>
    /// Walking also needs the marker to be active, which Update allows only while a marker position
    /// is set.
    /// </summary>
    public void MovePlayerToMarker()
    {
        if (player != null && Marker.activeInHierarchy && GameStarted && !paused)
        {
            player.MovePlayerToMarkerDestination();
        }
    }

    public void StopPlayer()
    {
        if (player != null && GameStarted && !paused)
        {
            player.StopPlayer();
        }
    }

    public void Ghost()
    {
        if (player != null && GameStarted && !paused)
        {
            player.GetComponent<GhostSwitcher>().Ghost();
        }
    }

    /// <summary>
    /// Unlike the other actions, this one is not blocked while paused.
    /// </summary>
    public void PlaceMine()
    {
        if (player != null && GameStarted)
        {
            player.PlaceMine();
        }
    }

    public void ThrowNoiseMaker()
    {
        if (player != null && GameStarted && !paused)
        {
            player.ThrowNoiseMaker();
        }
    }

    public void PlaceTeleporter()
    {
        if (player != null && GameStarted && !paused)
        {
            player.PlaceTeleporter();
        }
    }

    public void ThrowCrazyGas()
    {
        if (player != null && GameStarted && !paused)
        {
            player.ThrowFreezeGas();
        }
    }

    void Update()
    {
        timervar = timervar + Time.deltaTime;
        if (timervar > 2.0f)
        {
            timervar = 0;
            if (timer < 3)
            {
                timer++;
            }
            else
                timer = 0;
        }

        // The player is found again by name whenever the reference becomes null.
        if (player == null)
        {
            player = GameObject.Find("player").GetComponent<Player>();
        }
        
        // The marker follows _markerPosition every frame, so setting the property to null hides it
        // on the next Update.
        if(_markerPosition != null)
        {
            Marker.transform.position = _markerPosition.Value;
            Marker.SetActive(true);
        }
        else
        {
            Marker.SetActive(false);
        }
    }

    /// <summary>
    /// Writes are ignored before the intro ends and after a win or death, so the marker can't be
    /// placed or cleared then. Reads return the stored value at any time.
    /// </summary>
    public Vector3? MarkerPosition
    {
        get
        {
            return _markerPosition;
        }
        set
        {
            if (GameStarted)
            {
                _markerPosition = value;
            }
        }
    }

    /// <summary>
    /// When an interstitial is loaded, about half the time the reload waits for the ad's callback.
    /// In both paths the scene reloads only while GameStarted is true. That holds on the pause
    /// screen but not after a win or death; RestartWhenDied reloads without that check.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;

        if (ads.hasInterstitial() && UnityEngine.Random.Range(0, 100) < InterstitialPerc)
        {
            ads.ShowInterstitial(() =>
            {
                if (GameStarted)
                {
                    LoadingScreenManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }
            });
        }
        else
        {
            if (GameStarted)
            {
                LoadingScreenManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }

    public void RestartWhenDied()
    {
        Time.timeScale = 1;

        if (ads.hasInterstitial() && UnityEngine.Random.Range(0, 100) < InterstitialPerc)
        {
            ads.ShowInterstitial(() =>
            {
                LoadingScreenManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            });
        }
        else
        {
            LoadingScreenManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    /// <summary>
    /// Unlike the restarts, this shows any loaded interstitial without the percentage roll.
    /// </summary>
    public void NextLevel()
    {
        Time.timeScale = 1;

        if (ads.hasInterstitial())
        {
            ads.ShowInterstitial(DoNextLevel);
        }
        else
        {
            DoNextLevel();
        }
    }
    /// <summary>
    /// Loads the next build index, or reloads the current scene if it is the last one. With five
    /// scenes, index 2 goes to 3, and index 4 loads 4 again.
    /// </summary>
    static void DoNextLevel()
    {
        int nextSceneIndex = 0;
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        nextSceneIndex = currentSceneIndex;
        if (currentSceneIndex < SceneManager.sceneCountInBuildSettings - 1)
        {
            nextSceneIndex = currentSceneIndex + 1;
        }
        LoadingScreenManager.LoadScene(nextSceneIndex);
    }

    /// <summary>
    /// Build index 0 is loaded as the menu.
    /// </summary>
    public void Menu()
    {
        Time.timeScale = 1;

        if (ads.hasInterstitial())
        {
            ads.ShowInterstitial(() =>
            {
                LoadingScreenManager.LoadScene(0);
            });
        }
        else
        {
            LoadingScreenManager.LoadScene(0);
        }
    }

    public void PlayCenematic_Intro()
    {
        StartCoroutine(Intro());
    }

    public void playCenematic_Win()
    {
        StartCoroutine(playerWin());
    }

    public void FocusOnPlayer()
    {
        if (GameStarted)
        {
            this.CameraScript.PointCameraToPosition(player.transform.position);
        }
    }

    /// <summary>
    /// Records the level as played, shows the level name for 2 seconds through Invoke, optionally
    /// plays the tip, then brings the camera back to the player and sets GameStarted. The
    /// end-screen texts and buttons are disabled and hidden first; the win, death and pause paths
    /// turn them back on.
    /// </summary>
    IEnumerator Intro()
    {
        ui.HideControls();

        Levels.RegisterCurrentAsPreviouslyPlayed();
        Levels.TryRegisterCurrentAsTopLevelPlayed();

        txtLevel.text = Level;

        txtLose.enabled = false;
        txtWin.enabled = false;
        btnRestart.enabled = false;
        btnNextLevel.enabled = false;
        btnMenu.enabled = false;

        btnRestart.gameObject.SetActive(false);
        btnNextLevel.gameObject.SetActive(false);
        btnMenu.gameObject.SetActive(false);

        yield return null;

        // Reads -1 until this level's tip has been played to the end, and 1 after that. Only when
        // it is 1 can a touch or click skip the typing and the timed rotation.
        int alreadyTipShown = PlayerPrefs.GetInt(Level + "Tip", -1);

        txtWin.enabled = true;
        txtWin.gameObject.SetActive(true);
        txtWin.text = Level;

        // HidetxtWin also sets the text back to You Win!, so txtWin is ready for playerWin.
        Invoke("HidetxtWin", 2.0f);

        if (ShowTip && TxtTip != null)
        {
            this.CameraScript.ZoomToCameraHeight(12);

            if (TipObject == null)
            {
                this.CameraScript.PointCameraToPosition(TipLocation);
            }
            else
            {
                this.CameraScript.PointCameraToPosition(TipObject.transform.position);
            }

            // Types one character every 0.05 seconds, so a 40-character tip takes about 2 seconds
            // unless skipped.
            int indexDescriptionMsg = 0;
            string s = string.Empty;
            while (indexDescriptionMsg < TipText.Length)
            {
                if (alreadyTipShown > 0)
                {
                    if (Input.touchCount > 0 || Input.GetMouseButton(0))
                    {
                        break;
                    }
                }

                s += TipText[indexDescriptionMsg++];
                TxtTip.text = s;

                yield return new WaitForSeconds(0.05f);
            }

            // Rotates the camera for up to 5 seconds, then keeps rotating until the screen is
            // touched or clicked. That last wait can't be skipped, but a touch still held from a
            // skip ends it at once.
            float time = 0;
            while(time<5f)
            {
                if (alreadyTipShown > 0)
                {
                    if (Input.touchCount > 0 || Input.GetMouseButton(0))
                    {
                        break;
                    }
                }
                time += Time.deltaTime;
                this.CameraScript.RotateCamera(1, 100);
                yield return null;
            }
            while (Input.touchCount == 0 && !Input.GetMouseButton(0))
            {
                this.CameraScript.RotateCamera(1, 100);
                yield return null;
            }

            // Marks the tip as seen, so later runs of this level can skip it.
            PlayerPrefs.SetInt(Level + "Tip", 1);
        }

        // The tip text is hidden even when ShowTip is off.
        if (TxtTip != null)
            TxtTip.gameObject.SetActive(false);

        this.CameraScript.ZoomToCameraHeight(40);
        this.CameraScript.PointCameraToPosition(player.transform.position);
        yield return null;

        // Controls and actions open only here, and the interstitial is requested only once play
        // begins.
        GameStarted = true;
        ui.ShowControls();

        ads.RequestInterstitial();
    }

    void HidetxtWin()
    {
        txtWin.enabled = false;

        txtWin.gameObject.SetActive(false);

        txtWin.text = "You Win!";
    }

    public void PlayCenematic_PlayerDead()
    {
        StartCoroutine(PlayerDead());
    }

    /// <summary>
    /// Clears GameStarted first so actions and marker writes stop at once. Then it unlocks the next
    /// level, frames the player at height 20, spawns the firework 3 units above the player if a
    /// prefab is set, and shows the win text with the next-level and menu buttons. The closing loop
    /// rotates the camera every frame and never ends on its own; it stops only when the scene is
    /// replaced or this object is disabled.
    /// </summary>
    IEnumerator playerWin()
    {
        GameStarted = false;
        ui.HideControls();

        Levels.TryRegisterNextAsTopLevelPlayed();

        this.CameraScript.PointCameraToPosition(player.transform.position);

        this.CameraScript.ZoomToCameraHeight(20);

        yield return null;

        if (FireWorkPrefab != null)
        {
            Instantiate(FireWorkPrefab, player.transform.position + new Vector3(0, 3, 0), Quaternion.identity);
        }
        yield return null;
        
        txtWin.gameObject.SetActive(true);
        txtWin.enabled = true;
        txtWin.text = "You Win!";

        btnNextLevel.enabled = true;
        btnNextLevel.gameObject.SetActive(true);

        btnMenu.enabled = true;
        btnMenu.gameObject.SetActive(true);

        while (true)
        {
            this.CameraScript.RotateCamera(1, 90);
            yield return null;
        }
    }
     
    /// <summary>
    /// Works like the win sequence but waits 0.5 seconds of scaled time before framing the player,
    /// then shows the lose text with restart and menu buttons. Pause can't interrupt it, because
    /// GameStarted is already false.
    /// </summary>
    IEnumerator PlayerDead()
    {
        GameStarted = false;
        ui.HideControls();

        yield return new WaitForSeconds(0.5f);

        this.CameraScript.PointCameraToPosition(player.transform.position);

        this.CameraScript.ZoomToCameraHeight(20);

        txtLose.enabled = true;
        txtLose.text = "You Lose!";

        btnRestart.enabled = true;
        btnRestart.gameObject.SetActive(true);

        btnMenu.enabled = true;
        btnMenu.gameObject.SetActive(true);

        while (true)
        {
            this.CameraScript.RotateCamera(1, 90);
            yield return null;
        }
    }
    internal int getTimerValue()
    {
        return timer;
    }

    /// <summary>
    /// Can change only through Pause, and only while the game has started.
    /// </summary>
    [HideInInspector]
    internal bool paused = false;
    /// <summary>
    /// Toggles pause. A timeScale of 0 halts scaled waits and movement while Update keeps running,
    /// and the restart and menu buttons take the place of the controls. Restart from this screen
    /// works because GameStarted stays true.
    /// </summary>
    internal void Pause()
    {
        if (GameStarted)
        {
            if (!paused)
            {
                print("Pause");
                Time.timeScale = 0;
                paused = true;
                btnRestart.enabled = true;
                btnRestart.gameObject.SetActive(true);

                btnMenu.enabled = true;
                btnMenu.gameObject.SetActive(true);
                ui.HideControls();
            }
            else
            {
                print("!Pause");
                Time.timeScale = 1;
                paused = false;
                btnRestart.enabled = false;
                btnRestart.gameObject.SetActive(false);

                btnMenu.enabled = false;
                btnMenu.gameObject.SetActive(false);
                ui.ShowControls();
            }
        }
        
    }
}
