/*
 * Passes UI button presses to SceneManagerScript, and the reward button to RewardVideoManager;
 * both are found in Start on the object named SceneManager. HideControls and ShowControls switch
 * the camera, walk and gadget panels, skipping any left unassigned. While the game runs and is not
 * paused, Update moves the camera each frame from the joystick direction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
//https://forum.unity3d.com/threads/c-event-system-touch-support.373530/

public class UI : MonoBehaviour {

    public UIBehaviour panel_cam;
    public UIBehaviour panel_wlk;
    public UIBehaviour panel_gad;
    public Text errorText;
    public joystickScript joy;

    private SceneManagerScript scenemanager;
    private RewardVideoManager rewardManager;
    private CameraScript CameraScript;

    // Use this for initialization
    void Start () {
        // The scene needs an object named SceneManager with both components, since every button
        // handler uses these references.
        scenemanager = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
        rewardManager = scenemanager.gameObject.GetComponent<RewardVideoManager>();
        CameraScript = Camera.main.GetComponent<CameraScript>();
	}
	
    public void setError(string error)
    {
        if (errorText != null)
        {
            errorText.text = error;
        }
    }
	public void HideControls()
    {
        if(panel_gad!=null)
            panel_gad.gameObject.SetActive(false);
        if(panel_cam!=null)
            panel_cam.gameObject.SetActive(false);
        if(panel_wlk!=null)
            panel_wlk.gameObject.SetActive(false);
    }

    public void ShowControls()
    {
        if (panel_gad != null)
            panel_gad.gameObject.SetActive(true);
        if (panel_cam != null)
            panel_cam.gameObject.SetActive(true);
        if (panel_wlk != null)
            panel_wlk.gameObject.SetActive(true);
    }

    public void ButtonWalk()
    {
        scenemanager.MovePlayerToMarker();
    }

    public void ButtonStop()
    {
        scenemanager.StopPlayer();
    }

    public void ButtonFocus()
    {
        scenemanager.FocusOnPlayer();
    }

    public void ButtonRestart()
    {
        scenemanager.Restart();
    }

    public void ButtonMine()
    {
        scenemanager.PlaceMine();
    }

    public void ButtonNoiseMaker()
    {
        scenemanager.ThrowNoiseMaker();
    }

    public void ButtonGhost()
    {
        scenemanager.Ghost();
    }

    public void ButtonFreezeGas()
    {
        scenemanager.ThrowCrazyGas();
    }

    public void ButtonTeleporter()
    {
        scenemanager.PlaceTeleporter();
    }
    
    public void ButtonNextLevel()
    {
        scenemanager.NextLevel();
    }

    public void ButtonKeys()
    {
        scenemanager.RaiseEvent_KeyPressEvent();
    }

    public void ButtonMenu()
    {
        scenemanager.Menu();
    }

    public void ButtonRestartWhenDied()
    {
        scenemanager.RestartWhenDied();
    }

    /// <summary>
    /// index is passed on unchanged to choose the reward.
    /// </summary>
    public void ButtonRewardVideoClick(int index)
    {
        rewardManager.ButtonClickToSeeRewardVideo(index);
    }

    public void ButtonPause()
    {
        scenemanager.Pause();
    }

    /// <summary>
    /// Ends the level as a win at once, without collecting the diamonds.
    /// </summary>
    public void Win()
    {
        scenemanager.onWin();
    }

    // Update is called once per frame
    void Update () {
        // Skipped during the intro, while paused and after a win or death, so the joystick can't
        // move the camera then.
        if (scenemanager.GameStarted && !scenemanager.paused)
        {
            if (joy != null && CameraScript != null)
            {
                CameraScript.MoveCamera(joy.InputDirection.x, joy.InputDirection.y,60);
            }
        }
    }
}
