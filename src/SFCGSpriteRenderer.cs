/*
 * Builds the object's mesh from one sprite of an assigned sprite array and pushes effect values
 * into its material, also while in edit mode. LateUpdate compares each public input with a cached
 * old value. It rebuilds the mesh or sets material properties only when something has changed.
 * OnEnable resets those caches and calls LateUpdate at once, so the current state is applied. Each
 * rebuilt mesh replaces and destroys the previous shared mesh, and OnDisable swaps in an empty
 * one.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class SFCGSpriteRenderer : MonoBehaviour
{
	public SFCGSpriteArray m_SpriteArray;
	public int m_SpriteNum;
    /// <summary>
    /// A cached index of -1 can never match a valid index, so the first check after a reset always
    /// rebuilds.
    /// </summary>
    private int m_OldSpriteNum = -1;
	
    public bool m_HRev = false;
	private bool m_OldHRev;
	
    public int m_Atb = 0;
    private int m_OldAtb = -1;
	public int m_AtbBank = 0;
    private int m_OldAtbBank = -1;
	
    public float m_Dmg = 0;
    private float m_OldDmg;
    public float m_Dying = 0;
    private float m_OldDying;
    
    public float m_Shibire = 0;
    private float m_OldShibire;
    
    /// <summary>
    /// Sent to the material only when damage, shibire or dying changes, so moving it alone has no
    /// visible effect.
    /// </summary>
    [System.NonSerialized]
    public Vector3 m_DmgPos = new Vector3(0,0,10000);
	
    /// <summary>
    /// Added to m_SpriteNum to get the drawn index, so sprite 3 with offset 2 draws sprite 5.
    /// </summary>
    public int m_SpriteNumOfs = 0;
	
    [System.NonSerialized]
    public Renderer	m_Renderer;
	
	public SFCGSpriteRenderer()
	{
	}

	public void OnEnable()
	{
        m_Renderer = GetComponent<Renderer>();
		// Resetting the caches makes the LateUpdate call below rebuild the mesh right away.
		m_OldSpriteNum = -1;
		m_OldDmg = 0;
        m_OldDying = 0;
		m_OldAtb = 0;
		m_OldAtbBank = 0;
		LateUpdate();
	}
	
    void Awake()
    {
	}
	
	void Start()
	{
	}

    void OnDestroy()
    {
        // The generated mesh and the per-object material instance belong to this component and are
        // destroyed with it.
        DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
        DestroyImmediate(GetComponent<MeshRenderer>().material);
    }
	void OnDisable()
	{
		Mesh mesh = new Mesh();
        if (GetComponent<MeshFilter>().sharedMesh)
        {
            DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
        }
        GetComponent<MeshFilter>().sharedMesh = mesh;
    }
	public void LateUpdate(){

        if (m_SpriteArray != null)
        {
            int sprite_num = m_SpriteNum + m_SpriteNumOfs;
            // An out-of-range index leaves the current mesh in place, but the material updates
            // below still run.
            if (sprite_num >= 0 && sprite_num < m_SpriteArray.mSprites.Length)
            {
                if (m_OldSpriteNum != sprite_num || m_OldHRev != m_HRev)
                {
                    m_OldSpriteNum = sprite_num;
                    m_OldHRev = m_HRev;

                    SFCGSprite sprite = m_SpriteArray.mSprites[sprite_num];
                    
                    Mesh mesh = new Mesh();
            		mesh.vertices = m_HRev == false ? sprite.Vtx : sprite.VtxHRev;
            		mesh.uv = sprite.UV;
            		mesh.triangles = sprite.Idx;
            		
                    // Destroying the old mesh before assigning the new one keeps each rebuild from
                    // leaking a mesh.
                    if (GetComponent<MeshFilter>().sharedMesh)
                    {
						DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
					}
                    GetComponent<MeshFilter>().sharedMesh = mesh;
                }
            }
            
            if (m_OldDmg != m_Dmg || m_OldShibire != m_Shibire || m_OldDying != m_Dying)
            {
                m_OldDmg = m_Dmg;
                m_OldShibire = m_Shibire;
                m_OldDying = m_Dying;

                // Renderer.material creates a per-renderer copy on first access, so these values
                // affect only this object.
                m_Renderer.material.SetFloat("_Dmg", m_Dmg);
                m_Renderer.material.SetVector("_DmgPos", m_DmgPos);
                m_Renderer.material.SetFloat("_Dying", m_Dying);
                m_Renderer.material.SetFloat("_Shibire", m_Shibire);
            }
            
            // A change in either value resends both.
            if (m_OldAtb != m_Atb || m_OldAtbBank != m_AtbBank)
            {
                m_OldAtb = m_Atb;
                m_Renderer.material.SetInt("_Atb", m_Atb);			// 半透明フラグ
                m_OldAtbBank = m_AtbBank;
                m_Renderer.material.SetInt("_AtbBank", m_AtbBank);	// 半透明モード
            }
		}
	}

	void OnValidate(){
	}
}
