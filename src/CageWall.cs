/*
 * Builds a procedural mesh in both play and edit mode. Start creates an empty mesh and assigns it
 * to the MeshFilter, then GenerateMesh fills it with eight box corners and the triangles for the
 * floor and the +X side.
 */
using UnityEngine;
using System.Collections.Generic;



[ExecuteInEditMode]
public class CageWall : MonoBehaviour {

    public float WallWidth =0.2f;
    public float WallHeight = 6;
    public float Xsize= 50;
    public float Zsize= 50;

    private List<Vector3> viewPoints = new List<Vector3>();
    private List<int> triangles = new List<int>();
    private Mesh mesh;
    // Use this for initialization
    void Start () {
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        GetComponent<MeshFilter>().sharedMesh = mesh;
        GenerateMesh();
    }

    /// <summary>
    /// Rebuilds from scratch on each call, so both lists are cleared first; it relies on the mesh
    /// created in Start.
    /// </summary>
    public void GenerateMesh() {
        viewPoints.Clear();
        triangles.Clear();
        // Corners 0 to 3 lie at height 0, centred on the origin; with Xsize 50 they sit at x =
        // ±25.
        viewPoints.Add(new Vector3(Xsize /2.0f, 0, Zsize /2.0f));
        viewPoints.Add(new Vector3(Xsize /2.0f, 0,-Zsize /2.0f));
        viewPoints.Add(new Vector3(-Xsize /2.0f, 0, -Zsize /2.0f));
        viewPoints.Add(new Vector3(-Xsize /2.0f, 0, Zsize /2.0f));

        // Corners 4 to 7 repeat corners 0 to 3 at WallHeight.
        viewPoints.Add(new Vector3(Xsize /2.0f, WallHeight, Zsize /2.0f));
        viewPoints.Add(new Vector3(Xsize /2.0f, WallHeight, -Zsize /2.0f));
        viewPoints.Add(new Vector3(-Xsize /2.0f, WallHeight, -Zsize /2.0f));
        viewPoints.Add(new Vector3(-Xsize /2.0f, WallHeight, Zsize /2.0f));
        
        // Floor quad, drawn as two triangles over corners 0 to 3.
        triangles.AddRange(new int[] { 0, 1, 2});
        triangles.AddRange(new int[] { 3, 0, 2});
        // Side quad at +X, spanning floor edge 0-1 and top edge 4-5.
        triangles.AddRange(new int[] { 5, 1, 0});
        triangles.AddRange(new int[] { 5, 0, 4});
        mesh.SetVertices(viewPoints);

        mesh.SetTriangles(triangles, 0);
        mesh.RecalculateNormals();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
