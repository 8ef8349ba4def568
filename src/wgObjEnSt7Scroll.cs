/*
 * Moves by m_ScrollSpd each step. When looping is on, the position is stepped back by
 * m_ScrollSpdMax on any axis that has passed it, so the object scroll repeats.
 */
using UnityEngine;

public class wgObjEnSt7Scroll : wgObjEnemy {

    //--------------------------------------------------------------------------
    public Vector3 m_ScrollSpd;
    public Vector3 m_ScrollSpdMax;
    public bool m_isLoop = true;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();

    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        transform.AddPosX(m_ScrollSpd.x);
        transform.AddPosY(m_ScrollSpd.y);

        if (m_isLoop) {
            Vector3 _v0 = transform.position;

            // Only passing the positive limit is checked, with at most one step back per axis each
            // frame. For example, a limit of 256 and an x of 257 give 1.
            if (_v0.x > m_ScrollSpdMax.x) {
                transform.AddPosX(-m_ScrollSpdMax.x);
            }
            // This reads the position after the x correction, but only the y check uses it.
            if (transform.position.y > m_ScrollSpdMax.y) {
                transform.AddPosY(-m_ScrollSpdMax.y);
            }
        }
        //----

    }
}
