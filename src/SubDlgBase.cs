using UnityEngine;

/// <summary>
/// Labels with a bitmap font are left as they are; all others get the shared dynamic font and
/// translated text.
/// </summary>
public class SubDlgBase : MonoBehaviour {

	/// <summary>
	/// 하위 Dlg 기본 클래스.
	/// </summary>
	

	// Use this for initialization
	public void Awake () {
		SetDynamicFont();
	}

	/// <summary>
	/// Sets the dynamic font.
	/// </summary>
	void SetDynamicFont()
	{
		// Passing true also picks up labels on inactive children.
		UILabel[] box = base.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < box.Length; i++)
		{
			if( box[i].bitmapFont != null)
			{
				continue;
			}

			box[i].trueTypeFont = CSingleton<DlgManager>.Instance.m_font;
			box[i].text = CSingleton<TextManager>.Instance.GetText(box[i].text);
		}
	}


}
