/*
 * Each frame, writes the localized string for m_Keyword into the first child Text, so language
 * changes show at once.
 */
using UnityEngine;
using UnityEngine.UI;

//	MenuA用タイトルパネル
//	Unityへの公開用に汎用化改造してはいるものの、汎用化を主眼においたソースコードじゃないんで念頭に。
public class MenuTitlePanel	: MonoBehaviour
{
	public	string		m_Keyword;
		
	//	初期化
	void		Start()
	{
		
	}
	//	表示設定
	void		Update()
	{
		//	キーワードから表示文字列取得
		Text	text		= GetComponentsInChildren<Text>()[0];
		if(!string.IsNullOrEmpty(m_Keyword))
		{
			text.text = Common.LocalizeStr(m_Keyword, LocalizeStrArray.ConvMode.Auto);
		}
	}
}
