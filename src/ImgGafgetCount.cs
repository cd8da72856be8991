using UnityEngine;

/// <summary>
/// Sits on the HUD image that holds a gadget or key count; Play plays that image's count animation.
/// </summary>
public class ImgGafgetCount : MonoBehaviour
{
    public void Play()
    {
        GetComponent<Animator>().Play("count");
    }
}
