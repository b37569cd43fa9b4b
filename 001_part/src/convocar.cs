/*
 * Waits one second after starting, then passes this object to the object tagged "control" through
 * pushMonster.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class convocar : MonoBehaviour
{
	public  virtual  IEnumerator Start ()
	{
		yield return new WaitForSeconds(1);
		GameObject control= GameObject.FindWithTag("control");
		control.SendMessage("pushMonster",this.gameObject);
		
	}
	
	public  virtual  void Update ()
	{}
}
