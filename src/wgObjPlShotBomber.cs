/*
 * Runs the bomb attack as a step machine on m_Step1. Each step, it gives every player 16 of
 * invulnerability timer and sets the owner's Bomb flag. Step 0 places the shot by the owner's
 * character and picks an animation table and a next step: 10 rises then falls, 20 eases down, 30
 * falls with acceleration, and Bullet goes straight to 99. Step 99 clears enemy shots, spawns
 * effects and bomb damage, and releases the shot when the animation ends.
 */
using UnityEngine;

public class wgObjPlShotBomber : wgObjPlShot
{
	public override	void	_Step()
	{
		// 無敵をかける
		for(int i=0 ; i<GameMain.GetPlayerNum() ; i++)
		{
			GameMain.GetPlayer(i).SetMutekiTimer(16);
		}
		// 全体爆発フラグ
		m_Player.SetFlag(wgObjPlayer.Flag.Bomb);
		
		// Cases 10 and 11 sit in this outer switch. Every other step value falls to the inner
		// switch under default.
		switch(m_Step1)
		{
		case 10:
			AnmSetChk(1);
			transform.AddPosY(16.0f);
			if(AnmSync())
			{
				// Flips the sprite vertically for the fall in step 11.
				transform.SetLocalSclY(-1);
				
				Step1Inc();
			}
			break;

		case 11:
			AnmSetChk(2);
			transform.AddPosY(-12.0f);
			// Clamps to BombGround so the shot never ends below it.
			if(transform.position.y < StageRoot.BombGround)
			{
				transform.SetPosY(StageRoot.BombGround);
				Step1Set(99);
			}
			break;

		default:
			switch(m_Step1)
			{
			case 0:
				switch(m_Player.PlayerInfo().m_ChrIndex)
				{
				case GameMain.ChrIndex.Annie:
					transform.position += new Vector3(m_Player.m_DFlagHRev ? -5 : 5, 74, 1);
					transform.SetPosZ(55);
					m_AnmTblNum = 15;
					Step1Set(10);
					break;
				case GameMain.ChrIndex.Clint:
					transform.position += new Vector3(m_Player.m_DFlagHRev ? -10 : 10, 0, 10);
					transform.SetPosZ(45);
					m_AnmTblNum = 14;
					Step1Set(20);
					break;
				case GameMain.ChrIndex.Dolis:
					transform.position += new Vector3(m_Player.m_DFlagHRev ? 0 : 0, 64, 10);
					transform.SetPosZ(55);
					m_AnmTblNum = 4;
					Step1Set(30);
					break;
				case GameMain.ChrIndex.Bullet:
					transform.SetPosY(StageRoot.BombGround);
					transform.SetPosZ(55);
					m_AnmTblNum = 5;
					Step1Set(99);
					break;
				default:
					m_AnmTblNum = 15;
					Step1Set(10);
					break;
				}
				
				AnmSetChk(0);
				StepBreak();
				break;
				
			case 20:
				AnmSetChk(1);
				// Each step closes 8/64 = 1/8 of the remaining gap. The exact snap to BombGround
				// comes only when the animation ends.
				transform.SetPosY(Mathf.Lerp(transform.position.y, StageRoot.BombGround, 8.0f/64.0f));
				if(AnmSync())
				{
					transform.SetPosY(StageRoot.BombGround);
					Step1Set(99);
				}
				break;

			case 30:
				AnmSetChk(1);
				m_Spd.y += m_Acc.y;
				transform.AddPosY(m_Spd.y);
				if(AnmSync())
				{
					transform.SetPosY(StageRoot.BombGround);
					Step1Set(99);
				}
				break;
			case 99:
				{
					
					AnmSetChk(3);
					// ボス以外のショットを消す
					GameMain._GameMain.AllClearEnShot();
					
					// & binds looser than +, so this is (timer + index) & 3. The blast runs one
					// step in four, offset by player index.
					if((GameMain.SystemTimer + m_Player.m_PlIndex & 3) == 0)
					{
						Vector3	EffPos = transform.position + new Vector3(GameMain.GetRandomFPM(64), GameMain.GetRandomF(128)+32, 0);
						
						// 本体（爆発振動の効果）
						EffPos.z = -25;
						
						GameObject	Eff = ObjGen("ObjPlShotBomberSub", EffPos);
						wgObjPlShotBomberSub Obj = Eff.GetComponent<wgObjPlShotBomberSub>();
						Obj.SetParam(0);
						
						// 爆風
						m_AtkRect = new Rect(0, 96, 128, 128);
						// float.MaxValue removes the depth limit, so each enemy in the blast rect
						// takes 1 damage with the Bomb attribute.
						ShotAtkEn(m_AtkRect, float.MaxValue, 1, wgObjCharacter.AtbBit.Bomb);
						
						// ライト
						GameObject LightObj = ObjGen("ObjEffTileLight", EffPos, 0);
						wgObjEffTileLight Light = LightObj.GetComponent<wgObjEffTileLight>();
						Light.SetPram(320, 320, 0.5f, 1.5f);
					}
					
					{
						// A second, smaller-spread effect spawns every step, not only on blast
						// steps.
						Vector3	EffPos = transform.position + new Vector3(GameMain.GetRandomFPM(144), GameMain.GetRandomF(144)+32, 0);
						EffPos.z = -25;
						GameObject	Eff = ObjGen("ObjPlShotBomberSub", EffPos);
						wgObjPlShotBomberSub Obj = Eff.GetComponent<wgObjPlShotBomberSub>();
						Obj.SetParam(1);
					}
					
					// アニメ終了
					if(AnmSync())
					{
						Release();
					}
				}
				break;
			}
			break;
		}
	}
}
