/*
 * Generic animated object whose animation table follows GameMain's current scene number each step.
 * When m_ForceAnmTbl1 is set, table 1 is fixed at init, and once every player is game over the
 * animation is cleared with AnmSet(-1).
 */
using System;
using UnityEngine;

public class wgObjGen : wgObjBase
{
	[NonSerialized]
	public int		m_GenFlag = 0;		//　処理毎にフラグ立てるためのもの
	
	//　後ろシーンの再生の為　(？)
	public bool		m_ForceAnmTbl1;	//　アニメテーブル番号を強制再生ｓるのでアニメを消し忘れないため

	//　初期化時の処理
	public override void _Init()
	{
		base._Init();
		//　時の部屋アニメだけは、固定してる
		if( m_ForceAnmTbl1 == true )
		{
			m_AnmTblNum = 1;
		}
	}

	//　毎Updateの時の処理
	public override void _Step()
	{
		if( GameMain._GameMain == true )
		{
			if( GameMain.ChkGameOverAll() == true )
			{
                AnmSet(-1);
            }
			else
			{
				//　フラグたっているアニメテーブル番号にアニメテーブルチェンジ
				AnmSetChk( GameMain._GameMain.m_SceneNum );
			}
		}
	}
}
