/*
 * Connecting piece of the stage 6 boss: each frame it sits on the line between two offset anchors,
 * at fraction m_Par from start to end (0.5 is the midpoint). It copies its parent's damage flash,
 * hit position and other flash state so it flashes with the parent. Only X and Y are set; Z stays
 * as placed.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossHip : wgObjEnemy
{
    public Transform            m_StartTransform = null;
    public Vector3              m_StartOfset = Vector3.zero;
    public wgObjBase            m_EndTransform = null;
    public Vector3              m_EndOfset = Vector3.zero;
    public float                m_Par = 0.0f;
    public wgObjEnemy           m_Parent = null;

    //----------------------------------------------------------------
    public override void _Init()
    {
        base._Init();
    }

    //----------------------------------------------------------------
    public override void _Step()
    {
        // Position updates stop while the parent's step is cancelled.
        if( m_Parent.m_StepCancel == true ) return;

        Vector3 st = m_StartTransform.position + m_StartOfset;
        Vector3 ed = m_EndTransform.transform.position + m_EndOfset;
        Vector3 ns = Vector3.Lerp( st, ed, m_Par );

        transform.SetPosX( ns.x );
        transform.SetPosY( ns.y );
    }

    //================================================================
    public override void _PostStep()
    {
        if( m_Parent )
        {
            m_DmgFlash = m_Parent.m_DmgFlash;
            m_DmgPosWld = m_Parent.m_DmgPosWld;
            m_DyingFlash = m_Parent.m_DyingFlash;
            m_Shibire = m_Parent.m_Shibire;
            m_ShibireFlash = m_Parent.m_ShibireFlash;
        }
        base._PostStep();
    }
};
