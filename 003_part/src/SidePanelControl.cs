/*
 * Slides panel pieces between their authored open positions and closed positions when `open`
 * toggles, which the "panel" button does. Start needs at least three objects and closes pieces 0
 * and 2; Update drives one shared lerp, 1 when closed and 0 when open, and mirrors the arrows
 * halfway.
 */
using UnityEngine;

public class SidePanelControl : MonoBehaviour {
	public bool open;
	public Transform arrows;
	public Transform[] objects;
	
	Vector3[] openPos;
	Vector3[] closePos;
	float lerp;
	bool lastOpen;
	bool moving;
	bool touched;
	Vector3 pos;
	
	void Start () {
		int length = objects.Length;
		closePos = new Vector3[length];
		openPos = new Vector3[length];
		for (int i=0; i<length; i++) {
			if (objects[i]==null) {
				continue;
			}
			openPos[i] = objects[i].localPosition;
			closePos[i] = openPos[i];
			// Closing zeroes x, or y for a piece sitting on x = 0.
			if (openPos[i].x == 0) {
				closePos[i].y = 0;
			}
			else {
				closePos[i].x = 0;
			}
		}
		objects[0].localPosition = closePos[0];
		objects[2].localPosition = closePos[2];
		if (arrows!=null) {
			arrows.localScale = new Vector3(-1,1,1);
		}
		lerp = 1;
	}
	
	void Update() {
		if (moving || open!=lastOpen) {
			if (open!=lastOpen) {
				moving = true;
			}
			if (!lastOpen) {
				lerp -= 2f*Time.deltaTime;
				int length = objects.Length;
				float limit = length * -0.2f;
				for (int i=0; i<length; i++) {
					// Objects already at their open position, as the middle one that never closes,
					// stay there.
					if (objects[i]==null || objects[i].localPosition==openPos[i]) {
						continue;
					}
					// Vector3.Lerp clamps t, so piece i reaches open when lerp hits -0.2i; with
					// three pieces lerp runs down to -0.6.
					objects[i].localPosition = Vector3.Lerp(openPos[i], closePos[i],lerp + i * 0.2f);
				}
				if (lerp <= limit) {
					lerp = 0;
					lastOpen = !lastOpen;
					// If open flipped mid-motion, moving stays true and the panel reverses.
					moving = open != lastOpen;
				}
			}
			else {
				lerp += 2f*Time.deltaTime;
				if (objects[0]!=null) {
					objects[0].localPosition = Vector3.Lerp(openPos[0], closePos[0], lerp);
					objects[2].localPosition = Vector3.Lerp(openPos[2], closePos[2], lerp);
				}					
				if (lerp >= 1) {
					lerp = 1;
					lastOpen = !lastOpen;
					moving = open != lastOpen;
				}
			}
			float arrowState = Mathf.Lerp(-1,1, lerp);
			// Lerp 1 gives scale -1, lerp 0 gives 1, lerp 0.5 gives 0.
			arrowState = Mathf.Clamp(-arrowState*2, -1, 1);
			if (arrows!=null) {
				arrows.localScale = new Vector3(arrowState, 1, 1);					
			}
		}
	}
	
	void OnButton (OnMouseEvents mouseEvent) {
		string name = mouseEvent.id.ToLower();
		if (name.Equals("panel")) {
			open = !open;
		}
	}
}
