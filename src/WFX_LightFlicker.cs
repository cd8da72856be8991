using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{

    // Set the values for the light flicker - you might need to fiddle around with these to get the effect that you like
    private float timer;
    public float time = 0.05f;
        
    void Start()
    {
        // Set the initial timer
        this.timer = this.time;

        StartCoroutine("Flicker");
    }

    IEnumerator Flicker()
    {
        while (true)
        {
            // Toggles once per period, so a full on-off cycle takes two periods: 0.1 s with time =
            // 0.05.
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;

            // Waits at least one frame, even when time is zero or negative.
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            }
            while (timer > 0);

            timer = time;
        }
    }

}
