/*
 * Bobs the object by 2 on its local y with a sine wave. The phase advances 1/120 per frame and
 * wraps in [0,1), giving one cycle every 120 frames. m_TimerOfs shifts the phase so that objects
 * bob out of step.
 */
using UnityEngine;
using Steamworks;

public class wgObjEnSt5TrainSub : wgObjEnemy
{
    private float m_Timer;
    public float m_TimerOfs;

    public override void _Init()
    {
        base._Init();
    }
    public override void _Step()
    {
        m_Timer += 1.0f / 120.0f;
        m_Timer -= (int)m_Timer;
        transform.SetLocalPosY(Mathf.Sin(2.0f * Mathf.PI * (m_Timer + m_TimerOfs)) * 2.0f);
    }
}
