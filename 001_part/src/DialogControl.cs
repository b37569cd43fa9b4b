using UnityEngine;

/// <summary>
/// One line of a dialogue document: who speaks and what is said.
/// </summary>
public class DialogData
{
	public string actor;
	public string dialog;
}

/// <summary>
/// Reads dialogue lines from Resources/Dialogs/&lt;language&gt;/&lt;document&gt;.txt, one entry a line:
/// id|actor|text. Spanish when LanguageControl.language is Spanish, English otherwise.
/// </summary>
public static class DialogControl
{
	public static DialogData GetDialog(string document, int id)
	{
		string idioma = LanguageControl.language == SystemLanguage.Spanish ? "Spanish" : "English";
		TextAsset archivo = (TextAsset)Resources.Load("Dialogs/" + idioma + "/" + document, typeof(TextAsset));
		if (archivo == null) return null;
		foreach (string linea in archivo.text.Split('\n'))
		{
			string[] partes = linea.TrimEnd('\r').Split(new char[] { '|' }, 3);
			if (partes.Length == 3 && partes[0] == id.ToString())
			{
				DialogData data = new DialogData();
				data.actor = partes[1];
				data.dialog = partes[2];
				return data;
			}
		}
		return null;
	}
}
