using UnityEngine;

/// <summary>
/// The language chosen on the first screen; English until one is set.
/// </summary>
public static class LanguageControl
{
	public static SystemLanguage language = SystemLanguage.English;

	public static void SetLanguage(SystemLanguage language_)
	{
		language = language_;
	}
}
