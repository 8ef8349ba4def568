using UnityEngine;
using System.Collections.Generic;  // List<T>試用時に追加

public class EndingRoll : MonoBehaviour {
	public GameObject	m_EndRollAsciiRenderer;
	public TextAsset	m_EndRollText;
	public GameObject	m_LogoBelberaProject;
	public GameObject	m_LogoMelnotixLanlevex;
	public GameObject	m_LogoMelnotixInc;
	public GameObject	m_LogoTheEnd;
	public float		m_LinePosY;		// 現在位置Y

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	// endrollの文章を変換してレンダラに登録してオブジェクトを作成
	public void TextConvert(bool JP){
		// テキスト全部データを改行で区切り、配列に保存
		char[] ca = {'\n'};
		// Splitting on '\n' alone leaves a trailing '\r' on CRLF lines; lines holding only "\r"
		// are skipped below and the rest have it stripped before display.
		string[] das = m_EndRollText.text.Split(ca);

		m_LinePosY=0;

		for(int i=0;i<das.Length;i++){
			string da1=das[i];

			if(da1!=System.String.Empty&&da1!="\r"){
				// 日本語スタートマークが来た時点で搭乗は終わりにする
				if(da1[0]=='^'){
					// Lines after the '^' mark are Japanese-only: outside Japanese mode the roll stops
					// here, otherwise only the mark line itself is skipped.
					if(!JP)break;
					else continue;
				}
				GameObject go=(GameObject)Instantiate(m_EndRollAsciiRenderer,new Vector3(-100,m_LinePosY,0),Quaternion.identity);
				SFCGAsciiRenderer ascii = go.GetComponent<SFCGAsciiRenderer>();
				go.transform.parent=this.transform;
				go.transform.SetLocalPosZ(0);
				go.name="AR_"+da1;
				ascii.m_Atb=3;
				// [タブ]のみの場合は、左インデント扱いにする
				if(da1[0]=='\t'){
					// Every tab in the line is removed, not just the leading one, so an emptied
					// line becomes a blank entry.
					da1=da1.Replace("\t",System.String.Empty);
					go.transform.SetLocalPosX(-40);
					ascii.m_Atb=0;
				}
				// 『>』で始まる行は中央揃えにする
				if(da1.Length>0&&da1[0]=='>'){
					da1=da1.Replace(">",System.String.Empty);
					go.transform.SetLocalPosX(0);
					ascii.m_AlignmentX=SFCGAsciiRenderer.AlignmentX.Center;
					ascii.m_Atb=5;
				}
				// 改行コードがある場合削除する。
				da1=da1.Replace("\r",System.String.Empty);

				ascii.m_Text=da1;
			}
			// Blank and skipped lines still advance by 16, so blank lines in the text show up as
			// vertical gaps.
			m_LinePosY-=16;
		}
	}

}
