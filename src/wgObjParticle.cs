/*
 * Runs a ParticleSystem at the game's step rate. _Step counts steps and ages the effect by 1/60
 * per step, releasing a non-looping system once past its duration. Update sets playbackSpeed to
 * steps per expected frame: 2 steps in a 1/60 s frame give 2.
 */
using UnityEngine;

public class wgObjParticle : wgObjEffect
{
	public ParticleSystem m_ParticleSystem;

	float	m_LifeTime;
	float	m_UpdateFrame;
	int		m_Alg;	// 発射アルゴリズム
	int		m_AnmNum;	// アニメ番号
	int		m_YB1;		//	ジャンプの消え際高度用
	int		m_YB2;
	int		m_YB3;
	float	m_GroundY;

	public void SetPram( wgObjEffect Parent, int Alg, Vector3 Spd, int Anm, int YB1, int YB2, int YB3 )
	{
		m_Alg = Alg;
		m_AnmNum = Anm;
		m_YB1 = YB1;
		m_YB2 = YB2;
		m_YB3 = YB3;
		m_Spd = Spd;

		// Ground height defaults to the stage's, but follows the start Y of a character parent.
		m_GroundY = StageRoot.Ground;
		if( Parent as wgObjCharacter )
		{
			m_GroundY = ((wgObjCharacter)Parent).m_StartPos.y;
		}
	}

	public override void _Init()
	{
		base._Init();

		m_ParticleSystem = GetComponent<ParticleSystem>();
	}

	public override void _Step()
	{
		m_UpdateFrame++;
		AnmSetChk( m_AnmNum );
		m_LifeTime += 1.0f / 60;
		if( !m_ParticleSystem.loop && m_LifeTime > m_ParticleSystem.duration )
		{
			Release();
		}
	}

	public override void Update()
	{
		if( isInit )
		{
			m_ParticleSystem.playbackSpeed = m_UpdateFrame / 60.0f / Time.deltaTime;
			m_UpdateFrame = 0;
		}
	}
}
