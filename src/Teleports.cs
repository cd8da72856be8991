/*
 * Gives a placed teleport pair a limited life and drives a fill image for it. Once the counter
 * passes TeleportTime with both points present, both are destroyed. The image shows 0.5 with one
 * point placed and falls from 1 toward 0 as a pair ages.
 */
using UnityEngine;
using UnityEngine.UI;

public class Teleports : MonoBehaviour {

    public Image TeleportTimerImage;

    public float TeleportTime = 20;
    private float TeleportTimeVar = 20;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        TeleportTimeVar += Time.deltaTime;

        if(TeleportTimeVar > TeleportTime && transform.childCount == 2)
        {
            Destroy(transform.GetChild(0).gameObject);
            Destroy(transform.GetChild(1).gameObject);
            if (TeleportTimerImage != null)
                TeleportTimerImage.fillAmount = 0;
        }

        if (TeleportTimerImage != null && transform.childCount == 1)
        {
            TeleportTimerImage.fillAmount = 0.5f;
        }

        if (TeleportTimerImage != null && TeleportTimeVar < TeleportTime && transform.childCount == 2)
        {
            TeleportTimerImage.fillAmount = 1 - (TeleportTimeVar/ TeleportTime);
        }
    }

	

    /// <summary>
    /// With default values the counter already sits at TeleportTime, so a new pair is removed
    /// almost at once unless this resets it.
    /// </summary>
    public void startTimer()
    {
        if (transform.childCount == 2)
        {
            TeleportTimeVar = 0;
        }

    }
}
