using UnityEngine;

public class DisabeMeshRenderer : MonoBehaviour {

    private MeshRenderer meshRenderer;
	// Use this for initialization
	void Start () {
        meshRenderer = GetComponent<MeshRenderer>();
    }
	
	// Update is called once per frame
	void Update () {

        // Reapplied every frame, so any re-enabling elsewhere is undone next frame.
        meshRenderer.enabled = false;
	}
}
