/*
 * Plays the zombie group's audio from Start, then about once a second stops it if no child zombie
 * is alive.
 */
using UnityEngine;

public class ZombiesParent : MonoBehaviour {
    AudioSource _audio;
    EventsRegistry eventsRegistry;
    float timevar = 0;

	void Start () {
        _audio = GetComponent<AudioSource>();
        _audio.Play();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();

    }

    protected void OnDisable()
    {
    }

    void Update () {
        timevar += Time.deltaTime;
        // The counter resets after passing one second, so the check runs roughly once a second.
        if(timevar > 1)
        {
            timevar = 0;
            testLiveZombies();
        }
	
	}

    void testLiveZombies()
    {
        for(int i = 0; i < transform.childCount; i++)
        {

            // Any living child ends the check early and leaves the audio playing.
            if (transform.GetChild(i).gameObject.GetComponent<ZombieScript>().isAlive)
            {
                return;
            }
        }
        
        _audio.Stop();
    }
}
