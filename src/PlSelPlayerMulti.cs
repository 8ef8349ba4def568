/*
 * Drives one player's slot on the multiplayer character select screen, with m_Index choosing the
 * slot and indexing UOfs, so it must be 0 to 3. The chosen character and each character's color
 * live in the static PlayerSelectMulti arrays, reached through PlayerIndex, GetPlayerColor and
 * SetPlayerColor. Update runs a small state machine. Wait reads the pad for character and color
 * changes, FadeInit and FadeMove cross-fade old and new characters over 20 frames, and Submit or
 * Cancel freeze the slot. The owner switches states with SetStepWait, SetStepCancel and Disable,
 * and polls isSubmit.
 */
using UnityEngine;

public class PlSelPlayerMulti : MonoBehaviour
{
    private Pad m_Pad;
    public int m_Index;
    public GameObject m_MainObject;
    public MeshRenderer[] m_Main;
    public MeshRenderer[] m_Shadow;
    public SFCGSpriteRenderer[] m_ChrName;
    public SFCGSpriteRenderer m_PlayerNum;
    public SFCGSpriteRenderer m_PlayerCurL;
    public SFCGSpriteRenderer m_PlayerCurR;
    public SFCGSpriteRenderer m_ColorCol;
    public SFCGSpriteRenderer m_ColorNum;
    private int m_PlayerIndexOld;
    /// <summary>
    /// Holds each main renderer's original _MainTex_ST, cached in Start. It is the base for shadow
    /// offsets and the slide animation.
    /// </summary>
    private Vector4[] m_TexCoord = new Vector4 [ 4 ];
    /// <summary>
    /// Holds the shadow's horizontal texture offset for each player slot. Its sign is flipped to
    /// follow each renderer's mirrored x scale.
    /// </summary>
    private static float[] UOfs =new float []  {
        0.025f ,
        -0.025f ,
        0.05f ,
        -0.05f
    };
    private float m_Fade;
    /// <summary>
    /// Slide direction: 1 when the character index went down, -1 when it went up.
    /// </summary>
    private float m_Sign;
    private Step m_Step;
    /// <summary>
    /// Counts frames at 60 per second and wraps at 256; its low bits drive blinking.
    /// </summary>
    private float m_Timer;

