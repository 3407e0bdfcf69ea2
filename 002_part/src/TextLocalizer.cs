/*
 * Sets the font and scale of this object's tk2d text mesh from the saved language at Awake.
 */
using System;

[Serializable]
public class TextLocalizer : UnityEngine.MonoBehaviour
{
	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;

	private tk2dTextMesh infoMsgText;
	
	
																													
	public virtual void Awake()
	{
		infoMsgText = ((tk2dTextMesh)GetComponent<tk2dTextMesh>());
		bool __chineseLanguageFound = false;
		if((SavedSettings.Language != null)
		   && SavedSettings.Language.Equals("Chinese"))
		{
			infoMsgText.scale = new UnityEngine.Vector3(1.2f,1.2f,1.2f);
			infoMsgText.font = ChineseFont;
			__chineseLanguageFound = true;
		}
		// Any language other than Chinese, including none saved, uses the normal font at 1.3.
		if(!__chineseLanguageFound)
		{
			infoMsgText.scale = new UnityEngine.Vector3(1.3f,1.3f,1.3f);
			infoMsgText.font = NormalFont;
		}
	}
}
