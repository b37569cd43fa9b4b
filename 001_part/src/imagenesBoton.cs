/*
 * Attaches to an object but runs no code of its own.
 */
using UnityEngine;
[System.Serializable]
public class imagenesBoton : MonoBehaviour
{
	public  virtual  void Start ()
	{
		
		
		
		
	}
	
	public  virtual  void Update ()
	{
		
		
	}
}
