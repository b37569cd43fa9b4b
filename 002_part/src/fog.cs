using UnityEngine;
[System.Serializable]
public partial class fog : MonoBehaviour
{
	public Transform[] players;
	private float sizeX = 400;
	private float sizeZ = 400;
	private float origX;
	private float origZ;
	public int fogId;
	private Material mat;
	private Texture2D texture;
	private int[] colores;
	private int count;
	public virtual void Awake ()
	{
		Vector3 size;
		Renderer renderer;
		MeshFilter meshFilter;
		Color[] clear;
		int i;
		
		count = players.Length;
		renderer = (Renderer)gameObject.GetComponent (typeof(Renderer));
		// A copied material keeps this fog's texture from being shared with other objects that use
		// the same material.
		renderer.sharedMaterial = (Material)Object.Instantiate (renderer.sharedMaterial);
		mat = renderer.sharedMaterial;
		texture = new Texture2D (16, 16);
		mat.mainTexture = texture;
		meshFilter = (MeshFilter)gameObject.GetComponent (typeof(MeshFilter));
		size = Vector3.Scale (meshFilter.sharedMesh.bounds.size, transform.lossyScale);
		sizeX = size.x;
		sizeZ = size.z;
		// The grid origin is the mesh's min corner in world X/Z, assuming the mesh is centred on
		// the transform.
		origX = transform.position.x - sizeX * 0.5f;
		origZ = transform.position.z - sizeZ * 0.5f;
		clear = new Color[256];
		cargarColores ();
		i = 0;
		while (i < clear.Length) {
			// A stored 1 means the cell is still fogged and drawn black; any other value is drawn
			// clear.
			if (colores[i] != 1)
				clear[i] = Color.clear;
			else
				clear[i] = Color.black;
			i++;
		}
		texture.SetPixels (clear);
		texture.Apply ();
	}
	/// <summary>
	/// Reads the slot's 256 saved digits; with none saved, or any other value, every cell is fogged.
	/// </summary>
	public virtual void cargarColores ()
	{
		string cadena = areaPropiedades.cargarData ("fg" + fogId, "null");
		colores = new int[256];
		int i = 0;
		while (i < colores.Length) {
			if (cadena.Length == 256 && char.IsDigit (cadena[i]))
				colores[i] = cadena[i] - '0';
			else
				colores[i] = 1;
			i++;
		}
	}
	public virtual void setID (int id)
	{
		fogId = id;
	}
	public virtual void grabarColores ()
	{
		if (colores == null)
			cargarColores ();
		string cadena = string.Empty;
		int i = 0;
		while (i < colores.Length) {
			// The 256 cell values are joined with no separator, so each value must be one digit.
			cadena = cadena + colores[i];
			i++;
		}
		areaPropiedades.guardarData ("fg" + fogId, cadena);
	}
	public virtual void cleanFog (Vector3 pos)
	{
		int x;
		int y;
		
		// World position to cell: for a 400-wide mesh starting at -200, x = 0 gives (200/400)*16 =
		// cell 8. Positions outside the mesh clear nothing.
		x = (int)((pos.x - origX) / sizeX * 16);
		y = (int)((pos.z - origZ) / sizeZ * 16);
		if (x >= 0 && x < 16 && y >= 0 && y < 16 && colores[y * 16 + x] == 1) {
			colores[y * 16 + x] = 0;
			texture.SetPixel (x, y, Color.clear);
			texture.Apply ();
		}
	}

	public virtual void Update ()
	{
		Vector3 pos;
		bool up;
		int x;
		int y;
		int i;
		
		up = false;
		i = 0;
		while (i < count) {
			pos = players[i].position;
			x = (int)((pos.x - origX) / sizeX * 16);
			y = (int)((pos.z - origZ) / sizeZ * 16);
			// Only fogged cells under the mesh are written, and Apply runs at most once per frame
			// for all players together.
			if (x >= 0 && x < 16 && y >= 0 && y < 16 && colores[y * 16 + x] == 1) {
				colores[y * 16 + x] = 0;
				texture.SetPixel (x, y, Color.clear);
				up = true;
			}
			i++;
		}
		if (up)
			texture.Apply ();
	}
}
