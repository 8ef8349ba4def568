using UnityEngine;

/// <summary>
/// Object drawn by an SFCGSpriteRenderer: speed, acceleration, spare values and flips, and the
/// flashes that _PostStep pushes to the renderer. A spawner may set any of them before the first
/// update, so _Init keeps them.
/// </summary>
public class wgObjEffect : wgObjBase
{
	public Vector3 m_Spd;
	public Vector3 m_Acc;
	public Vector4 m_Yobi;		// 予備.

	public bool m_DFlagHRev;	// 表示の左右反転.
	public bool m_MFlagHRev;	// 移動の左右反転.
	public bool DFlagVRev { get; set; }

	public SFCGSpriteRenderer m_SpriteRenderer;

	public float m_DmgFlash;
	public Vector3 m_DmgPosWld;
	public float m_DyingFlash;
	public float m_ShibireFlash;

	int m_BrinkPtbBit;

	/// <summary>
	/// Setting it turns both the display and the movement; m_DFlagHRev alone turns only the
	/// display.
	/// </summary>
	public bool DFlagHRev
	{
		get { return m_DFlagHRev; }
		set { m_DFlagHRev = value; m_MFlagHRev = value; }
	}

	public override void _Init()
	{
		base._Init();
		if (!m_SpriteRenderer)
		{
			m_SpriteRenderer = GetComponent<SFCGSpriteRenderer>();
		}
	}

	public override void _PostStep()
	{
		base._PostStep();
		if (!m_SpriteRenderer)
		{
			return;
		}
		m_SpriteRenderer.m_Dmg = m_DmgFlash;
		m_SpriteRenderer.m_DmgPos = m_DmgPosWld;
		m_SpriteRenderer.m_Dying = m_DyingFlash;
		m_SpriteRenderer.m_Shibire = m_ShibireFlash;
		// The sprite is hidden while SystemTimer has any of the pattern bits set.
		if (m_BrinkPtbBit != 0)
		{
			m_SpriteRenderer.enabled = (GameMain.SystemTimer & m_BrinkPtbBit) == 0;
		}
	}

	public void ChangeMaterial(int Index)
	{
		m_SpriteRenderer.m_Renderer.material = GameMain.GetMaterial(Index);
		// Re-sends the sprite and flash values to the new material.
		m_SpriteRenderer.OnEnable();
	}

	public void ChangeSprite(int Index)
	{
		m_SpriteRenderer.m_SpriteArray = GameMain.GetSprite(Index);
		m_SpriteRenderer.OnEnable();
	}

	/// <summary>
	/// 0 stops the blinking and shows the sprite.
	/// </summary>
	public void SetBrinkPtbBit(int Bit)
	{
		m_BrinkPtbBit = Bit;
		m_SpriteRenderer.enabled = true;
	}
}
