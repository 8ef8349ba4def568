/*
 * Scrolls three cloud texture layers sideways at independent speeds. Each step every offset gains
 * its speed / 1024 and wraps, then all three are written to the _TexA, _TexB and _TexC offsets of
 * the renderer's material.
 */
using UnityEngine;

public class wgObjEnSt7Cloud : wgObjEffect {

    //--------------------------------------------------------------------------
    public float m_ScrollSpdAX;
    public float m_ScrollSpdBX;
    public float m_ScrollSpdCX;
    //----
    private float m_ScrollAX;
    private float m_ScrollBX;
    private float m_ScrollCX;
    //----
    private MeshRenderer m_MeshRenderer;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        // The renderer is cached here, so _Init must run before the first _Step.
        m_MeshRenderer = GetComponent<MeshRenderer>();
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        //----
        m_ScrollAX += m_ScrollSpdAX / 1024.0f;
        // Each offset is wrapped back by one whole texture width once it leaves [-1, 1]. For
        // example, 1.001 becomes 0.001.
        if (m_ScrollAX < -1.0f) {
            m_ScrollAX += 1.0f;
        }
        if (m_ScrollAX > 1.0f) {
            m_ScrollAX -= 1.0f;
        }
        //----
        m_ScrollBX += m_ScrollSpdBX / 1024.0f;
        if (m_ScrollBX < -1.0f) {
            m_ScrollBX += 1.0f;
        }
        if (m_ScrollBX > 1.0f) {
            m_ScrollBX -= 1.0f;
        }
        //----
        m_ScrollCX += m_ScrollSpdCX / 1024.0f;
        if (m_ScrollCX < -1.0f) {
            m_ScrollCX += 1.0f;
        }
        if (m_ScrollCX > 1.0f) {
            m_ScrollCX -= 1.0f;
        }

        //----
        m_MeshRenderer.material.SetTextureOffset("_TexA", new Vector2(m_ScrollAX, 0.0f));
        m_MeshRenderer.material.SetTextureOffset("_TexB", new Vector2(m_ScrollBX, 0.0f));
        m_MeshRenderer.material.SetTextureOffset("_TexC", new Vector2(m_ScrollCX, 0.0f));
    }
    //--------------------------------------------------------------------------
}
