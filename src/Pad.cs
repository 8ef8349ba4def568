/*
 * Reads one player's stick and buttons through the Unity input manager into a bit mask on each
 * Update call. It keeps the held mask (GetLev) and the bits newly pressed since the previous call
 * (GetTrg). With Conv set, shot, jump and bomb come from the player's saved button choices, and
 * player 1 also reads saved keyboard keys. ClearTrg lets the caller drop the trigger bits once a
 * step has used them.
 */
using UnityEngine;

[System.Serializable]
class Pad
{
    public const int    LL = ( 1 << 0);  //  左
    public const int    LR = ( 1 << 1);  //  右
    public const int    LU = ( 1 << 2);  //  上
    public const int    LD = ( 1 << 3);  //  下
    public const int    RL = ( 1 << 4);  //  左
    public const int    RR = ( 1 << 5);  //  右
    public const int    RU = ( 1 << 6);  //  上
    public const int    RD = ( 1 << 7);  //  下
    public const int    L1 = ( 1 << 8);  //  変形ボタン
    public const int    R1 = ( 1 << 9);  //  攻撃ボタン
    public const int    START = ( 1 << 10); //  ポーズ

    /// <summary>
    /// Button-name suffixes chosen by the saved m_KeyJump, m_KeyShot and m_KeyBomb values, so each
    /// of those must be 0 to 7.
    /// </summary>
    static string[] PadConv = { "RL", "RU", "RR", "RD", "L1", "R1", "L2", "R2" };

    int m_Lev;
    int m_Trg;
    bool isInit;

    public void Update(int Index,bool Conv = true)
    {
        // Index arrives 0-based but axis and button names are 1-based, so pad 0 reads "P1
        // Horizontal", and the save data is indexed back with Index - 1.
        Index++;

        int Pad = 0;

        //  十字
        float x = Input.GetAxis(string.Format("P{0} Horizontal", Index));
        // Only deflection past half the axis range counts, so slight stick drift sets no direction
        // bit.
        if (x < -0.5f)
        {
            Pad |= LL;
        }
        if (x > 0.5f)
        {
            Pad |= LR;
        }
        float y = Input.GetAxis(string.Format("P{0} Vertical", Index));
        if (y < -0.5f)
        {
            Pad |= LD;
        }
        if (y > 0.5f)
        {
            Pad |= LU;
        }

        //  ボタン
        if (Conv)
        {
            if (Input.GetButton(string.Format("P{0} " + PadConv[Common.m_SaveData.m_PlayerData[Index - 1].m_KeyJump], Index)))
            {
                Pad |= RD;
            }
            if (Input.GetButton(string.Format("P{0} " + PadConv[Common.m_SaveData.m_PlayerData[Index - 1].m_KeyShot], Index)))
            {
                Pad |= RL;
            }
            if (Input.GetButton(string.Format("P{0} " + PadConv[Common.m_SaveData.m_PlayerData[Index - 1].m_KeyBomb], Index)))
            {
                Pad |= RU;
            }

            if (Index == 1)
            {
                // 1p2Dキーの下にキーコンフィグがあるような感じで、キーも押して見る
                if (Input.GetKey(Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot))
                {
                    Pad |= RL;
                }
                if (Input.GetKey(Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump))
                {
                    Pad |= RD;
                }
                if (Input.GetKey(Common.m_SaveData.m_PlayerData[0].m_KeyCodeBomb))
                {
                    Pad |= RU;
                }
            }
        }
        else
        {
            if (Input.GetButton(string.Format("P{0} RD", Index)))
            {
                Pad |= RD;
            }
            if (Input.GetButton(string.Format("P{0} RL", Index)))
            {
                Pad |= RL;
            }
            if (Input.GetButton(string.Format("P{0} RU", Index)))
            {
                Pad |= RU;
            }
        }
        if (Input.GetButton(string.Format("P{0} RR", Index)))
        {
            Pad |= RR;
        }
        if (Input.GetButton(string.Format("P{0} Start", Index)))
        {
            Pad |= START;
        }
        // Player 1 also answers to the shared "Start" button besides its own.
        if (Index == 1 && Input.GetButton("Start"))
        {
            Pad |= START;
        }

        // Opposite directions held together clear each other, so at most one of each pair stays
        // set.
        if ((Pad & (LL | LR)) == (LL | LR)) // L左右
        {
            Pad &= ~(LL | LR);
        }
        if ((Pad & (LU | LD)) == (LU | LD)) // L上下
        {
            Pad &= ~(LU | LD);
        }

        // The first call leaves m_Trg at zero, so a button already held when input starts is not
        // reported as a fresh press. After that the trigger is the bits set now but not last call:
        // with m_Lev = LL|RD (0x09) and Pad = LL|RL (0x11), (0x11 ^ 0x09) & 0x11 = 0x10, only RL.
        if (isInit)
        {
            m_Trg = (Pad ^ m_Lev) & Pad;
        }
        m_Lev = Pad;
        isInit = true;
    }

    public bool GetLev(int Bit)
    {
        return (m_Lev & Bit) != 0;
    }
    public int GetLev()
    {
        return m_Lev;
    }

    public bool GetTrg(int Bit)
    {
        return (m_Trg & Bit) != 0;
    }
    public int GetTrg()
    {
        return m_Trg;
    }
    public void ClearTrg()
    {
        m_Trg = 0;
    }
}
