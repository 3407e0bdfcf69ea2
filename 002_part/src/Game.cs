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
		Localization.instance.currentLanguage = "WW_en";
		SaveLoadObjectState.deleteAll();
		if (!dontPlayMusic)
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
		if (check)
		{
			Localization.instance.currentLanguage = "WW_en";
		}
	}
	
	public virtual void ChangeLanguageLang1(bool check)
	{
		if (check)
		{
			Localization.instance.currentLanguage = "WW_sp";
		}
	}
}
