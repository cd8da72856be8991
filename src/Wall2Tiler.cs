/*
 * Sets the normal-map tiling of the renderer's four shared materials from scale_x and scale_y
 * every frame, in edit mode too. Slots 0 and 2 tile by both values, slot 1 only along x and slot 3
 * only along y. The renderer needs at least four slots.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Wall2Tiler : MonoBehaviour {

    private MeshRenderer rend;

    [Range(1,10)]
    public int scale_x = 5;
    [Range(1, 6)]
    public int scale_y = 1;

	// Use this for initialization
	void Start () {
        rend = GetComponent<MeshRenderer>();
        UpdateScale();
	}
	
	// Update is called once per frame
	void Update () {

        UpdateScale();
	}

    private void UpdateScale()
    {

        //side mat
        rend.sharedMaterials[0].SetTextureScale("_BumpMap", new Vector2(this.scale_x, this.scale_y));
        //top
        rend.sharedMaterials[2].SetTextureScale("_BumpMap", new Vector2(this.scale_x, this.scale_y));

        //inner
        rend.sharedMaterials[1].SetTextureScale("_BumpMap", new Vector2(this.scale_x, 1));
        
        //outer
        rend.sharedMaterials[3].SetTextureScale("_BumpMap", new Vector2(1, this.scale_y));

    }


    
}
