/*
 * Calls SceneManagerScript.onWin once this UI element has been held past 8 seconds, but only while
 * the game has started. The timer resets on release and after each call, so holding on fires again
 * every 8 seconds. Time held before the start still counts, so onWin can fire on the first frame
 * after the start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class btnch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private SceneManagerScript sc;
    private float _timetotal;
    private bool ispressed;    
	// Use this for initialization
	void Start () {
        sc = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
    }
	
	// Update is called once per frame
	void Update () {
        _timetotal += Time.deltaTime;
        if (ispressed)
        {            
            if (_timetotal > 8.0f)
            {
                if (sc.GameStarted)
                {
                    sc.onWin();
                    _timetotal = 0;
                }
            }
        }
        else {
            _timetotal = 0;
        }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        ispressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {                
        ispressed = false;
    }

}
