/*
 * At Start sets the localization language to English, deletes all saved object states and plays
 * music unless dontPlayMusic is set.
 */
using System;

[Serializable]
public class Game : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioSource musicSource;
	[UnityEngine.HideInInspector]
	public Localization Localication;
	
	public bool dontPlayMusic;
	
	public virtual void Start()
	{
		Localization instance = Localization.instance;
		String text = "WW_en";
		instance.currentLanguage = text;
		SaveLoadObjectState.deleteAll();
		bool dontPlay = dontPlayMusic;
		if (!dontPlay)
		{
			musicSource.Play();
		}
	}

	public virtual void Update()
		{
	}
	
	public virtual void ChangeLanguageEng(bool check)
	{
		// Does nothing when check is false, so only a true call switches to English;
		// ChangeLanguageLang1 does the same for its own language.
		bool flag = check;
		if (flag == true)
		{
			Localization instance = Localization.instance;
			String text = "WW_en";
			instance.currentLanguage = text;
		}
	}
	
	public virtual void ChangeLanguageLang1(bool check)
	{
		bool flag = check;
		if (flag == true)
		{
			Localization instance = Localization.instance;
			String text = "WW_sp";
			instance.currentLanguage = text;
		}
	}
}
