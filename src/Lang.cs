using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The chosen language, kept across scenes and in PlayerPrefs, and the game's texts in English
/// and Arabic. In Arabic, numbers are written with Arabic-Indic digits.
/// </summary>
public class Lang : MonoBehaviour
{
	public static Lang instance = null;
	private string langCode = "en";

	private static Dictionary<string, string[]> texts = new Dictionary<string, string[]> {
		{ "mission_cleared", new string[] { "Mission cleared", "اكتملت المهمة" } },
		{ "mission_fail", new string[] { "Mission failed", "فشلت المهمة" } },
		{ "ready", new string[] { "Ready", "جاهز" } },
		{ "equip", new string[] { "Equip", "تجهيز" } },
	};

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
			langCode = PlayerPrefs.GetString ("lang_code", "en");
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public string getLangCode ()
	{
		return langCode;
	}

	public void ClickChooseLanguage (string code)
	{
		langCode = code;
		PlayerPrefs.SetString ("lang_code", code);
	}

	/// <summary>
	/// An unknown key gives itself back.
	/// </summary>
	public string getText (string key)
	{
		string[] text;
		if (!texts.TryGetValue (key, out text)) {
			return key;
		}
		return (langCode == "ar") ? text [1] : text [0];
	}

	public string fixNumber (string text)
	{
		char[] chars = text.ToCharArray ();
		for (int i = 0; i < chars.Length; i++) {
			if (chars [i] >= '0' && chars [i] <= '9') {
				chars [i] = (char)('\u0660' + (chars [i] - '0'));
			}
		}
		return new string (chars);
	}

	public void fixTextArabic (Text txt, int num)
	{
		txt.text = fixNumber (num.ToString ());
	}

	public void fixTextArabic (Text txt, string str)
	{
		txt.text = fixNumber (str);
	}
}
