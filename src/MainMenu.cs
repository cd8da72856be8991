/*
 * Runs the main menu: Start initializes the ad mediation plugin, reads the highest level reached
 * from PlayerPrefs and shows the main canvas. UI buttons switch between the main and level-select
 * canvases and open the store page. They can also capture the screen to a PNG and hand it to an
 * Android share intent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Canvas mainMenuCanvas;
    public Canvas levelsCanvas;
    public Button btnReview;
    public MonoBehaviour panel_share_rate;
    public Dropdown dropDown;

    private int toplevel;

    private List<string> levels = new List<string>();
    
    int selectedIndex = -1;

    private void Start()
    {
        AppLovin.Initialize();

        // -1 when no level has been recorded yet.
        toplevel = PlayerPrefs.GetInt("TopLevelPlayed", -1);

        mainMenuCanvas.gameObject.SetActive(true);
        levelsCanvas.gameObject.SetActive(false);
        SetReviewButton();
    }

    private void ResetAll()
    {
        // Wipes every PlayerPrefs key, including TopLevelPlayed.
        PlayerPrefs.DeleteAll();
    }


    private void SetReviewButton()
    {
        // The share/rate panel appears only when toplevel is 6 or more: toplevel 6 gives x = 3 and
        // shows it, 5 gives 2 and hides it, and the default -1 hides it.
        int x = toplevel - 3;
        if (x > 2)
        {
            if (panel_share_rate != null)
                panel_share_rate.gameObject.SetActive(true);
        }
        else
        {
            if (panel_share_rate != null)
                panel_share_rate.gameObject.SetActive(false);
        }
    }

    public void OnDropDown(int x)
    {
        // Stores the dropdown index; it stays -1 until the dropdown first reports a change.
        selectedIndex = x;
    }

    public void OnPlayButton()
    {
        mainMenuCanvas.gameObject.SetActive(false);
        levelsCanvas.gameObject.SetActive(true);
    }

    public void OnBackButton()
    {
        mainMenuCanvas.gameObject.SetActive(true);
        levelsCanvas.gameObject.SetActive(false);
        // Uses the toplevel read at Start; it is not reloaded here.
        SetReviewButton();
    }

    public void OnReviewButton()
    {
        Application.OpenURL("market://details?id=com.obrator.zombiediamonds");
    }

    public void OnShareButton()
    {
        StartCoroutine(takeScreenshotAndSave());
    }

    IEnumerator takeScreenshotAndSave()
    {
        string path = string.Empty;

        // ReadPixels must run after rendering finishes, so it waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        //Get Image from screen
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        //Convert to png
        byte[] imageBytes = screenImage.EncodeToPNG();
        // The texture is only needed for encoding and is destroyed at once.
        Destroy(screenImage);

        //Save image to file
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/GameOverScreenShot");
        // Fixed file name, so each share overwrites the previous screenshot.
        path = Application.persistentDataPath + "/GameOverScreenShot/DiedScreenShot.png";
        System.IO.File.WriteAllBytes(path, imageBytes);

        StartCoroutine(shareScreenshot(path));
    }

    IEnumerator shareScreenshot(string destination)
    {
        string ShareSubject = "Zombie Diamonds";
        string shareLink = "\n https://play.google.com/store/apps/details?id=com.obrator.zombiediamonds";
        string textToShare = "\n Discover Zombie Diamonds,new android challenging game 2018";

        // The intent is built from Android Java classes, so it is created only outside the editor;
        // in the editor nothing is shared.
        if (!Application.isEditor)
        {
            //Create intent for action send
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //Create file object of the screenshot captured
            AndroidJavaClass fileClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject fileObject = fileClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            //put image and string extras
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textToShare + shareLink);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), ShareSubject);

            //set the type
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The intent is started from the activity hosting the Unity player.
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        yield return null;
    }

    private void Update()
    {
    }
}
