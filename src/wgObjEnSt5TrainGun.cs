/*
 * Controls a gun set on a background object. Init stores HP and releases the gun if its m_Aria is
 * not beyond the current area index. The move step picks an animation by GunMode; the boss turret
 * also copies its dying value into its parent's material. The attack step advances once HP falls
 * below half. GoDead stamps a damage rectangle into the parent's SFCBG before the base death runs.
 */
using UnityEngine;
using Steamworks;

public class wgObjEnSt5TrainGun : wgObjEnemy
{
    public enum GunMode
    {
        ST5I,               // ST5 金剛針Ⅰ
        ST5Jx1,             // ST5 金剛針ⅠJ砲塔x1
        ST5Bossx1,          // Bos ボス針QZL-25
        ST5Bossx2,          // Bos ボス針QZL-25
        ST5Boss,            // Bos ボス針QZL-25 砲塔
    }

    public GunMode m_GunMode;
    public int m_Aria;

    private float m_HPBackup;


    public override void _Init()
    {
        base._Init();
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ _StepInit,
        /*1*/ StepStrike,
        /*2*/ StepDamage,
        /*3*/ StepDead,
        //
        /*4*/ _StepMove,
        /*5*/ StepCommon,
        /*6*/ _StepAttack,
        /*7*/ StepCommon
        };
        Step0TblJumpEnemy(StepTbl);
    }
    private void _StepInit()
    {
        StepInit();
        m_HPBackup = m_HP;
        if(m_Aria <= GameMain._GameMain.m_AriaIndex)
        {
            Release();
            return;
        }
    }
    private void _StepMove()
    {
        if(m_GunMode == GunMode.ST5I)
            AnmSetChk();
        else
        {
            if(m_GunMode == GunMode.ST5Jx1)
            {
                AnmSetChk(4);
            }
            if(m_GunMode == GunMode.ST5Bossx1)
            {
                AnmSetChk(5);
            }
            if(m_GunMode == GunMode.ST5Bossx2)
            {
                AnmSetChk(6);
            }
            if(m_GunMode == GunMode.ST5Boss)
            {
                GameObject tg = transform.parent.gameObject;
                MeshRenderer r = tg.GetComponent<MeshRenderer>();
                r.material.SetFloat("_Dying", m_SpriteRenderer.m_Dying);
                AnmSetChk(4);
            }
        }
    }
    private void _StepAttack()
    {
        AnmSetChk();

        // Half is measured against HP stored at init: with 40 stored, the step advances once HP is
        // below 20.
        if(m_HPBackup / 2 > m_HP)
        {
            Step0Inc();
        }
    }

    public override void GoDead()
    {
        if(m_GunMode == GunMode.ST5I)
        {
            GameObject tg = transform.parent.gameObject;
            SFCBG bg = tg.GetComponent<SFCBG>();
            // Local x is shifted by half the background width into pixel space, with y flipped. It
            // is moved back 20 to center a 48 by 48 patch, then masked down to a multiple of 8.
            // Example: x 30 on a 256-wide background gives 30 + 128 - 20 = 138, masked to 136.
            int x = ((int)(transform.localPosition.x + bg.m_rtIndex.width * 0.5f) - 20) & 0xfff8;
            int y = ((int)(-transform.localPosition.y + bg.m_rtIndex.height * 0.5f) - 20) & 0xfff8;
            bg.DamegeBlit(x, y, 48, 48);
        }
        else if(m_GunMode == GunMode.ST5Boss)
        {
            GameObject tg = transform.parent.gameObject;
            SFCBG bg = tg.GetComponent<SFCBG>();
            {
                int X = 0;
                int Y = 0;
                int SdW = 512;
                // The boss turret clears a strip 512 wide from the top, with DShibire as its
                // height.
                int SdH = DShibire;
                bg.DamegeBlit(X, Y, SdW, SdH);
            }
        }
        else    // ST5Jx1 or ST5Bossx1 or ST5Bossx2
        {
            GameObject tg = transform.parent.gameObject;
            SFCBG bg = tg.GetComponent<SFCBG>();
            // Smaller guns use a 32 by 16 patch, moved back by 12 and 4, with the same 8-pixel
            // alignment.
            int x = ((int)(transform.localPosition.x + bg.m_rtIndex.width * 0.5f) - 12) & 0xfff8;
            int y = ((int)(-transform.localPosition.y + bg.m_rtIndex.height * 0.5f) - 4) & 0xfff8;
            bg.DamegeBlit(x, y, 32, 16);
        }
        base.GoDead();
    }
}
