//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//--------------------------------------------------
//北東第7エリア雲3体目（風船の袋）の子
public class wgObjEnSt7BSub : wgObjEnemy {

    /// <summary>
    /// Enemy whose position this follows. When this object dies, that enemy is forced into step 3.
    /// </summary>
    public wgObjEnemy m_ParentEnemy;

    /// <summary>
    /// HP per balloon. _Init sets total HP to this times the balloon count, so 5 balloons give 20.
    /// </summary>
    private const int BalloonHP = 4;
    public Vector3 m_LocalPos;
    /// <summary>
    /// Balloons still alive. It selects row BalloonCount-1 of OfsTbl, the layout the remaining
    /// balloons ease toward.
    /// </summary>
    private int BalloonCount;

    //position Array for each balloon
    public static readonly Vector2[][] OfsTbl =
	{
		new Vector2[]{new Vector2( 0, 5),new Vector2(10, 2),new Vector2(- 9,-1), new Vector2(10,- 6),new Vector2( 1,-14)},
        new Vector2[]{new Vector2(-4, 3),new Vector2(10, 2),new Vector2(- 9,-1), new Vector2(10,- 6),new Vector2( 1,-14)},
        new Vector2[]{new Vector2( 0, 8),new Vector2(13, 1),new Vector2(- 9,-1), new Vector2(10,- 6),new Vector2( 1,-14)},
        new Vector2[]{new Vector2( 1, 8),new Vector2(15, 6),new Vector2(-11,-2), new Vector2(10,- 6),new Vector2( 1,-14)},
        new Vector2[]{new Vector2( 1, 9),new Vector2(16, 6),new Vector2(-14,-2), new Vector2(12,- 6),new Vector2( 1,-14)},
	};

    /// <summary>
    /// Per-balloon data. The sprite and spin speed come from serialized data; the timer, base
    /// position and dead flag exist only at runtime.
    /// </summary>
    [System.Serializable]
    public class Balloon
    {
        public SFCGSpriteRenderer m_Sprite;
        public float m_RotSpd;
        [System.NonSerialized]
        public float m_RotTimer;
        [System.NonSerialized]
        public Vector3 m_StartPos;
        [System.NonSerialized]
        public bool m_isDead;

        //Deadする事ができればtrueを返す
        public bool GoDead(wgObjEnemy ParentEnemy)
        {
            // Returns false on a repeat call, so each balloon pops once and the caller decrements
            // BalloonCount only once per balloon.
            if(m_isDead) 
                return false;
            m_isDead = true;

            m_Sprite.enabled = false;

            //SFCGSpriteRendererをDoKill()やDoPop()で消してはならない

            GameObject obj = ParentEnemy.ObjGen("ObjEffNew"
                , ParentEnemy.transform.position + m_StartPos
                , 0);
            wgObjEffNew eff = obj.GetComponent<wgObjEffNew>();
            eff.SetPram(ParentEnemy,0, new Vector3(0, 1,0), Vector3.zero
                , 124, 0, 0, 0);
            return true;
        }
    }
    /// <summary>
    /// Every entry needs its sprite assigned, because _Init reads it. The length must not exceed 5,
    /// since OfsTbl rows hold five offsets and are indexed both by balloon and by count.
    /// </summary>
    public Balloon[] m_Balloon = new Balloon[5];

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7BSub() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {

        base._Init();
        // This local position is later added to the parent enemy's world position as the follow
        // offset.
        m_LocalPos = transform.localPosition;
        // Detaching lets _StepMove ease the object toward the parent instead of being carried
        // rigidly.
        transform.parent = null;

        BalloonCount = m_Balloon.Length;
        m_HP = BalloonHP * BalloonCount;

        for(int i = 0; i<m_Balloon.Length; ++i){
            m_Balloon[i].m_StartPos = m_Balloon[i].m_Sprite.transform.localPosition;
        }
    }

