/*
 * Swaps every material slot of a skinned mesh for one given material, together with its shadow
 * mode and audio volume, and Reset restores all three. Switch saves the current values before
 * overwriting them, and the Switched flag turns a second Switch into a no-op, so the saved
 * originals are never replaced by switched ones.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SwitchMaterial : MonoBehaviour
{

    private SkinnedMeshRenderer meshRenderer;
    private AudioSource audioSource;

    private Material[] cached_materials;

    private float _audioVolume;
    private ShadowCastingMode _castShadow;

    // Use this for initialization
    void Start()
    {
        meshRenderer = GetComponent<SkinnedMeshRenderer>();
        if (meshRenderer == null)
        {
            // Falls back to a renderer on a child when the object has none of its own.
            meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();

        }
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    //defining the Switched property
    public bool Switched { get; private set; }

    public void Switch(Material newMaterial, ShadowCastingMode castShadow, float audio_volume)
    {
        if (Switched)
        {
            return;
        }

        _castShadow = meshRenderer.shadowCastingMode;
        meshRenderer.shadowCastingMode = castShadow;

        _audioVolume = audioSource.volume;
        audioSource.volume = audio_volume;

        // Follows the slot count, so a mesh with three slots gets three references to newMaterial.
        var amount = meshRenderer.materials.Length;
        var materials = new Material[amount];

        for (int i = 0; i < amount; i++)
        {
            materials[i] = newMaterial;
        }

        cached_materials = meshRenderer.materials;
        meshRenderer.materials = materials;

        Switched = true;
    }

    public void Reset()
    {
        meshRenderer.shadowCastingMode = _castShadow;
        audioSource.volume = _audioVolume;

        meshRenderer.materials = cached_materials;

        Switched = false;
    }
}
