/*
 * Head part of the stage 6 boss: it hangs from a parent transform with a lagging, distance-limited
 * follow and turns its sprite toward the nearest player. It copies the body's m_DyingFlash,
 * m_Shibire and m_ShibireFlash. Its death calls StartDamage and StartHakyou on the body, which
 * widens and speeds the sway and raises the attack tick rate.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossHeadA : wgObjEnemy
{
    public wgObjEnSt6Boss       m_St6Boss = null;
    public wgObjEnSt6BossHeadB  m_HeadB = null;
    Vector3     m_PlPos = new Vector3();
    float       m_TgtAgl = 0;
    public bool m_EnableX = true;
    public bool m_EnableY = true;

    public Transform    m_ParentTransform = null;
    public Vector3      m_Ofset = Vector3.zero;
    public float        m_Rad = 0.0f;
    public float        m_Par = 0.0f;
    float               m_Timer = 0;

    //================================================================
    public override void _Init()
    {
        base._Init();
    }

    //================================================================
    public override void _Step()
    {
        StepDelegate[] func_tbl = { StepInit
                                    , StepStrike
                                    , StepDamage
                                    , StepDead
                                    , _StepMove
                                  };
        Step0TblJumpEnemy(func_tbl);

        //----------------
        Vector3 tgt = transform.position;
        // The anchor is the parent position plus m_Ofset; the head moves m_Par of the way toward
        // it each frame and is kept within m_Rad of it.
        Vector3 pgt = m_ParentTransform.position + m_Ofset;
        tgt = Vector3.Lerp( tgt, pgt, m_Par );
        Vector3 ofs = tgt - pgt;
        if( ofs.magnitude > m_Rad )
        {
            tgt = pgt + ofs.normalized * m_Rad;
        }

        //----------------
        transform.SetPosX( tgt.x );
        transform.SetPosY( tgt.y );

        // Turning off an axis pins it to the anchor instead of the lagged position.
        if( m_EnableX==false )
        {
            transform.SetPosX( pgt.x );
        }
        if( m_EnableY==false )
        {
            transform.SetPosY( pgt.y );
        }
    }

    //================================================================
    public override void _PostStep()
    {
        if( m_St6Boss )
        {
            m_DyingFlash = m_St6Boss.m_DyingFlash;
            m_Shibire = m_St6Boss.m_Shibire;
            m_ShibireFlash = m_St6Boss.m_ShibireFlash;
        }
        base._PostStep();
    }

    //================================================================
    void _StepMove()
    {
        if( m_HeadB == null )
        {
            // Once HeadB is destroyed, this head has its Shot and Bomb attributes cleared each
            // frame.
            ResetAtb( AtbBit.Shot );
            ResetAtb( AtbBit.Bomb );
        }
        var pl = GetNearPlayerX();
        if( pl!=null && ChkAtb(AtbBit.Dead)==false )
        {
            m_PlPos = pl.transform.position;
            float tgtagl = pl.transform.position.x - transform.position.x;
            // The X gap to the player is smoothed by 10% per frame. A gap of 70 gives 70/32 ≈
            // 2.19, which rounds to 2 and is clamped to [-3,3], so animation 9 is chosen from the
            // range 4 to 10. The Clear attribute forces the centre frame, 7.
            m_TgtAgl = Mathf.Lerp( m_TgtAgl, tgtagl, 0.1f );
            if( ChkAtb( AtbBit.Clear ) )
            {
                m_TgtAgl = 0;
            }
            tgtagl = Mathf.Round(m_TgtAgl / 32f );
            tgtagl = Mathf.Max( tgtagl, -3 );
            tgtagl = Mathf.Min( tgtagl, 3 );
            AnmSetChk( (int)tgtagl + 7 );
        }
    }

    //----------------------------------------------------------------
    public override void GoDead()
    {
        m_St6Boss.StartDamage();
        m_St6Boss.StartHakyou();
        base.GoDead();
    }
};
