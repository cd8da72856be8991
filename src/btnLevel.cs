/*
 * A level-select button that shows its level number and, when pressed while enabled, loads that
 * level's scene; SetHighlight and SetEnabled toggle its overlay images.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btnLevel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image imgHighlight;
    public Image imgDisabled;
    public void SetText(string txt)
    {
        GetComponentInChildren<Text>().text = txt;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (enabled)
        {
            int lvl = int.Parse(GetComponentInChildren<Text>().text);

            // The label is parsed back as the level number: level 1 loads build index 3, and level
            // 5 loads index 7.
            LoadingScreenManager.LoadScene(3+lvl-1);
        }
        
    }

    public void SetHighlight(bool b)
    {
        if(imgHighlight != null)
            imgHighlight.gameObject.SetActive(b);
    }

    public void SetEnabled(bool b)
    {
        if (imgDisabled != null)
            imgDisabled.gameObject.SetActive(!b);
    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
