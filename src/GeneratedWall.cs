using UnityEngine;
[RequireComponent (typeof(MeshFilter))]
[ExecuteInEditMode]
public class GeneratedWall : MonoBehaviour {
	Mesh _mesh;
	public GameObject _BrickPrefab;
	public GameObject _BrickHalfPrefab;

	Vector3[] _vertices;
	int[] _triangles;

	public float Length = 30;
	public float Thickness  = .5f;
	public float Height = 5;

	void Awake() {
		// sharedMesh is the mesh asset itself, so edits reach every filter that uses it, also in
		// edit mode.
		_mesh = GetComponent<MeshFilter>().sharedMesh;
		// A filter with no mesh yet, as one added by RequireComponent, gets a new one to build on.
		if (_mesh == null) GetComponent<MeshFilter>().sharedMesh = _mesh = new Mesh();
	}

	// Use this for initialization
	void Start () {
		MakeMeshData ();
		CreateMesh ();
		print("fgf");
	}
	
	private void CreateMesh() {
		// Clearing first keeps old triangles from indexing past a new, shorter vertex array.
		_mesh.Clear ();
		_mesh.vertices = _vertices;
		_mesh.triangles = _triangles;
	}
	private void MakeMeshData() {
		
		_vertices = new Vector3[]{new Vector3(0, 0, 0), new Vector3(0, 100, 0), new Vector3(100, 100, 0)};
		_triangles = new int[]{ 0, 1, 2};
	}

	// Update is called once per frame
	void Update () {
		
	}
}
