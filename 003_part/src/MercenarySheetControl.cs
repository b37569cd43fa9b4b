/*
 * Drives one mercenary card: Awake collects every OnMouseEvents child as a choice and takes the
 * portrait's material, and later setters fill the name, days-left and price labels and the
 * portrait texture. SetChoice finds a choice by case-insensitive id, may rename it, and records
 * its price in an array kept parallel to the choices, so Awake must run before any setter.
 * SetAvailability switches the child buttons and a covering mask together.
 */
using UnityEngine;

public class MercenarySheetControl : MonoBehaviour {
	public GameObject frontMask;
	public Renderer portrait;
	public exSpriteFont timeLabel;

	/// <summary>
	/// Indexed alike: prices[i] belongs to choices[i] and stays 0 until SetChoice writes it.
	/// </summary>
	private OnMouseEvents[] choices;
	private int[] prices;
	private Material portraitMat;
	
	void Awake() {
		Component[] components = GetComponentsInChildren(typeof(OnMouseEvents));
		int length = components.Length;
		prices = new int[length];
		choices = new OnMouseEvents[length];
		for (int i=0; i<length; i++){
			choices[i] = components[i] as OnMouseEvents;
		}
		if (portrait!=null) {
			// Reading material gives this renderer its own copy, so swapping the texture affects
			// no other renderer.
			portraitMat = portrait.material;
		}
	}

	public void SetAvailability(bool available) {
		if (available) {
			// Children without a handler are skipped; the mask hides when available and shows when
			// not.
			BroadcastMessage("EnableButtons", SendMessageOptions.DontRequireReceiver);
			if (frontMask!=null) {
				frontMask.SetActive(false);
			}
		}
		else {
			BroadcastMessage("DisableButtons", SendMessageOptions.DontRequireReceiver);
			if (frontMask!=null) {
				frontMask.SetActive(true);
			}
		}
	}
	
	public void SetDaysLeft(int days) {
		if (timeLabel != null) {
			timeLabel.text = days.ToString();
			timeLabel.UpdateMesh(timeLabel.meshFilter.sharedMesh);
		}
	}

	public void SetName(string name) {
		Transform nameObj = transform.Find("Name");
		if (nameObj != null) {
			exSpriteFont text = nameObj.GetComponent(typeof(exSpriteFont)) as exSpriteFont;
			if (text != null) {
				text.text = name;
			}
		}
		else {
			Debug.LogWarning("Can't set name for '" + name + "'. Label not found");
		}
	}
	
	public void SetPortrait(string name) {
		if (portraitMat!=null) {
			Texture tex = Resources.Load("Mercenary/" + name, typeof(Texture)) as Texture;
			if (tex != null) {
				portraitMat.mainTexture = tex;
			}
			else {
				Debug.LogWarning("Can't find image with name " + name);
			}
		}
		else {
			Debug.LogWarning("Can't set name for '" + name + "'. Portrait not found");
		}
	}

	public void SetChoice(string name, int val) {
		SetChoice(name, val, null);
	}

	public void SetChoice(string name, int val, string newID) {
		int choiceIndex = getChoiceIndex(name);
		if (choiceIndex != -1) {
			if (newID != null) {
				choices[choiceIndex].id = newID;
			}
			Transform priceTransform = choices[choiceIndex].transform.Find("Price");
			if (priceTransform == null) {
				// Transform.Find is case-sensitive, so both spellings of the label are tried.
				priceTransform = choices[choiceIndex].transform.Find("price");
			}
			if (priceTransform != null) {
				exSpriteFont label = priceTransform.GetComponent(typeof(exSpriteFont)) as exSpriteFont;
				label.text = val.ToString();
			}
			prices[choiceIndex] = val;
		}
		else {
			Debug.LogWarning("Choice named '" + name + "' not found.");
		}
	}

	private int getChoiceIndex(string name) {
		int ret = -1;
		int length = choices.Length;
		string lowerName = name.ToLower();
		for (int i = 0; i < length; i++){
			// The first match wins, so later choices with a duplicate id are unreachable; no match
			// returns -1.
			if (choices[i].id.ToLower().Equals(lowerName)) {
				ret = i;
				break;
			}
		}
		return ret;
	}
}
