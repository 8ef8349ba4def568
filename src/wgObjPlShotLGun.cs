/*
 * Draws a beam from m_StartPos to m_TgtPos out of 51 sprite nodes created in _Init. Fire must be
 * called each frame to keep the beam on, because _Step clears isFire after reading it. A step
 * without Fire resets m_Count and hides every node. While firing, the beam extends over 8 steps,
 * and node 50 is a muzzle flash while the rest follow a wobbling path. From step 8 on, one step in
 * four hits bullets, enemies or background at the target.
 */
using UnityEngine;

public class wgObjPlShotLGun : wgObjPlShot
{
	private const int	NodeMax = 50;
	private const int	CountMax = 8;
	/// <summary>
	/// NodeMax+1 entries: indexes 0 to 49 are beam segments and index 50 is the muzzle.
	/// </summary>
	private SFCGSpriteRenderer[]	m_Node = new SFCGSpriteRenderer[NodeMax+1];
	private int[]	_LandSpr		= new int[]{128,129,130,0};
	private int[]	_MazzleSpr		= new int[]{143,144,145,0};
	
	public	wgObjParticle m_Particle;
	
	private	bool	isFire;
	private int	m_Count;
	private int	m_SECount;
	
	private	float	m_SinTimerA;
	private	float	m_SinTimerB;
	
	public override	void	_Init()
	{
		base._Init();
		for(int i = 0; i <= NodeMax; ++i) {
			GameObject obj = ObjGen("ObjEffect1", Vector3.zero);
			obj.transform.parent = this.transform;
			m_Node[i] = obj.GetComponent<SFCGSpriteRenderer>();
			m_Node[i].m_SpriteNum = 0;
		}
	}

	public	void	Fire(wgObjPlayer Player, Vector3 StartPos, Vector3 TgtPos)
	{
		m_Player = Player;
		
		m_StartPos = StartPos;
		m_TgtPos = TgtPos;
		
		isFire = true;
	}

