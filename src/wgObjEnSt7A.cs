//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東- 第7エリア
//////////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Linq;

//--------------------------------------------------
// 北東第7エリアボス1・2体目
public class wgObjEnSt7A : wgObjEnemy {
	public int		m_CurveIndex;

	private Vector3	m_CurveStartPos;
	private Vector3	m_StartLocalCenterPos;
	private Vector3	m_StartOfsPos;

	private float	m_XYure;
	/// <summary>
	/// Distance moved along the curve per frame. _StepMove1 lowers it from 5 by 0.05 per frame, and
	/// _StepMove2 raises it by 0.01 per frame up to 3.
	/// </summary>
	private float	m_CurveSpd = 5.0f;

	private HermiteCurveTrace	m_CurveTrace = new HermiteCurveTrace();

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7A() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();

		// The path is chosen by the w component of m_Yobi cast to int, and its first point becomes
		// the spawn position.
		HermiteCurve	curve = HermiteCurveList.GetCurve((int)m_Yobi.w);
		m_CurveTrace.Init(curve);
		m_CurveStartPos = curve.GetPointAt(0);	// 通り道の開始位置取得
		m_StartOfsPos = transform.position;		// 配置時のOFSポジ
		// Zeroing world X and Y before reading localPosition gives the local-space point of the
		// world origin. _MoveSub adds every curve point and m_Yobi's x and y to this point.
		transform.SetPosX(0);
		transform.SetPosY(0);
		m_StartLocalCenterPos = transform.localPosition;

		transform.SetPosX(m_CurveStartPos.x);	// 開始位置へ移動
		transform.SetPosY(m_CurveStartPos.y);	// 開始位置へ移動
	}

    //--------------------------------------------------
    // 加算
    public override void _Step() {
		// Table index equals step number: 0 init, 1 boss start (empty here), 2 damage, 3 common, 4
		// decelerating move, 5 accelerating move.
		StepDelegate[] tbl =
		{
			StepInit, _StepBossStart, StepDamage, StepCommon,
			_StepMove1, _StepMove2,
		};
		Step0TblJumpEnemy(tbl);
	}

	// 発光開始
	private void _StepBossStart() {
	}

	// 移動
	private void _StepMove1() {
		Vector3 pos = m_CurveTrace.GetNextPosition(m_CurveSpd);
		_MoveSub(pos);

		m_CurveSpd -= 0.05f;	// 速度低下
		// Starting at 5.0 and losing 0.05 per frame, the speed reaches 0.25 after about 95 frames.
		// Anm2 is set only if the enemy is still above y -50 at that moment.
		if(m_CurveSpd <= 0.25f) {
			if(transform.position.y > -50) {
				SetAtb(AtbBit.Anm2);
			}
			Step0Inc();
		}
	}
	
	// 移動
	private void _StepMove2() {
		Vector3 pos = m_CurveTrace.GetNextPosition(m_CurveSpd);
		_MoveSub(pos);

		if(m_CurveSpd < 3.0f) {
			m_CurveSpd += 0.01f;		// 速度加算
		}
	}

	// 移動処理
	private void _MoveSub(Vector3 TgtPos) {
		// Release does not return here, so the position and tilt below are still updated on that
		// frame.
		if(m_CurveTrace.GetPercent() >= 1.0f) {
			Release();
		}
		// カーブ後半はエフェクト出現(Anm2)ビットをビットオフしておく
		if(m_CurveTrace.GetPercent() >= 0.75f) {
			ResetAtb(AtbBit.Anm2);
			// In the last quarter of the curve, the object is also released once its world
			// position leaves the box from -250 to 250 in x and from -150 to 150 in y.
			if(transform.position.x > 250) {
				Release();
			}
			if(transform.position.x < -250) {
				Release();
			}
			if(transform.position.y > 150) {
				Release();
			}
			if(transform.position.y < -150) {
				Release();
			}
		}
		float OldPosX = transform.localPosition.x;
		transform.SetLocalPosX(TgtPos.x + m_StartLocalCenterPos.x + m_Yobi.x);
		transform.SetLocalPosY(TgtPos.y + m_StartLocalCenterPos.y + m_Yobi.y);
		float DiffPosX = transform.localPosition.x - OldPosX;

		// 更新した差分は常にどこかへかたむく
		m_XYure += Mathf.Min(1.0f, Mathf.Abs(DiffPosX)) * Mathf.Sign(DiffPosX);
		m_XYure = Mathf.Max(-8, m_XYure);
		m_XYure = Mathf.Min(8, m_XYure);
		// 0に向けてかたむきを直す補正
		if(m_XYure < 0) {
			m_XYure += 0.5f;
			if(m_XYure > 0) {m_XYure = 0;}
		}
		if(m_XYure > 0) {
			m_XYure -= 0.5f;
			if(m_XYure < 0) {m_XYure = 0;}
		}
		// Anm3ビットが立っていたら以下実行しない
		if(ChkAtb(AtbBit.Anm3)) {return;}
		// 左かたむき
		if(m_XYure <= -5) {
			if(transform.position.y < -50) {
				ResetAtb(AtbBit.Anm2);
			}
			AnmSetChk(6);
			return;
		}
		// 右かたむき
		if(m_XYure >= 5) {
			if(transform.position.y < -50) {
				ResetAtb(AtbBit.Anm2);
			}
			AnmSetChk(5);
			return;
		}
		// 正面
		AnmSetChk(4);
	}
}
