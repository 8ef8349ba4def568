/*
 * Draws one segment of a boss arm. Each frame it is placed at the parent arm's position, plus a
 * fixed offset, plus a share (m_LinerPar) of how far the parent's trailing point lags. Segments
 * with different shares therefore bend into a curve behind the arm; for example, a lag of 10 units
 * with m_LinerPar 0.5 shifts the segment 5 units.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossArmSub : wgObjEnemy
{
    public wgObjEnSt6BossArmBase    m_Parent = null;
    public Vector3                  m_Ofset = Vector3.zero;
    public float                    m_LinerPar;

    float   m_Timer = 0;
    float   m_LocalZ = 0.0f;

    //================================================================
    public override void _Init()
    {
        base._Init();
        // The depth set in the scene is kept as an offset from the parent's Z.
        m_LocalZ = transform.localPosition.z;
    }

    //================================================================
    public override void _Step()
    {
        if( m_Parent )
        {
            {
                Vector3 tgt = transform.position;
                Vector3 ofs = (m_Ofset + (m_Parent.m_Offset - m_Parent.transform.position) * m_LinerPar);
                // Scaling X by the parent's local scale mirrors the offset when the arm is
                // flipped.
                ofs.x *= m_Parent.transform.localScale.x;
                tgt = m_Parent.transform.position + ofs;

                transform.SetPosX( tgt.x );
                transform.SetPosY( tgt.y );
                transform.SetPosZ( m_Parent.transform.position.z + m_LocalZ );
            }
            // The segment is shown only while the parent's sprite number is non-zero.
            m_SpriteRenderer.enabled = m_Parent.m_SpriteRenderer.m_SpriteNum != 0;
        }
    }
};