	public override	void	_Step()
	{		
		if(m_Player == null) {
			return;
		}
		if(isFire == false)
		{
			m_Count = 0;
			m_SECount = 0;
		}
		else
		{
			if(m_SECount == 0)
			{
				SoundManager.StartSound(16467);
			}
			m_SECount++;
			// Masking with 15 wraps the counter over 0 to 15, so the sound restarts every 16 steps
			// of continuous fire.
			m_SECount &= 15;
			
			m_Count++;
		}
		
		isFire = false;

		// & binds looser than +, so Rand is (timer + index) & 7.
		int	Rand = GameMain.SystemTimer + m_Player.m_PlIndex & 7;

		Vector3	v = m_TgtPos - m_StartPos;
		v.z = 0;
		float	L = v.magnitude;
	
		// One node per 12 units, capped at 50. Example: a length of 100 gives (int)8.33 + 1 = 9
		// nodes.
		int	cnt = (int)(L / 12.0f) + 1;
		if(cnt > 50)
		{
			cnt = 50;
		}
		
		// Every node is hidden first (sprite 0), so only nodes set below show this step.
		for(int i=0 ; i<=50 ; i++)
		{
			m_Node[i].m_SpriteNum = 0;
		}

		if(m_Count == 0)
		{
			return;
		}

		transform.position = m_TgtPos;
		transform.SetPosZ(36);
		
		// The muzzle sits half the beam length from the start, at most 15 units.
		float	m = v.magnitude * 0.5f;
		if(m>15)	m = 15;
		Vector3	Pos = m_StartPos + Vector3.Normalize(v) * m;
		Pos.z = 10;
		m_Node[NodeMax].m_SpriteNum = _MazzleSpr[Rand & 3];
		m_Node[NodeMax].gameObject.transform.position = Pos;
		m_Node[NodeMax].gameObject.GetComponent<wgObjBase>().SetPosition(m_Node[NodeMax].gameObject.transform.localPosition);

		// Beam nodes are drawn only when bit 1 of Rand is clear, so the beam shows on half the
		// steps; the muzzle still shows.
		if((Rand & 2)!=0) return;
		
		Vector3	v1 = m_TgtPos - Pos;
		v1.z = 0;
		v1 = Vector3.Normalize(v1);
		// v2 is perpendicular to the beam in the xy plane and carries the wobble.
		Vector3	v2 = Vector3.Cross(v1, Vector3.forward);

		m_SinTimerA += 1.8f;
		m_SinTimerB += 2.3f;

		for(int i=0 ; i<cnt ; i++)
		{
			GameObject Node1 = m_Node[i].gameObject;
			SFCGSpriteRenderer Sprite1 = m_Node[i];
						
			float f1 = (float)(i)/(float)(cnt);
			// The beam grows over 8 steps. At m_Count 2, only nodes with i/cnt below 0.25 draw.
			if(f1 >= m_Count / 8.0f)
			{
				break;
			}
			
			Vector3	start = Vector3.Lerp(Pos, m_TgtPos, (          i ) / (float)cnt);
			start.z = 28;
			Vector3	end   = Vector3.Lerp(Pos, m_TgtPos, (     (i+1)  ) / (float)cnt);
			end.z = 28;
			
			// len shrinks from 1 toward 0 along the beam and is also ramped up from 0 over the
			// first 8 nodes, so the wobble starts flat at the muzzle.
			float len = 1.0f - (float)(i) / (float)(cnt);
			if(i<8)
			{
				len *= (i) / (8.0f);
			}
			
			// Two sines advancing at 1.8 and 2.3 per step and 0.33 and 0.30 per node give an
			// irregular wave of up to 20 units.
			Vector3	vs = start + v2 * Mathf.Sin((-m_SinTimerA + (i)*1)*0.33f) * Mathf.Sin((-m_SinTimerB + (i)*1)*0.30f) * (len)*20.0f;
			Vector3	ve = end   + v2 * Mathf.Sin((-m_SinTimerA +(1+i)*1)*0.33f) * Mathf.Sin((-m_SinTimerB +(1+i)*1)*0.30f) * (len)*20.0f;
			
			Node1.transform.position = (vs + ve) * 0.5f;
			
			// Angle in degrees of the segment. With isNewEffect off, it truncates to 15-degree
			// steps: 37 becomes 30.
			float	r = Mathf.Atan2(-(ve.x-vs.x), (ve.y-vs.y)) * 180.0f/Mathf.PI;
			if(!GameMain.isNewEffect)
				r = (int)(r / 15.0f) * 15.0f;
			Node1.GetComponent<wgObjBase>().SetPosition(Node1.transform.localPosition);
			
			// Each quarter of the beam uses its own pair of sprites, and bit 2 of Rand picks one
			// of the pair.
			if(f1 < 0.25f)
			{
				Sprite1.m_SpriteNum = ((Rand & 4) != 0) ? 121 : 120;
			}
			else if(f1 < 0.50f)
			{
				Sprite1.m_SpriteNum = ((Rand & 4) != 0) ? 123 : 122;
			}
			else if(f1 < 0.75f)
			{
				Sprite1.m_SpriteNum = ((Rand & 4) != 0) ? 125 : 124;
			}
			else
			{
				Sprite1.m_SpriteNum = ((Rand & 4) != 0) ? 127 : 126;
			}
			
			Node1.transform.SetEulerAglZ(r);
		}
		
		// When (Rand & 3) is 0, bit 1 is clear too, so this step has passed the early return
		// above.
		if((Rand & 3)==0 && m_Count >= 8)
		{
			ShotAtkShot(m_TamakeshiRect);

			Vector3	Pos1 = transform.position + new Vector3(GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0);
			wgObjBG	BG = StageRoot.GetBGZ(Pos1);
			Rect	rect = new Rect(0, 0, 8, 8);
			// If no enemy is hit, a background cell at Pos1 is broken. If one is hit, only the
			// effects play.
			if(ShotAtkEn(rect, (BG == null) ? float.MaxValue : BG.transform.position.z, 1.0f, AtbBit.Shot, 0) == false)
			{
				if(BG != null)
				{
					if(GameMain.isNewEffect)
					{
						m_Particle.m_ParticleSystem.startSpeed = 100.0f + GameMain.GetRandomF(200);
						m_Particle.m_ParticleSystem.Emit(2);
					}
					
					AnmSet(2);
					BG.BreakCell(Pos1, m_Player, true, true);
				}
			}
			else
			{
				if(GameMain.isNewEffect)
				{
					ParticleSystem.EmitParams ep = new ParticleSystem.EmitParams();
					ep.startLifetime = 0.5f + GameMain.GetRandomF(0.5f);
					m_Particle.m_ParticleSystem.startSpeed = 1000.0f + GameMain.GetRandomF(500);
					
					m_Particle.m_ParticleSystem.Emit(3);
				}
				
				AnmSet(2);
			}
		}
	}
}