    //--------------------------------------------------
    // 加算
    public override void _Step() {
        // Table index equals step number: 0 init, 1 common, 2 damage, 3 dead, 4 follow, 5 float
        // away.
        StepDelegate[] tbl ={
            StepInit, StepCommon, StepDamage,_StepDead,
            _StepMove,_StepUp
        };
        Step0TblJumpEnemy(tbl);

        for (int i = 0; i < m_Balloon.Length; ++i)
        {
            var b = m_Balloon[i];
            if (!b.m_isDead)
            {
                // Live balloons take the body's current material each frame, so damage flashes on
                // the body show on them too.
                b.m_Sprite.m_Renderer.material = m_SpriteRenderer.m_Renderer.material;
            }
        }

        for(int i = 0; i<m_Balloon.Length; ++i){
            Balloon b = m_Balloon[i];
            if(BalloonCount > 0){
                // Each frame the base position moves 10% toward the layout for the current alive
                // count, so the survivors regroup smoothly after a pop.
                b.m_StartPos.x = Mathf.Lerp(b.m_StartPos.x, OfsTbl[BalloonCount - 1][i].x, 0.1f);
                b.m_StartPos.y = Mathf.Lerp(b.m_StartPos.y, OfsTbl[BalloonCount - 1][i].y, 0.1f);
            }

            Vector3 localPos = b.m_StartPos;
            // The timer wraps within 0 to 1 at m_RotSpd/100 per frame, and each balloon circles an
            // ellipse of radius 0.5 across and 1.5 up and down.
            b.m_RotTimer += b.m_RotSpd * 1.0f / 100.0f;

            b.m_RotTimer = b.m_RotTimer - (int)b.m_RotTimer;

            localPos.x += Mathf.Cos(b.m_RotTimer * 2 * Mathf.PI) * 0.5f;
            localPos.y += Mathf.Sin(b.m_RotTimer * 2 * Mathf.PI) * 1.5f;

            b.m_Sprite.transform.localPosition = localPos;
            
            // Rounded to whole units after the wobble is applied.
            b.m_Sprite.transform.SetLocalPosX(Mathf.RoundToInt(b.m_Sprite.transform.localPosition.x));
            b.m_Sprite.transform.SetLocalPosY(Mathf.RoundToInt(b.m_Sprite.transform.localPosition.y));

            // Balloon i pops once HP is 4·i or less. With 20 HP, balloon 4 pops at 16 and balloon
            // 0 at 0.
            if ( m_HP <= i * 4)
            {
                if (b.GoDead(this))
                {
                    BalloonCount--;

                    SoundManager.StartSound(16495);
                }
            }
        }
    }

    //親を追従
    private void _StepMove()
    {
        // Each frame closes 10% of the gap to the parent's position plus the captured offset.
        transform.position = Vector3.Lerp(transform.position, m_ParentEnemy.transform.position + m_LocalPos, 0.1f);

        // When the parent reaches its step 3, this object stops following and floats away.
        if(m_ParentEnemy.Step0() == 3)
        {
            transform.parent = null;
            Step0Set(5);
        }
    }
    /// <summary>
    /// On death this object floats away. If the parent is not already in step 3, its m_Shibire is
    /// zeroed and it is forced into step 3, so losing the balloons brings the parent down.
    /// </summary>
    private void _StepDead()
    {
        transform.parent = null;
        Step0Set(5);
        if(m_ParentEnemy.Step0() != 3)
        {
            m_ParentEnemy.m_Shibire = 0;
            m_ParentEnemy.Step0Set(3);
        }
    }
    private void _StepUp()
    {
        AnmSetChk(3);
        // Upward speed grows by 0.05 per frame, and the object is released once it passes y 180.
        m_Spd.y += 0.05f;
        transform.AddPosY(m_Spd.y);

        if(transform.position.y > 180)
        {
            Release();
        }
    }
}
