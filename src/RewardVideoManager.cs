/*
 * Offers gadgets for watching reward videos. Every five seconds while the game runs, Update
 * requests a video if no gadget icon is showing, some of the RewardVideoCount budget is left and
 * no request is in flight. A loaded video draws a weighted random gadget and shows its icon;
 * clicking it hides the icon and plays the video, and a completed view adds that gadget to the
 * player a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class RewardVideoManager : MonoBehaviour
{

    [Header("Settings")]
    public int RewardVideoCount = 1;

    public int GetMine, GetGhost, GetFreezeGas;

    [Header("UI")]
	public Image imgGetMine , imgGetGhost , imgGetFreezeGas;
	public Text test;

	private AudioSource _gadgetSound;
    private SceneManagerScript sc;
    private adsdemo ads;
    private EventsRegistry eventsRegistry;
	private PlayerRelated pr;

    /// <summary>
    /// Videos still allowed; lowered only when a request succeeds, so failed requests do not use up
    /// the budget.
    /// </summary>
    private int left;
	/// <summary>
	/// Set while a request is outstanding so the five-second check cannot start a second one; both
	/// callbacks clear it.
	/// </summary>
	private bool pendingRequest;
    private float testInterval;
	// Use this for initialization
	void Start()
	{
		sc = GetComponent<SceneManagerScript> ();
		ads = GetComponent<adsdemo> ();
		imgGetMine.gameObject.SetActive (false);
		imgGetGhost.gameObject.SetActive (false);
		imgGetFreezeGas.gameObject.SetActive (false);
		eventsRegistry = GetComponent<EventsRegistry> ();
        left = RewardVideoCount;
		pr = GameObject.Find ("player").GetComponent<PlayerRelated> ();
		_gadgetSound = GameObject.Find ("UI").GetComponent<AudioSource> ();
        testInterval = 0;
	}

    IEnumerator RewardVideoManagerRoutine()
    {
        int rewardVideosLeft = RewardVideoCount;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (sc.GameStarted && rewardVideosLeft > 0)
            {
                bool successRequest = false;
                bool request_pending = true;
                ads.RequestRewardBasedVideo
                    (
                        m => {
                            successRequest = true;
                            request_pending = false;
                        },
                        m => {
                            successRequest = true;
                            request_pending = false;
                        }
                    );
                while (request_pending)
                    yield return null;
                
                if(successRequest)
                {
                    rewardVideosLeft--;
                    yield return OnRewardVideoLoaded();
                }
                else
                    continue;
            }
            yield return null;
        }
    }

    void TestIfTimeToRewardVideo()
    {
        if (sc.GameStarted && !hasPendingRewardVideos() && left > 0 && !pendingRequest)
        {
            pendingRequest = true;
            ads.RequestRewardBasedVideo
                (
                    m => {
                        pendingRequest = false;
                        left--;
                        StartCoroutine(OnRewardVideoLoaded());
                    },
                    m => {
                        GameObject ui = GameObject.Find("UI");
                        if (ui != null)
                            ui.GetComponent<UI>().setError("masarich" + m);
                        test.text += m;
                        pendingRequest = false;
                    }
                );

        }
    }

	/// <summary>
	/// While any icon is still waiting for a click, no new request starts, so a new offer waits
	/// until the shown one is used.
	/// </summary>
	bool hasPendingRewardVideos()
	{
		return imgGetMine.gameObject.activeSelf || imgGetGhost.gameObject.activeSelf || imgGetFreezeGas.gameObject.activeSelf;
	}

	// 0 - no gadget
	// 1 - mine
	// 2 - ghost
	// 3 - freeze gas
	int getGadget()
	{
		// Each gadget owns a band of width weight times 100. With all weights 1, rnd runs 0 to
		// 299: 1 to 99 gives mine, 101 to 199 ghost, 201 to 299 freeze gas, while 0, 100 and 200
		// fall in no band and return 0. With all weights 0, Range(0, 0) yields 0 and the result is
		// 0.
		int totalGadgets = GetMine + GetGhost + GetFreezeGas;
		int rnd = UnityEngine.Random.Range(0, totalGadgets * 100);
		int s = 0;
		int e = GetMine * 100;
		if (rnd > s && rnd < e)
			return 1;
		s = e;
		e = s + GetGhost * 100;
		if (rnd > s && rnd < e)
			return 2;
		s = e;
		e = s + GetFreezeGas * 100;
		if (rnd > s && rnd < e)
			return 3;
		return 0;
		
	}

  	/// <summary>
  	/// Draws again each frame until it gets a gadget whose icon is hidden while the game is
  	/// started, then shows that icon; with all weights 0 it keeps waiting.
  	/// </summary>
  	IEnumerator OnRewardVideoLoaded()
	{
		while (true) 
		{
			int gadget = getGadget ();
			if (gadget == 1 && !imgGetMine.gameObject.activeSelf && sc.GameStarted) {
				imgGetMine.gameObject.SetActive (true);
				yield return null;
				break;
			} else if (gadget == 2 && !imgGetGhost.gameObject.activeSelf && sc.GameStarted) {
				imgGetGhost.gameObject.SetActive (true);
				yield return null;
				break;
			} else if (gadget == 3 && !imgGetFreezeGas.gameObject.activeSelf && sc.GameStarted) {
				imgGetFreezeGas.gameObject.SetActive (true);
				yield return null;
				break;
			} else {
				yield return null;
			}
		}
    }

	IEnumerator AnimateMine()
	{
		yield return new WaitForSeconds(1);
		pr.MineCount++;
		if (_gadgetSound != null)
			_gadgetSound.Play ();
	}
	IEnumerator AnimateGhost()
	{
		yield return new WaitForSeconds (1);
		pr.GhostCount++;
		if (_gadgetSound != null)
			_gadgetSound.Play ();
	}
	IEnumerator AnimateFreezeGas()
	{
		yield return new WaitForSeconds (1);
		pr.FreezeGasCount++;
		if (_gadgetSound != null)
			_gadgetSound.Play ();
	}
    //1 mine
    //2 ghost
    //3 freeze gas
	public void ButtonClickToSeeRewardVideo(int index)
	{
		// Acts only if the chosen icon is showing and the game has started; hiding it first keeps
		// a second click from playing another video, and the gadget is granted only when the
		// callback reports success.
		switch (index) {
		case 1:
			{
				if (imgGetMine.gameObject.activeSelf && sc.GameStarted) {
					imgGetMine.gameObject.SetActive (false);
					ads.ShowRewardBasedVideo (
						ok => {
							if (ok)
								StartCoroutine (AnimateMine());
						}
					);
				}
				break;
			}
		case 2:
			{
				if (imgGetGhost.gameObject.activeSelf && sc.GameStarted) {
					imgGetGhost.gameObject.SetActive (false);
					ads.ShowRewardBasedVideo (
						ok => {
							if (ok)
								StartCoroutine (AnimateGhost());
						}
					);
				}
				break;
			}
		case 3:
			{
				if (imgGetFreezeGas.gameObject.activeSelf && sc.GameStarted) {
					imgGetFreezeGas.gameObject.SetActive (false);
					ads.ShowRewardBasedVideo (
						ok => {
							if (ok)
								StartCoroutine (AnimateFreezeGas());
						}
					);
				}
				break;
			}
		}
	}

	// Update is called once per frame
	void Update()
    {
        // testInterval stops growing at 5 and is reset after each check, even when the game has
        // not started.
        if (testInterval < 5)
            testInterval += Time.deltaTime;
        if (testInterval >= 5)
        {
            if (sc.GameStarted)
                TestIfTimeToRewardVideo();
            testInterval = 0; 
        }
    }

    void OnDisable()
    {
    }
}