    public void SetStepWait()
    {
        m_Step = Step . Wait;
    }
    public void SetStepCancel()
    {
        m_Step = Step . Cancel;
    }
    private int GetPlayerColor(int ChrIdx)
    {
        return PlayerSelectMulti . m_ColIndex [ m_Index ] [ ChrIdx ];
    }
    private void SetPlayerColor(int ChrIdx, int Val)
    {
        PlayerSelectMulti . m_ColIndex [ m_Index ] [ ChrIdx ] = Val;
    }
    private int PlayerIndex
    {
        get
        {
            return PlayerSelectMulti . m_ChrIndex [ m_Index ];
        }
        set
        {
            PlayerSelectMulti . m_ChrIndex [ m_Index ] = value;
        }
    }
    private void Start()
    {
        m_Pad = new Pad();
        // Arrays must hold four entries. All characters and names start hidden, and only the
        // current PlayerIndex is shown after the loop.
        for(int i = 0;i < 4;i ++)
        {
            m_Main [ i ] . enabled = false;
            m_Main [ i ] . material.SetFloat("_MaskRev", 0.0f);
            m_Main [ i ] . material.SetFloat("_MaskVal", 1.0f);
            m_TexCoord [ i ] = m_Main [ i ] . material.GetVector("_MainTex_ST");
            m_Shadow [ i ] . enabled = false;
            m_Shadow [ i ] . material.SetFloat("_Atb", 0f);
            m_Shadow [ i ] . material.SetFloat("_AtbBank", 1f);
            m_Shadow [ i ] . material.SetFloat("_MaskRev", 0.0f);
            m_Shadow [ i ] . material.SetFloat("_MaskVal", 1.0f);
            // Following the tiling/offset layout of _ST, this shifts the shadow's U offset by the
            // slot's UOfs and its V offset by -0.025.
            Vector4 temp = m_TexCoord [ i ] + new Vector4(0.0f, 0.0f, UOfs [ m_Index ] * Mathf.Sign(m_Shadow [ i ] . transform . localScale . x), -0.025f);
            m_Shadow [ i ] . material.SetVector("_MainTex_ST", temp);
            m_PlayerNum . m_SpriteNum = 32 + m_Index;
            m_ChrName [ i ] . gameObject.SetActive(false);
        }
        m_Main [ PlayerIndex ].  enabled = true;
        m_Shadow [ PlayerIndex ] . enabled = true;
        m_ChrName [ PlayerIndex ] . gameObject . SetActive(true);
    }
    private void Update()
    {
        // Frame units keep the blink bit tests framerate-independent. The wrap keeps the int cast
        // small.
        m_Timer += Time.deltaTime * 60.0f;
        if(m_Timer > 256.0f)
        {    
            m_Timer -= 256.0f;
        }
        m_Pad.Update(m_Index, false);
        // Shadow offsets are reapplied every frame, so a flip in a renderer's x scale sign takes
        // effect at once.
        for(int i = 0;i < 4;i ++)
        {
            Vector4 texcoord = m_TexCoord[i];
            float x = 0;
            float y = 0;
            float w = UOfs[m_Index];
            Vector3 temp =  m_Shadow[i].transform.localScale;
            Vector4 view = texcoord + new Vector4(x, y, w * Mathf.Sign(temp.x), -0.025f);
            m_Shadow[i].material.SetVector("_MainTex_ST", view);
        }
        switch(m_Step)
        {
        case Step.Init:
            m_Main [ PlayerIndex ] . material.SetFloat 
                (
                    "_Atb", 
                    (float)(GetPlayerColor(PlayerIndex) * 2)
                );
            m_ColorCol . m_SpriteNum = 13;
            break;
        case Step.Wait:
            m_PlayerCurL . enabled = false;
            m_PlayerCurR . enabled = false;
            // Bit 8 toggles every 8 frames, so the arrows blink at about 3.75 Hz at 60 fps. The
            // left arrow hides at index 0 and the right at index 3.
            if(((int)m_Timer & 8) == 0)
            {
                if(PlayerIndex != 0)
                {
                    m_PlayerCurL . enabled = true;
                }
                if(PlayerIndex != 3)
                {
                    m_PlayerCurR . enabled = true;
                }
            }
            bool demosub = false;
            // Slot 0 also accepts Unity's Submit button. GetButton is true while the button is
            // held, not only on the press frame.
            if(m_Index == 0 && Input.GetButton("Submit"))
            {
                demosub = true;
            }
            // Either trigger bit in 0x090 confirms the current character and color.
            if((m_Pad . GetTrg() & 0x090) != 0 || demosub)
            {
                SoundManager.StartSound(16389);
                m_Step = Step.Submit;
            }
            else
            {
                // Moves one character within 0..3 and remembers the old index for the cross-fade.
                // Returning skips color handling this frame.
                if((m_Pad . GetTrg() & 0x001) != 0)
                {
                    m_PlayerIndexOld = PlayerIndex;
                    if(PlayerIndex > 0)
                    {
                        SoundManager.StartSound(16388);
                        PlayerIndex --;
                        m_Sign = 1.0f;
                        m_Step = Step.FadeInit;
                        return;
                    }
                }
                if((m_Pad.GetTrg() & 0x002) != 0)
                {
                    m_PlayerIndexOld = PlayerIndex;
                    if(PlayerIndex < 3)
                    {
                        SoundManager.StartSound(16388);
                        PlayerIndex ++;
                        m_Sign = -1f;
                        m_Step = Step.FadeInit;
                        return;
                    }
                }
                int ColorVal = GetPlayerColor(PlayerIndex);
                if((m_Pad.GetTrg() & 0x004) != 0)
                {
                    SoundManager.StartSound(16388);
                    ColorVal --;
                }
                if((m_Pad.GetTrg() & 0x008) != 0)
                {
                    SoundManager.StartSound(16388);
                    ColorVal ++;
                }
                // Takes the color count from save data for the character that ChrIndexTbl maps
                // this index to, shifted down by one.
                int Max = Common.m_SaveData 
                            . m_ColorMax 
                            [ ( int )PlayerSelectMulti.ChrIndexTbl [ PlayerIndex ] - 1 ];
                // Wraps both ways: with Max 4, 0 minus one gives 3 and 3 plus one gives 0.
                if(ColorVal < 0)
                {
                    ColorVal = Max - 1;
                }
                if(ColorVal >= Max)
                {
                    ColorVal = 0;
                }
                m_ColorNum . m_SpriteNum = ( 16 + ColorVal );
                m_ColorCol . m_SpriteNum = ( ((int)m_Timer & 8) != 0 ? 14 : 13 );
                // The material attribute is twice the color index, the same mapping used in Init
                // and FadeInit.
                m_Main [ PlayerIndex ] . material . SetFloat
                (
                    "_Atb", 
                    ( float )( ColorVal * 2 )
                ); 
                // Written back every Wait frame, even when unchanged, so the static table matches
                // what is shown.
                SetPlayerColor(PlayerIndex, ColorVal);
            }
            break;
        // Hides every character, then enables the new one with _MaskRev 0 and the old one with
        // _MaskRev 1. It falls into FadeMove in the same frame.
        case Step.FadeInit:
            m_Fade = 0.0f;
            m_Step = Step.FadeMove;
            int i;
            for(i = 0;i < 4;i ++)
            {
                m_Main [ i ] . enabled = false;
                m_ChrName [ i ] . gameObject.SetActive(false);
            }
            m_ChrName [ PlayerIndex ] . gameObject.SetActive(true);
            m_Main [ PlayerIndex ] . enabled = true;
            m_Main [ PlayerIndex ] . material.SetFloat("_MaskRev", 0.0f);
            m_Main [ PlayerIndex ] . material.SetFloat("_MaskVal", 0.0f);
            m_Main [ PlayerIndex ] . material.SetFloat
                (
                    "_Atb", 
                    ( float )( GetPlayerColor ( PlayerIndex ) * 2 )
                );
            m_Shadow [ PlayerIndex ] . enabled = true;
            m_Shadow [ PlayerIndex ] . material.SetFloat("_MaskRev", 0.0f);
            m_Shadow [ PlayerIndex ] . material.SetFloat("_MaskVal", 0.0f);
            m_Main [ m_PlayerIndexOld ] . enabled = true;
            m_Main [ m_PlayerIndexOld ] . material.SetFloat("_MaskRev", 1.0f);
            m_Main [ m_PlayerIndexOld ] . material.SetFloat("_MaskVal", 1.0f);
            m_Shadow [ m_PlayerIndexOld ] . enabled = true;
            m_Shadow [ m_PlayerIndexOld ] . material.SetFloat("_MaskRev", 1.0f);
            m_Shadow [ m_PlayerIndexOld ] . material.SetFloat("_MaskVal", 1.0f);
            goto case Step.FadeMove;
        case Step.FadeMove:
            // Adds 3 per second at 60 fps, so the cross-fade lasts 20 frames, about a third of a
            // second.
            m_Fade += Time.deltaTime * 60.0f / 20.0f;
            if(m_Fade >= 1.0f)
            {
                m_Fade = 1.0f;
                m_Step = Step.Wait;
            }
            Vector3 data = ( Vector3 )m_TexCoord[PlayerIndex];
            // The slide offset eases out as (1 - m_Fade)^2 * 0.1: 0.1 at the start, 0.025 halfway,
            // 0 at the end. It is signed by scale mirroring and by m_Sign.
            data.z = data.z + ((1.0f - m_Fade) 
                                * (1.0f - m_Fade) 
                                * 0.1f 
                                * Mathf.Sign(m_Main[PlayerIndex].transform.localScale.x) * m_Sign);
            m_Main [ PlayerIndex ] . material.SetVector("_MainTex_ST", ( Vector4 )data);
            m_Main [ PlayerIndex ] . material.SetFloat("_MaskVal", m_Fade);
            // Old and new sprites and shadows share m_Fade, so they finish together.
            m_Main [ m_PlayerIndexOld ] . material.SetFloat("_MaskVal", m_Fade);
            m_Shadow [ PlayerIndex ] . material.SetFloat("_MaskVal", m_Fade);
            m_Shadow [ m_PlayerIndexOld ] . material.SetFloat("_MaskVal", m_Fade);
            break;
        case Step.Submit:
            // The shadow attribute flips between 0 and 2 every two frames to flash the
            // confirmation.
            m_Shadow [ PlayerIndex ] . material.SetFloat
                (
                    "_Atb", 
                    (float)((int)m_Timer & 2)
                );
            m_PlayerCurL . enabled = false;
            m_PlayerCurR . enabled = false;
            m_ColorNum . enabled = false;
            m_ColorCol . enabled = false;
            break;
        case Step.Cancel:
            m_Shadow [ PlayerIndex ] . material.SetFloat("_Atb", 0f);
            m_PlayerCurL . enabled = false;
            m_PlayerCurR . enabled = false;
            m_ColorNum . enabled = false;
            m_ColorCol . enabled = false;
            break;
        }
    }

    public int GetColor()
    {
        return GetPlayerColor(PlayerIndex);
    }
    public int GetChrIndex()
    {
        return PlayerIndex;
    }
    public bool isSubmit()
    {
        return m_Step == Step.Submit;
    }
    /// <summary>
    /// Greys the player number with a 0.4 tint, hides the character object and disables this
    /// component so Update stops.
    /// </summary>
    public void Disable()
    {
        m_PlayerNum . m_SpriteNum = ( 32 + m_Index );
        m_PlayerNum . m_Renderer.material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 1.0f));
        m_MainObject.SetActive(false);
        this . enabled = false;
    }
		
	private enum Step
	{
		Init ,
		Wait ,
		FadeInit ,
		FadeMove ,
		Submit ,
		Cancel ,
	}
}
