/*
 * Fades in the AudioSource on the SceneManager object. Start mutes it, then each frame Update
 * raises its volume in a straight line until ThemeMusicRaise seconds have passed.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

    private AudioSource thememusic;
    private GameObject sceneManager;
    public float ThemeMusicRaise = 10.0f;
    public float ThemeMusicVolume = 0.3f;
    private float MusicIntroTimerRaise_var = 0;

    void Start() {        
        sceneManager = GameObject.Find("SceneManager");
        thememusic = sceneManager.GetComponent<AudioSource>();
        if (thememusic != null)
        {
            thememusic.volume = 0.0f;
        }
        
    }

    

	// Update is called once per frame
	void Update () {
        if (thememusic != null)
        {
            if (MusicIntroTimerRaise_var < ThemeMusicRaise)
            {
                MusicIntroTimerRaise_var += Time.deltaTime;
                // Volume is the elapsed share of the ramp times the target; with 10 s and 0.3,
                // after 5 s it is 0.3 * 5 / 10 = 0.15.
                thememusic.volume = ThemeMusicVolume * MusicIntroTimerRaise_var / ThemeMusicRaise;
            }
        }
    }
}
