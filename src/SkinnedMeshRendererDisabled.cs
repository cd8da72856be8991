using UnityEngine;

/// <summary>
/// Hides the MeshRenderer on this object and on every child at start.
/// </summary>
public class SkinnedMeshRendererDisabled : MonoBehaviour {
	// Use this for initialization
	void Start () {
		MeshRenderer r = this.GetComponent<MeshRenderer> ();
		if (r != null) {
			r.enabled=false;
		}

		// GetComponentsInChildren also returns this object's own renderer, so it is disabled
		// twice.
		MeshRenderer[] rs=this.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer childRenderer in rs) {
			childRenderer.enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
