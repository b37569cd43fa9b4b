/*
 * Extends characters with a timer, a model array and a transformation flag.
 */
using UnityEngine;
[System.Serializable]
public class capelord : characters {
	float TimeActuar;
	public GameObject[] modelos;
	public bool transformado;
}
