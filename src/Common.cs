/*
 * Runs one persistent scene object that holds global settings, screen fades, input polling and
 * on-screen panels for the rest of the game. Most of it is reached through static methods that
 * forward to the single live instance. Each frame, Update reshapes the display quad from the saved
 * settings, advances the fade, samples input into static level, trigger and repeat flags, and then
 * animates the caption, dialog and button-hint panels, so the panels react to input from that same
 * frame. A coroutine runs network score registration and then an optional save, and a static busy
 * flag reports while it is running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Common : MonoBehaviour
{
    /// <summary>
    /// The live instance that Awake records. Static methods that use it throw a
    /// NullReferenceException if they are called before any instance has run Awake.
    /// </summary>
    private static Common m_Instance;
    /// <summary>
    /// Shared settings and progress, created with defaults when the class is first used. Refresh,
    /// SoundRefresh and other code read these values directly.
    /// </summary>
    public static Common.SaveData m_SaveData = new Common.SaveData();

    /// <summary>
    /// Set by ScoreEntryAndSave and cleared only at the end of its coroutine, so it stays true for
    /// the whole network and save sequence.
    /// </summary>
    public static bool isScoreEntryAndSaveSync = false;

    public static int m_CPULoadTest = 0;

    // シーンロード
    public static void LoadScene()
    {
        // Loads the Common scene additively only when it is not already loaded and no instance
        // exists yet, so repeated calls do not create duplicates.
        if (!SceneManager.GetSceneByName("Common").isLoaded)
        {
            if (m_Instance == null)
            {
                // Set before the load so that Start on the new instance sees it and calls
                // DontDestroyOnLoad.
                isLoadScene = true;
                SceneManager.LoadScene("Common", LoadSceneMode.Additive);
            }
        }
    }

    // シーン再ロード処理
    public static void RefleshLoadData()
    {
        // Reapplies the saved volumes. Call it after m_SaveData has been replaced or edited so
        // that the sound categories match it.
        SoundRefresh();
    }

    // 初期化
    void Awake()
    {
        // The first instance to wake is kept. Any later instance destroys its whole GameObject, so
        // the static methods keep addressing the original.
        if (m_Instance != null && m_Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            m_Instance = this;
        }

        Cursor.visible = false;
    }

    // 終了処理
    void OnDestroy()
    {
    }

    public static void SoundRefresh()
    {
        // Volumes are stored as 0 to 10 and scaled by 0.1 into 0 to 1. The default of 8 gives 0.8.
        SoundManager.SetCategoryVolume(SoundCategory.SE, m_SaveData.m_SEVolume * 0.1f);
        SoundManager.SetCategoryVolume(SoundCategory.BGM, m_SaveData.m_BGMVolume * 0.1f);
    }

    public Camera m_MainCamera;
    public Image m_FadePanel;
    public Renderer m_DipsQuad;
    bool m_ButtonPanelEnable;
    float m_ButtonPanelFade;
    public Image m_ButtonPanel;
    public Image m_ButtonPanelL;
    public Text m_ButtonPanelLText;
    public Text m_ButtonPanelLKeyText;
    public Image m_ButtonPanelR;
    public Text m_ButtonPanelRText;
    public Text m_ButtonPanelRKeyText;
    float m_ButtonPanelTimer;
    bool m_CaptionEnable;
    float m_CaptionFade;
    public Image m_CaptionPanel;
    public Text m_CaptionPanelText;
    bool m_DialogEnable;
    bool m_DialogResult;
    float m_DialogFade;
    public Image m_DialogPanel;
    public Text m_DialogPanelText;
    public Text m_DialogPanelLText;
    public Text m_DialogPanelRText;
    /// <summary>
    /// Indexed directly by the ButtonSprite enum value, Non included, so the array needs one sprite
    /// per enum member in declaration order.
    /// </summary>
    public Sprite[] m_ButtonSprite;
    public Image m_NetAnmImage;
    public Sprite[] m_NetAnmSprite;
    public Image m_SaveAnmImage;
    public Sprite[] m_SaveAnmSprite;
    public RenderTexture[] m_RenderTexture;
    public LocalizeStrArray m_LocalizeStr;

    public enum ButtonSprite
    {
        Non,
        RL,
        RU,
        RR,
        RD,
        L1,
        R1,
        L2,
        R2,
    }

    /// <summary>
    /// Callback type that FadeSync stores and UpdatetFade calls once, when the current fade reaches
    /// its end.
    /// </summary>
    public delegate void FadeSyncFunc();

    [System.Serializable]
    public class PlayerData
    {
        public int m_KeyShot;       // ショットキー
        public int m_KeyJump = 3;   // ジャンプキー
        public int m_KeyBomb = 1;   // ボムキー

        public KeyCode m_KeyCodeShot = KeyCode.Z;   // ショットキー
        public KeyCode m_KeyCodeJump = KeyCode.X;   // ジャンプキー
        public KeyCode m_KeyCodeBomb = KeyCode.C;   // ボムキー

        /// <summary>
        /// Three flags per player. The indexes these arrays stand for are decided outside this
        /// class.
        /// </summary>
        public bool[] m_AllClear = new bool[3];
        public bool[] m_AllClearNC = new bool[3];
    }

    [System.Serializable]
    public class SaveData
    {
        [Range(0, 10)]
        public int m_DispScanLine;

        /// <summary>
        /// Horizontal stretch in hundredths. Refresh maps 100 to 112 linearly onto a quad width of
        /// 426 to 480.
        /// </summary>
        [Range(100, 112)]
        public int m_DispAspect = 112;

        [Range(80, 100)]
        public int m_DispScale = 100;

        [Range(0, 10)]
        public int m_SEVolume = 8;

        [Range(0, 10)]
        public int m_BGMVolume = 8;

        /// <summary>
        /// Four players and twenty score entries are allocated up front, and the constructor fills
        /// every slot, so no element starts null.
        /// </summary>
        public PlayerData[] m_PlayerData = new PlayerData[4];

        public bool m_HardModeDisclosure;

        public int[] m_ColorMax = { 4, 4, 4, 4 };
        public bool m_OldEffectDisclosure;
        public bool m_OldSoundDisclosure;
        public bool m_OldEffect;
        public bool m_OldSound;
        public LocalizeStrArray.AutoMode m_LocalizeAutoMode;

        public GameMain.ScoreEntry[] m_ScoreEntry = new GameMain.ScoreEntry[20];

        public SaveData()
        {
            for(int i = 0;i < m_PlayerData.Length;i++)
            {
                m_PlayerData[i] = new PlayerData();
            }

            for(int i = 0;i < m_ScoreEntry.Length;i++)
            {
                m_ScoreEntry[i] = new GameMain.ScoreEntry();
            }
        }
    }

    // オブジェクト更新
    void Start()
    {
        if (isLoadScene)
        {
            // Only an instance created through LoadScene outlives scene changes. An instance
            // placed directly in a scene is unloaded with that scene.
            DontDestroyOnLoad(this);
        }

        // The language comes from the Steam client. Only the exact string "japanese" selects
        // Japanese; every other language falls back to US.
        string lang = Steamworks.SteamApps.GetCurrentGameLanguage();
        if (lang == "japanese")
        {
            LocalizeStrArray.m_AutoMode = LocalizeStrArray.AutoMode.JP;
        }
        else
        {
            LocalizeStrArray.m_AutoMode = LocalizeStrArray.AutoMode.US;
        }
    }


    // オブジェクト更新
    void Update()
    {
        // 更新
        Refresh();

        // フェード更新
        UpdatetFade();

        // 入力更新
        UpdatetInput();

        // キャプション更新
        UpdateCaption();

        // ダイアログ更新
        UpdateDialog();

        // ボタンキャプション更新
        UpdateButtonCaption();

        // The timer wraps within 0 to 1 at 0.8 cycles per second, so one full white-to-tint pulse
        // lasts 1.25 seconds. The sine is remapped to 0 to 1 to drive the lerp.
        m_ButtonPanelTimer += Time.deltaTime * 0.8f;
        m_ButtonPanelTimer -= (int)m_ButtonPanelTimer;
        Color col = Color.Lerp(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(0.941176471f, 0.8784314f, 0.666666667f, 1.0f), Mathf.Sin(m_ButtonPanelTimer * 2.0f * Mathf.PI) * 0.5f + 0.5f);
        m_ButtonPanelLText.color = col;
        m_ButtonPanelRText.color = col;

        // Frame-flip animation at 10 sprites per second for the network icon and 15 for the save
        // icon. Subtracting the length once keeps the index in range for normal frame times.
        m_NetAnmTimer += Time.deltaTime * 10.0f;
        if (m_NetAnmTimer >= m_NetAnmSprite.Length)
        {
            m_NetAnmTimer -= m_NetAnmSprite.Length;
        }
        m_NetAnmImage.sprite = m_NetAnmSprite[(int)m_NetAnmTimer];

        m_SaveAnmTimer += Time.deltaTime * 15.0f;
        if (m_SaveAnmTimer >= m_SaveAnmSprite.Length)
        {
            m_SaveAnmTimer -= m_SaveAnmSprite.Length;
        }
        m_SaveAnmImage.sprite = m_SaveAnmSprite[(int)m_SaveAnmTimer];
    }

    private float m_NetAnmTimer;
    private float m_SaveAnmTimer;

    /// <summary>
    /// The sign of this field sets the fade direction. A negative value fades towards transparent
    /// and a positive value fades towards opaque. The initial -1 with m_FadeVal 0 counts as a
    /// finished fade-in.
    /// </summary>
    float m_FadeSec = -1.0f;
    void UpdatetFade()
    {
        // Moves m_FadeVal by deltaTime/m_FadeSec and clamps it to 0 to 1. For example,
        // FadeOut(0.5) at 60 fps adds about 0.033 per frame and reaches 1 after 30 frames.
        m_FadeVal += Time.deltaTime / m_FadeSec;
        m_FadeVal = Mathf.Min(m_FadeVal, 1.0f);
        m_FadeVal = Mathf.Max(m_FadeVal, 0.0f);

        // A callback stored by FadeSync(Func) fires on the first update where the fade is complete
        // and is then cleared, so it runs only once.
        if(m_FadeFunc != null)
        {
            if (FadeSync())
            {
                m_FadeFunc();
                m_FadeFunc = null;
            }
        }

        ApplyFade();
    }

    void ApplyFade()
    {
        // The material is fetched once and cached. Sub fades write its _FadeCol, which fades the
        // display quad instead of the UI panel.
        if (m_SubFadeMat == null)
        {
            m_SubFadeMat = m_DipsQuad.GetComponent<MeshRenderer>().material;
        }

        // Sub mode tints the display quad and hides the overlay panel. Normal mode clears the quad
        // tint and shows the panel only while alpha is above zero.
        if (m_FadeMode)
        {
            m_SubFadeMat.SetColor("_FadeCol", new Color(m_FadeColor.r, m_FadeColor.g, m_FadeColor.b, m_FadeVal));
            m_FadePanel.enabled = false;
        }
        else
        {
            m_SubFadeMat.SetColor("_FadeCol", new Color(0.0f, 0.0f, 0.0f, 0.0f));
            m_FadePanel.enabled = m_FadeVal > 0.0f;
            m_FadePanel.color = new Color(m_FadeColor.r, m_FadeColor.g, m_FadeColor.b, m_FadeVal);
        }
    }

    private bool m_FadeMode;
    private Color m_FadeColor;
    private float m_FadeVal = 0.0f;
    private Common.FadeSyncFunc m_FadeFunc;

    /// <summary>
    /// フェードイン
    /// </summary>
    public static void FadeIn(float Sec, Color Col)
    {
        m_Instance._FadeIn(Sec, Col);
    }

    public static void FadeIn(float Sec)
    {
        m_Instance._FadeIn(Sec, m_Instance.m_FadeColor);
    }

    public static void SubFadeIn(float Sec, Color Col)
    {
        m_Instance._FadeIn(Sec, Col, true);
    }

    public static void SubFadeIn(float Sec)
    {
        m_Instance._FadeIn(Sec, m_Instance.m_FadeColor, true);
    }

    private void _FadeIn(float Sec, Color Col, bool Sub = false)
    {
        m_FadeMode = Sub;

        // A nonzero duration starts fully covered and counts down. A zero duration starts clear
        // and gets a tiny negative duration so that FadeSync reports it as done at once.
        m_FadeVal = (Sec != 0.0f) ? 1.0f : 0.0f;
        // The duration is negated because a negative m_FadeSec tells UpdatetFade and _FadeSync
        // that this is a fade-in.
        m_FadeSec = -((Sec != 0.0f) ? Sec : 0.008333334f);
        m_FadeColor = Col;

        ApplyFade();
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    public static void FadeOut(float Sec, Color Col)
    {
        m_Instance._FadeOut(Sec, Col);
    }

    public static void FadeOut(float Sec)
    {
        m_Instance._FadeOut(Sec, m_Instance.m_FadeColor);
    }

    public static void SubFadeOut(float Sec, Color Col)
    {
        m_Instance._FadeOut(Sec, Col, true);
    }

    public static void SubFadeOut(float Sec)
    {
        m_Instance._FadeOut(Sec, m_Instance.m_FadeColor, true);
    }

    private void _FadeOut(float Sec, Color Col, bool Sub = false)
    {
        m_FadeMode = Sub;

        // This mirrors _FadeIn. It starts clear and counts up over Sec. A zero duration starts
        // fully covered, and the tiny positive duration pushes m_FadeVal to 1 on the next update,
        // where it is clamped.
        m_FadeVal = (Sec != 0.0f) ? 0.0f : 1.0f;
        m_FadeSec = (Sec != 0.0f) ? Sec : 0.008333334f;
        m_FadeColor = Col;

        ApplyFade();
    }

    /// <summary>
    /// フェード値の取得
    /// </summary>
    public static float GetFadeVal()
    {
        return m_Instance.m_FadeVal;
    }

    /// <summary>
    /// フェード完了待ち
    /// </summary>
    public static bool FadeSync()
    {
        return m_Instance._FadeSync(null);
    }

    public static bool FadeSync(Common.FadeSyncFunc Func)
    {
        return m_Instance._FadeSync(Func);
    }

    /// <summary>
    /// Passing a callback only registers it and returns false; only one callback is held, and a
    /// later registration replaces an earlier one. Without a callback, it returns whether the fade
    /// has reached the end its direction implies: 0 for fades in, 1 for fades out.
    /// </summary>
    private bool _FadeSync(Common.FadeSyncFunc Func)
    {
        if (Func != null)
        {
            m_FadeFunc = Func;
            return false;
        }
        else
        {
            if (m_FadeSec < 0.0f)
            {
                return (m_FadeVal <= 0.0f);
            }
            else
            {
                return (m_FadeVal >= 1.0f);
            }
        }
    }

    // 値が変更された時
    void OnValidate()
    {
        // 更新
        Refresh();
    }

    Material m_SubFadeMat;

    // スライダーの更新
    public void Refresh()
    {
        // 画面サイズ
        float x = Common.m_SaveData.m_DispScale * 0.01f * Mathf.Lerp(426.0f, 480.0f, (((Common.m_SaveData.m_DispAspect * 0.01f) - 1.0f) / 0.12f));
        float y = Common.m_SaveData.m_DispScale * 0.01f * 270.0f;
        m_DipsQuad.transform.SetLocalSclX(x);
        m_DipsQuad.transform.SetLocalSclY(y);

        // 走査線
        m_DipsQuad.material.SetFloat("_ScanLineScale", Mathf.Min(Common.m_SaveData.m_DispScanLine * 0.10f ,0.75f));
        m_DipsQuad.material.SetFloat("_RGBShift", Mathf.Max(0.0f, Common.m_SaveData.m_DispScanLine * 0.10f - 0.5f) * 3.0f);
    }

    /// <summary>
    /// Builds auto-repeat from a held level. Rpt fires on the press frame, then after the timer
    /// passes 35 units of 1/60 second, then every 6 units. At 60 fps it fires on frame 36, 42, 48
    /// and so on. Releasing the input resets the timer.
    /// </summary>
    void UpdatetRepert(ref bool Lev, ref bool Trg, ref bool Rpt, ref float Timer)
    {
        Rpt = Trg;

        if (Lev)
        {
            Timer += Time.deltaTime * 60.0f;
            if (Timer > 35.0f)   // 35
            {
                Rpt = true;
                Timer -= 6.0f;  // 6
            }
        }
        else
        {
            Timer = 0.0f;
        }
    }

    /// <summary>
    /// Per-frame input state written only by UpdatetInput. Lev means held, Trg means pressed this
    /// frame, and Rpt means trigger or auto-repeat. The RptTimer fields hold the repeat counters.
    /// </summary>
    public static bool TrgSubmit;
    public static bool TrgCancel;
    public static bool LevStart;
    public static bool TrgStart;
    public static bool TrgDebug;
    public static bool LevLeft;
    public static bool TrgLeft;
    public static bool RptLeft;
    public static float RptTimerLeft;
    public static bool LevRight;
    public static bool TrgRight;
    public static bool RptRight;
    public static float RptTimerRight;
    public static bool LevUp;
    public static bool TrgUp;
    public static bool RptUp;
    public static float RptTimerUp;
    public static bool LevDown;
    public static bool TrgDown;
    public static bool RptDown;
    public static float RptTimerDown;
    public static bool LevL1;
    public static bool TrgL1;
    public static bool LevR1;
    public static bool TrgR1;

    /// <summary>
    /// Gives per-consumer access to the shared input flags. Setting m_Enabled to false makes every
    /// query return false without touching the global state.
    /// </summary>
    public class InputManager : System.Object
    {
        public bool m_Enabled = true;

        public bool TrgSubmit()
        {
            if(!m_Enabled)
            {
                return false;
            }

            return Common.TrgSubmit;
        }

        // 入力キャンセル
        public bool TrgCancel()
        {
            if(!m_Enabled)
            {
                return false;
            }

            return Common.TrgCancel;
        }

        public bool LevStart()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevStart;
        }

        public bool TrgStart()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgStart;
        }

        public bool TrgDegub()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgDebug;
        }

        // 左入力レベル
        public bool LevLeft()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevLeft;
        }

        // 左入力トリガ
        public bool TrgLeft()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgLeft;
        }

        // 左入力リピート
        public bool RptLeft()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.RptLeft;
        }

        // 右入力レベル
        public bool LevRight()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevRight;
        }

        // 右入力トリガ
        public bool TrgRight()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgRight;
        }

        // 右入力リピート
        public bool RptRight()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.RptRight;
        }

        // 上入力レベル
        public bool LevUp()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevUp;
        }

        // 上入力トリガ
        public bool TrgUp()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgUp;
        }

        // 上入力リピート
        public bool RptUp()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.RptUp;
        }

        // 下入力レベル
        public bool LevDown()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevDown;
        }

        // 下入力トリガ
        public bool TrgDown()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgDown;
        }

        // 下入力リピート
        public bool RptDown()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.RptDown;
        }

        // 左１入力レベル
        public bool LevL1()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevL1;
        }

        // 左１入力トリガ
        public bool TrgL1()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgL1;
        }

        // 右１入力レベル
        public bool LevR1()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.LevR1;
        }

        // 右１入力トリガ
        public bool TrgR1()
        {
            if (!m_Enabled)
            {
                return false;
            }

            return Common.TrgR1;
        }

        // 指定ボタンのトリガを取得
        public bool GetButtonDown(string ButtonName)
        {
            if (!m_Enabled)
            {
                return false;
            }

            // Unlike the other queries, this reads Unity's input directly by axis name instead of
            // using the flags cached this frame.
            return Input.GetButtonDown(ButtonName);
        }
    }

    // 入力情報更新
    void UpdatetInput()
    {
        TrgSubmit = Input.GetButtonDown("P1 RL");   // Submitを代用
        TrgSubmit |= Input.GetButtonDown("Submit");
        TrgSubmit = Input.GetButtonDown("Submit");  // configurationで'P1 RL'にキー/ボタンが設定されていなかったらEnterキーとボタンを受け付けないためSubmitに戻す
        TrgCancel = Input.GetButtonDown("Cancel");
        LevStart = Input.GetButton("Start");
        TrgStart = Input.GetButtonDown("Start");
        TrgDebug = Input.GetButtonDown("Debug");
        LevL1 = Input.GetButton("L1");
        TrgL1 = Input.GetButtonDown("L1");
        LevR1 = Input.GetButton("R1");
        TrgR1 = Input.GetButtonDown("R1");

        // The directions come from analog axes with a 0.5 threshold. The previous level is kept in
        // bk so that the trigger is true only on the frame the axis first crosses the threshold.
        bool bk = LevUp;
        LevUp = Input.GetAxis("Vertical") >= 0.5f;
        TrgUp = LevUp && !bk;
        UpdatetRepert(ref LevUp, ref TrgUp, ref RptUp, ref RptTimerUp);

        bk = LevDown;
        LevDown = Input.GetAxis("Vertical") <= -0.5f;
        TrgDown = LevDown && !bk;
        UpdatetRepert(ref LevDown, ref TrgDown, ref RptDown, ref RptTimerDown);

        bk = LevLeft;
        LevLeft = Input.GetAxis("Horizontal") <= -0.5f;
        TrgLeft = LevLeft && !bk;
        UpdatetRepert(ref LevLeft, ref TrgLeft, ref RptLeft, ref RptTimerLeft);

        bk = LevRight;
        LevRight = Input.GetAxis("Horizontal") >= 0.5f;
        TrgRight = LevRight && !bk;
        UpdatetRepert(ref LevRight, ref TrgRight, ref RptRight, ref RptTimerRight);
    }

    // ローカライズ文字列を取得
    public static string LocalizeStr(string KeyWord, LocalizeStrArray.ConvMode Mode = LocalizeStrArray.ConvMode.Auto)
    {
        // Throws if the instance or its m_LocalizeStr is unassigned. Mode defaults to Auto, which
        // follows the language chosen in Start.
        return m_Instance.m_LocalizeStr.GetString(KeyWord, Mode);
    }

    // キャプション更新
    void UpdateCaption()
    {
        if(m_CaptionEnable)
        {
            m_CaptionPanel.gameObject.SetActive(true);

            // The panel opens or closes by 0.125 per frame, not per second, so it fully opens in 8
            // frames whatever the frame time.
            m_CaptionFade += 0.125f;
            if (m_CaptionFade > 1.0f)
            {
                m_CaptionFade = 1.0f;
            }
        }
        else
        {
            m_CaptionFade -= 0.125f;
            if (m_CaptionFade < 0.0f)
            {
                // The panel is deactivated only once the fade drops below zero, which is one frame
                // after it reaches zero, so closing from fully open takes 9 frames.
                m_CaptionPanel.gameObject.SetActive(false);
                m_CaptionFade = 0.0f;
            }
        }
        // Ease-out vertical scale 1-(1-f)^2. For example, f = 0.5 gives 0.75, so the panel expands
        // quickly and then settles.
        m_CaptionPanel.transform.SetLocalSclY(1.0f - (1.0f - m_CaptionFade) * (1.0f - m_CaptionFade));
    }

    /// <summary>
    /// Default vertical position for localized captions. SetCaptionTextDirect uses -160 instead.
    /// </summary>
    const float CaptionDefaultY = -400.0f;

    void _SetCaptionText(string Text, float PosY = CaptionDefaultY)
    {
        if(string.IsNullOrEmpty(Text))
        {
            m_CaptionEnable = false;
        }
        else
        {
            // The panel is sized by line count: text y is -60+16n and height is 46+28n. Two lines
            // give a text y of -28 and a height of 102.
            string[] line = Text.Split('\n');

            m_CaptionPanelText.transform.SetLocalPosY(-60 + 16 * line.Length);

            m_CaptionPanel.rectTransform.sizeDelta
                = new Vector2(m_CaptionPanel.rectTransform.sizeDelta.x, 46.0f + 28.0f * line.Length);

            m_CaptionPanelText.text = Text;
            m_CaptionPanel.rectTransform.SetLocalPosY(PosY);
            m_CaptionEnable = true;
        }
    }

    // キャプション設定
    public static void SetCaptionText(string KeyWord, float PosY = CaptionDefaultY)
    {
        // An empty key closes the caption. Any other key is localized before display.
        if (string.IsNullOrEmpty(KeyWord))
        {
            m_Instance._SetCaptionText(null, CaptionDefaultY);
        }
        else
        {
            string text = m_Instance.m_LocalizeStr.GetString(KeyWord, LocalizeStrArray.ConvMode.Auto);
            m_Instance._SetCaptionText(text, PosY);
        }
    }

    public static void SetCaptionTextDirect(string Text, float PosY = -160.0f)
    {
        m_Instance._SetCaptionText(Text, PosY);
    }

    void UpdateDialog()
    {
        // Submit is checked first. If Submit and Cancel arrive on the same frame, the dialog
        // closes with true, and the cleared flag stops the Cancel branch.
        if (m_DialogEnable && TrgSubmit)
        {
            SoundManager.StartSound(0x4005);
            m_Instance.m_DialogResult = true;
            m_DialogEnable = false;
        }
        if (m_DialogEnable && TrgCancel)
        {
            SoundManager.StartSound(0x4050);
            m_Instance.m_DialogResult = false;
            m_DialogEnable = false;
        }

        if (m_DialogEnable)
        {
            m_DialogPanel.gameObject.SetActive(true);

            m_DialogFade += 0.125f;
            if (m_DialogFade > 1.0f)
            {
                m_DialogFade = 1.0f;
            }
        }
        else
        {
            m_DialogFade -= 0.125f;
            if (m_DialogFade < 0.0f)
            {
                m_DialogPanel.gameObject.SetActive(false);
                m_DialogFade = 0.0f;
            }
        }
        m_DialogPanel.transform.SetLocalSclY(1.0f - (1.0f - m_DialogFade) * (1.0f - m_DialogFade));
    }

    /// <summary>
    /// Refreshes the localized OK and Cancel labels each time a dialog opens. Null or empty text
    /// closes the dialog and leaves the last result in place.
    /// </summary>
    void _SetDialogText(string Text)
    {
        if (string.IsNullOrEmpty(Text))
        {
            m_DialogEnable = false;
        }
        else
        {
            m_DialogPanelLText.text = m_Instance.m_LocalizeStr.GetString("ButtonCaptionOK", LocalizeStrArray.ConvMode.Auto);
            m_DialogPanelRText.text = m_Instance.m_LocalizeStr.GetString("ButtonCaptionCancel", LocalizeStrArray.ConvMode.Auto);

            m_DialogPanelText.text = Text;
            m_DialogEnable = true;
        }
    }

    // ダイアログ設定
    public static void SetDialogText(string KeyWord)
    {
        if (string.IsNullOrEmpty(KeyWord))
        {
            m_Instance._SetDialogText(null);
        }
        else
        {
            string text = m_Instance.m_LocalizeStr.GetString(KeyWord, LocalizeStrArray.ConvMode.Auto);
            m_Instance._SetDialogText(text);
        }
    }

    /// <summary>
    /// Stays true while the dialog is collapsing, so callers wait until the panel is fully gone and
    /// not just answered.
    /// </summary>
    public static bool isDialogEnable()
    {
        if(m_Instance.m_DialogEnable)
        {
            return true;
        }
        if (m_Instance.m_DialogFade > 0.0f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Holds the answer to the most recently closed dialog. Before any dialog has been answered, it
    /// is false.
    /// </summary>
    public static bool GetDialogResult()
    {
        return m_Instance.m_DialogResult;
    }

    // キャプション更新
    void UpdateButtonCaption()
    {
        if (m_ButtonPanelEnable)
        {
            m_ButtonPanel.gameObject.SetActive(true);

            m_ButtonPanelFade += 0.125f;
            if (m_ButtonPanelFade > 1.0f)
            {
                m_ButtonPanelFade = 1.0f;
            }
        }
        else
        {
            m_ButtonPanelFade -= 0.125f;
            if (m_ButtonPanelFade < 0.0f)
            {
                m_ButtonPanel.gameObject.SetActive(false);
                m_ButtonPanelFade = 0.0f;
            }
        }

        m_ButtonPanel.transform.SetLocalSclY(1.0f - (1.0f - m_ButtonPanelFade) * (1.0f - m_ButtonPanelFade));
    }

    void _SetButtonCaption(ButtonSprite ButtonL, string TextL, ButtonSprite ButtonR, string TextR)
    {
        // Activates the panel immediately so it is visible on this frame's update instead of
        // waiting for UpdateButtonCaption.
        m_ButtonPanelEnable = true;
        m_ButtonPanel.gameObject.SetActive(true);

        m_ButtonPanelL.enabled = ButtonL != ButtonSprite.Non;
        m_ButtonPanelLKeyText.enabled = ButtonL != ButtonSprite.Non;

        // Key labels are written only for RD and RR. For other buttons the key text keeps whatever
        // label it had before, and Non hides it.
        if (ButtonL == ButtonSprite.RD)
        {
            m_ButtonPanelLKeyText.text = "[Enter]";
        }
        if (ButtonL == ButtonSprite.RR)
        {
            m_ButtonPanelLKeyText.text = "[Esc]";
        }

        m_ButtonPanelL.sprite = m_ButtonSprite[(int)ButtonL];
        m_ButtonPanelLText.text = TextL;

        m_ButtonPanelR.enabled = ButtonR != ButtonSprite.Non;
        m_ButtonPanelRKeyText.enabled = ButtonR != ButtonSprite.Non;

        if (ButtonR == ButtonSprite.RD)
        {
            m_ButtonPanelRKeyText.text = "[Enter]";
        }
        if (ButtonR == ButtonSprite.RR)
        {
            m_ButtonPanelRKeyText.text = "[Esc]";
        }
        m_ButtonPanelR.sprite = m_ButtonSprite[(int)ButtonR];
        m_ButtonPanelRText.text = TextR;
    }

    // ボタンキャプションをクリア
    public static void ClearButtonCaption()
    {
        m_Instance.m_ButtonPanelEnable = false;
    }

    /// <summary>
    /// The default pair puts Back on the RR button on the left and OK on the RD button on the
    /// right.
    /// </summary>
    public static void SetButtonCaption()
    {
        SetButtonCaption("ButtonCaptionBack", "ButtonCaptionOK");
    }

    public static void SetButtonCaptionOK()
    {
        SetButtonCaption(ButtonSprite.Non, string.Empty, ButtonSprite.RD, "ButtonCaptionOK");
    }

    public static void SetButtonCaptionBack()
    {
        SetButtonCaption(ButtonSprite.Non, string.Empty, ButtonSprite.RR, "ButtonCaptionBack");
    }

    public static void SetButtonCaption(string TextL, string TextR)
    {
        SetButtonCaption(ButtonSprite.RR, TextL, ButtonSprite.RD, TextR);
    }
    // ボタンキャプション設定
    public static void SetButtonCaption(ButtonSprite ButtonL, string TextL, ButtonSprite ButtonR, string TextR)
    {
        // Empty text becomes null and skips localization. Non-empty text is treated as a
        // localization key, not as display text.
        string KeyLString = string.IsNullOrEmpty(TextL) ? null : m_Instance.m_LocalizeStr.GetString(TextL, LocalizeStrArray.ConvMode.Auto);
        string KeyRString = string.IsNullOrEmpty(TextR) ? null : m_Instance.m_LocalizeStr.GetString(TextR, LocalizeStrArray.ConvMode.Auto);
        m_Instance._SetButtonCaption(ButtonL, KeyLString, ButtonR, KeyRString);
    }

    /// <summary>
    /// Index follows ButtonSprite order, so 0 is the Non sprite. No bounds check is done.
    /// </summary>
    public static Sprite GetButtonSprite(int Index)
    {
        return m_Instance.m_ButtonSprite[Index];
    }

    // セーブアニメーション設定
    public static void EnableSaveAnm(bool enable)
    {
        // Only toggles visibility. The sprite frames keep cycling in Update whether or not the
        // image is shown.
        m_Instance.m_SaveAnmImage.gameObject.SetActive(enable);

        Animation animation = m_Instance.m_NetAnmImage.GetComponent<Animation>();
        animation.Rewind();
    }

    // 通信アニメーション設定
    public static void EnableNetworkAnm(bool enable)
    {
        // Shows or hides the network icon and rewinds its Animation component so each show starts
        // from the beginning.
        m_Instance.m_NetAnmImage.gameObject.SetActive(enable);

        Animation animation = m_Instance.m_NetAnmImage.GetComponent<Animation>();
        animation.Rewind();
    }

    public static void ScoreEntryAndSave(bool ScoreEntry, bool Save)
    {
        // The flag is raised before the coroutine starts, so ScoreEntryAndSaveSync reports busy
        // even on the call's own frame.
        isScoreEntryAndSaveSync = true;

        m_Instance.StartCoroutine(m_Instance.ScoreEntryAndSaveSeq(ScoreEntry, Save));
    }

    public static bool ScoreEntryAndSaveSync()
    {
        return isScoreEntryAndSaveSync;
    }

    System.Collections.IEnumerator ScoreEntryAndSaveSeq(bool ScoreEntry, bool Save)
    {
        if (ScoreEntry)
        {
            // A negative result means no entry qualified, and the whole network step is skipped.
            // Otherwise the result is passed to RegisterScore.
            int result = GameMain.EntryScore();    // 最高点登録判定

            if (result >= 0)
            {
                Common.EnableNetworkAnm(true);

                // Availability is checked once. Registration is attempted only if that check
                // returns OK; any other result skips it silently.
                SingletonMonoBehaviour<NetManager>.instance.CheckAvailability(NetSys.Mode.RegisterScore);
                while (SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.Working) yield return null;

                if (SingletonMonoBehaviour<NetManager>.instance.result == NetSys.Result.OK)
                {
                    bool Succeed = true;

                    while (true)
                    {
                        SingletonMonoBehaviour<NetManager>.instance.RegisterScore(result);
                        while (SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.Working) yield return null;

                        if (SingletonMonoBehaviour<NetManager>.instance.result == NetSys.Result.OK)
                        {
                            break;
                        }

                        // The first failure waits 2.5 seconds before the error dialog, and later
                        // failures wait 0.5 seconds. Succeed is cleared after the first wait.
                        yield return new WaitForSeconds(Succeed ? 2.5f : 0.5f);

                        Succeed = false;

                        // 送信に失敗
                        Common.SetDialogText("ScoreRankingFailedRegisterScore");

                        bool Retry = false;
                        while (true)
                        {
                            // Yielding first lets each poll see a new frame of input. Without it
                            // the loop would spin forever within one frame.
                            yield return null;

                            if (Common.TrgSubmit)
                            {
                                Common.SetDialogText(null);
                                // Closing the dialog and then waiting lets its collapse animation
                                // play before the next attempt or the exit.
                                yield return new WaitForSeconds(0.5f);

                                Retry = true;
                                break;
                            }
                            else if (Common.TrgCancel)
                            {
                                Common.SetDialogText(null);
                                yield return new WaitForSeconds(0.5f);

                                break;
                            }
                        }

                        if (!Retry)
                        {
                            break;
                        }
                    }
                }

                // Hidden whether registration succeeded or was abandoned.
                Common.EnableNetworkAnm(false);
            }
        }

        // 別スレッドでのセーブ処理
        if (Save)
        {
            Common.EnableSaveAnm(true);

            // Starts the save and then polls its state each frame. The save icon stays visible
            // until the state leaves Working.
            SaveDataManager.Save();

            while (SaveDataManager.state == SaveDataSys.State.Working) yield return null;

            Common.EnableSaveAnm(false);
        }

        // Cleared before the last yield, so a waiter sees the sequence finished on the frame the
        // save completes.
        isScoreEntryAndSaveSync = false;
        yield return null;
    }

    public void OnGUI()
    {
    }

    /// <summary>
    /// Written by LoadScene and read in Start. It is static, so once LoadScene has run it stays set
    /// for any later instance.
    /// </summary>
    public static bool isLoadScene;
}
