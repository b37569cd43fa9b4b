/*
 * Opens the URL carried in a clicked button's mouse event id.
 */
using UnityEngine;

[System.Serializable]
public class social : MonoBehaviour
{
 
	public virtual void OnButton (OnMouseEvents mouseEvent)
	{
		Application.OpenURL(mouseEvent.id);
	}

}
