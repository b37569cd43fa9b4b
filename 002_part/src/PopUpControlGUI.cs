/*
 * Shows a centered YES/NO window while a callback is pending and passes the answer to that
 * callback. The window is drawn by this component's OnGUI. The message and callback are static, so
 * any code can call Show, and Show accepts one question at a time.
 */
using UnityEngine;
using System;
[System.Serializable]
public class PopUpControlGUI : MonoBehaviour
{
	private Rect rect;
	private Texture2D textureWindow;
	private GUIStyle msgStyle;
	[System.NonSerialized]
	static string msg;
	[System.NonSerialized]
	static Action<bool> callback;
	
	public static void Show (string message, Action<bool> success)
	{
		// While a question is open, further Show calls are dropped, not queued.
		if (callback == null) {
			msg = message;
			callback = success;
		}
	}

	public virtual void Awake ()
	{
		msgStyle = new GUIStyle ();
		msgStyle.alignment = TextAnchor.MiddleCenter;
		textureWindow = (Texture2D)Resources.Load ("window", typeof(Texture2D));
		// Screen size is read only once here, so the window keeps this position after a resize.
		rect = new Rect ((Screen.width - 256) / 2, (Screen.height - 128) / 2, 256, 128);
	}

	public virtual void OnGUI ()
	{
		if (callback != null) {
			GUILayout.BeginArea (rect, textureWindow);
			GUILayout.BeginVertical ();
			GUILayout.FlexibleSpace ();
			GUILayout.TextField (msg, msgStyle);
			GUILayout.FlexibleSpace ();
			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();
			if (GUILayout.Button ("NO", GUILayout.Width (64), GUILayout.Height (32))) {
				// Clearing callback before calling it hides the window and lets the next Show
				// through, also one made by the answer itself.
				Action<bool> answer = callback;
				callback = null;
				answer (false);
			}
			GUILayout.FlexibleSpace ();
			if (GUILayout.Button ("YES", GUILayout.Width (64), GUILayout.Height (32))) {
				Action<bool> answer = callback;
				callback = null;
				answer (true);
			}
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
			GUILayout.FlexibleSpace ();
			GUILayout.EndVertical ();
			GUILayout.EndArea ();
		}
	}
}
