/*
 * Base for player shots. It holds the owning player and a rect for cancelling enemy bullets, and
 * offers three hit tests that share one pattern. Each test returns false at once if the owner has
 * the Dead flag. It mirrors the rect's offset when the shot is flipped, moves the rect to the
 * shot's position, and passes it to wgObjSys.CrawObject with a callback that checks each object.
 * _PostStep runs the bullet-cancel test each step while the Tamakeshi attribute is set.
 */
using UnityEngine;

public class wgObjPlShot : wgObjCharacter
{
	[HideInInspector]	public	wgObjPlayer		m_Player;
	[HideInInspector]	public	Rect			m_TamakeshiRect = new Rect(0,0,32,32);
	
	public override	void	_PostStep()
	{
		base._PostStep();
		
		if(ChkAtb(AtbBit.Tamakeshi))
		{
			ShotAtkShot(m_TamakeshiRect, true);
		}
	}
	
	/*-------------------------------------------------------*\
		たまけし当り判定RECT設定
	\*-------------------------------------------------------*/
	public	void	SetTamakeshiRect(int _CntX, int _CntY, int _W, int _H)
	{
		m_TamakeshiRect = new Rect(_CntX, _CntY, _W, _H);
	}
	
	/*-------------------------------------------------------*\
		衝突ショットキル判定
	\*-------------------------------------------------------*/
	protected	bool	ShotAtkShot(Rect rect, bool AddGage=true)
	{
		bool	_Res = false;
		
		// m_Player uses Unity's implicit bool, so with no owner the dead check is skipped and the
		// test still runs.
		if(m_Player && m_Player.ChkFlag(wgObjPlayer.Flag.Dead))
		{
			return false;
		}
		
		Vector3	pos = transform.position;
		// Only the offset is mirrored, not the size. Example: rect.x 10 on a flipped shot at x 100
		// ends at 90.
		rect.x = (!DFlagHRev) ? rect.x : -rect.x;
		rect.y = (!DFlagVRev) ? rect.y : -rect.y;
		rect.x += pos.x;
		rect.y += pos.y;
		
		wgObjSys.CrawObject(16, (wgObjBase wgObj, object Data) =>
		{
			// Only wgObjEnShotNormal objects are considered. Uninitialised ones and ones carrying
			// the Shot attribute are skipped.
			wgObjEnShotNormal	ShotEn = wgObj as wgObjEnShotNormal;
			if(ShotEn == null)			return false;
			
			if(!ShotEn.isInit)			return false;
			if(ShotEn.ChkAtb(AtbBit.Shot))		return false;

			if(ShotEn.ChkDead(rect))
			{
				if(AddGage && m_Player)
				{
					// Each cancelled bullet adds 1/(28/0.5) = 1/56 to the gauge, so 56 cancels add
					// 1.0.
					m_Player.AddGatlingGauge(1.0f/(28/0.5f));
				}
			}
			_Res = true;
			return false;

		} ,
			rect);
		
		return	_Res;
	}

	/*-------------------------------------------------------*\
		敵キル判定
	\*-------------------------------------------------------*/
	protected	bool	ShotAtkEn(Rect rect, float MaxZ, float Damage=1.0f, AtbBit Bit=AtbBit.Shot, int Combo=1)
	{
		bool	_Res = false;
		
		if(m_Player && m_Player.ChkFlag(wgObjPlayer.Flag.Dead))
		{
			return false;
		}
		
		Vector3	pos = transform.position;
		rect.x = (!DFlagHRev) ? rect.x : -rect.x;
		rect.y = (!DFlagVRev) ? rect.y : -rect.y;
		rect.x += pos.x;
		rect.y += pos.y;
		
		wgObjSys.CrawObject(8, (wgObjBase wgObj, object Data) =>
		{
			wgObjEnemy Enemy = wgObj as wgObjEnemy;
			if(Enemy == null)			return false;
			
			if(!Enemy.isInit)			return false;
			// An enemy whose attributes already include Bit is skipped.
			if(Enemy.ChkAtb(Bit))		return false;

			// MaxZ bounds the depth check. Callers pass a background's z, or float.MaxValue for no
			// limit.
			if(Enemy.ChkDefRect(rect, MaxZ))
			{
				Enemy.SetDamage(m_Player, Damage, Bit, Combo);
				
				// _Res turns true once any enemy passes the rect check and is damaged.
				_Res = true;
			}
			return false;
		} ,
			rect);
		
		return	_Res;
	}

	/*-------------------------------------------------------*\
		敵捕獲判定
	\*-------------------------------------------------------*/
	protected	bool	ShotLassoEn(Rect rect)
	{
		bool	_Res = false;
		
		if(m_Player && m_Player.ChkFlag(wgObjPlayer.Flag.Dead))
		{
			return false;
		}
		
		Vector3	pos = transform.position;
		rect.x = (!DFlagHRev) ? rect.x : -rect.x;
		rect.y = (!DFlagVRev) ? rect.y : -rect.y;
		rect.x += pos.x;
		rect.y += pos.y;
		
		wgObjSys.CrawObject(8, (wgObjBase wgObj, object Data) =>
		{
			wgObjEnemy Enemy = wgObj as wgObjEnemy;
			if(Enemy == null)			return false;
			
			if(!Enemy.isInit)			return false;
			if(Enemy.ChkAtb(AtbBit.Lasso))		return false;
			// Enemies whose ShibireType is Nop can't be caught.
			if(Enemy.m_ShibireType == wgObjEnemy.ShibireType.Nop)		return false;
			
			// Zサーチ範囲は広めにというか無制限にして処理軽量化
			if(Enemy.ChkDefRect(rect, float.MaxValue))
			{
				// _Res holds what GoLasso returned for the enemy.
				_Res = Enemy.GoLasso();
			}
			return false;
		} ,
			rect);
		
		return	_Res;
	}

	/*-------------------------------------------------------*\
		目標座標設定
	\*-------------------------------------------------------*/
	public	void	SetTarget(Vector3 TgtPos)
	{
		// The subclasses' _Step reads m_TgtPos to aim their flight and their hits.
		m_TgtPos = TgtPos;
	}
}
