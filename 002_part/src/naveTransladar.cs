using UnityEngine;

/// <summary>
/// Moves toward posicion2 after an esperarStart delay, and is destroyed destruirTime seconds after
/// it spawns.
/// </summary>
public class naveTransladar : MonoBehaviour {
	public float esperarStart;
	public float velocidad;
	public int destruirTime = 5;
	public Transform posicion2;
	
	// Use this for initialization
	void Start () {
		// Converted to an absolute time once, so Update compares it against Time.time.
		esperarStart = esperarStart + Time.time;
		Destroy(this.gameObject,destruirTime);	
	}
	
	// Update is called once per frame
	void Update () {
		if(!(esperarStart >= Time.time))
		this.transform.position = Vector3.MoveTowards (this.transform.position,posicion2.position,velocidad * Time.deltaTime);
	}
}
