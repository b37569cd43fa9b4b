using UnityEngine;

/// This class destroys a GameObject after a given timeOut.

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	/// This is the amount of time in seconds the object should exist.
	/// It automatically destroys it after this amount of time.
	public float timeOut = 1.0f;
	
	/// Detaches all children before destroying the game object.
	public bool detachChildren = false;
	
	public void Awake(){
        // The timer starts in Awake, so timeOut must be set before the object wakes.
        Invoke("DestroyNow", timeOut);
    }
	
	public void DestroyNow () {
		if(detachChildren) {
			// Detached children survive the destruction.
			this.transform.DetachChildren ();
		}
		DestroyObject (gameObject);
	}
}
