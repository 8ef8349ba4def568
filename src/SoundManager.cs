/*
 * SoundManager keeps one persistent instance that loads an audio mixer and two sound banks from
 * Resources. It turns sound ids or names into SoundSource objects parented under itself, and it
 * keeps a list of the active ones so that stop, pause, volume and pan calls can reach them. The
 * first access through the static API finds or creates the instance and, unless an asynchronous
 * start was requested with Initialize, loads everything at once; otherwise Update walks
 * InitializeState one step per frame until both banks are in. Once initialized, each Update prunes
 * destroyed sources and pushes the BGM and SE levels to the mixer as decibels, and lookups go to
 * the bank chosen by SetSoundBankNo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// サウンドを管理するクラス。<br/>
/// 初回参照時に初期化されます。非同期ロードならば<see cref="Initialize"/>で初期化できます。
/// </summary>
public class SoundManager : MonoBehaviour
{
    // 初期化状態
    private enum InitializeState
    {
        /// <summary>
        /// None makes the next access load synchronously. Each _Load state starts a Resources
        /// request and the matching _Loading state polls it in a later Update, so every asset takes
        /// at least two frames. Only Initialized lets Update go on to pruning and volume sync.
        /// </summary>
        None = 0,
        AudioMixer_Load,
        AudioMixer_Loading,

        SoundBank_Load,
        SoundBank_Loading,

        Initialized,
    }

    // リソース名
    private static readonly string[] _soundBankNames = new[]
    {
        "Sound/wgSoundBank00",
        "Sound/wgSoundBank01"
    };
    /// <summary>
    /// This is the bank that FindSoundItem searches; it is set to _soundBanks[0] when loading ends
    /// and is replaced by _SetSoundBankNo.
    /// </summary>
    [SerializeField] private SoundBank soundBank;
    /// <summary>
    /// Slot i receives the bank loaded from _soundBankNames[i] in both load paths, so this array
    /// must be at least as long as that list.
    /// </summary>
    [SerializeField] private SoundBank[] _soundBanks = new SoundBank[2];
    /// <summary>
    /// This is the index of soundBank within _soundBanks; it stays 0 after loading, which matches
    /// the bank chosen then.
    /// </summary>
    private int _soundBankNo;
    private const string _audioMixerName = "Sound/wgAudioMixer00";
    private const string _masterAudioMixerGroupName = "Master";
    /// <summary>
    /// These are exposed mixer parameters that Update writes in decibels; OneUp Volume is driven by
    /// the SE level.
    /// </summary>
    private const string _audioMixerBgmVolumeName = "BGM Volume";
    private const string _audioMixerSeVolumeName = "SE Volume";
    private const string _audioMixerOneUpVolumeName = "OneUp Volume";
    // 初期化状態
    private static InitializeState _initializeState = InitializeState.None;
    // サウンドバンクを非同期ロードする間に使うカウンタ
    private static int _soundBankLoadIdx;
    // 終了するならtrue
    private static bool _applicationIsQuiting;

    // ミキサー
    private AudioMixer _audioMixer;
    /// <summary>
    /// These groups are resolved each time a mixer is loaded and are assigned to new sources by
    /// category in CreateSoundSource.
    /// </summary>
    private AudioMixerGroup _audioMixerGroup_BGM;
    private AudioMixerGroup _audioMixerGroup_SE;
    private AudioMixerGroup _audioMixerGroup_OneUp;
    // BGM、SEの音量
    private float _bgmVolumeLevel;
    /// <summary>
    /// Both fields hold linear levels. They start at 0, which Update sends to the mixer as -80 dB
    /// until SetCategoryVolume changes them.
    /// </summary>
    private float _seVolumeLevel;

    // 有効なサウンドたち
    private List<SoundSource> _activeSoundSources = new List<SoundSource>();

    /// <summary>
    /// available reads _instance directly and OnDestroy clears it, while instance goes through
    /// GetInstance(false), so any read of instance may create the object and run the blocking load.
    /// </summary>
    private static SoundManager _instance;
    private static SoundManager instance => GetInstance(false);

    /// <summary>
    /// 取得する。必要なら非同期ロードの初期化を開始する
    /// </summary>
    /// <param name="asyncLoading"></param>
    /// <returns></returns>
    private static SoundManager GetInstance(bool asyncLoading)
    {
        if (_instance == null)
        {
            // 終了中
            if (_applicationIsQuiting)
            {
                Debug.LogWarning("アプリケーションが終了中のためnullを返します。");
                return null;
            }
            // A SoundManager already in a scene is reused. Only a newly created one is marked
            // DontDestroyOnLoad, and only then does asyncLoading switch to the frame-by-frame
            // load, so Initialize on an existing object still loads synchronously below.
            _instance = FindObjectOfType<SoundManager>();
            // 無いなら作ります
            if (_instance == null)
            {
                GameObject singleton = new GameObject("Sound Manager");
                _instance = singleton.AddComponent<SoundManager>();
                DontDestroyOnLoad(singleton);
                // 非同期ロード
                if (asyncLoading)
                {
                    // The index restarts at 0 because the static counter may still hold the count
                    // from an earlier load.
                    _soundBankLoadIdx = 0;
                    _initializeState = InitializeState.AudioMixer_Load;
                }
            }
        }

        // 非同期ロードでないならここで初期化
        if (_initializeState == InitializeState.None)
        {
            // This runs whenever the state is None, either on first access or after OnDestroy
            // reset it. During an asynchronous load the instance is returned before soundBank is
            // set, so callers wait for IsInitialized, as the test menu does.
            InitializeBlocking();
        }
        return _instance;
    }

    // 同期的に読み込む初期化
    private static void InitializeBlocking()
    {
        // ミキサー
        _instance.InitializeAudioMixer(Resources.Load<AudioMixer>(_audioMixerName));

        // サウンドバンク
        for (int i = 0; i < _soundBankNames.Length; ++i)
        {
            _instance._soundBanks[i] = Resources.Load<SoundBank>(_soundBankNames[i]);
        }
        // The first bank becomes current, which matches the default _soundBankNo of 0.
        _instance.soundBank = _instance._soundBanks[0];

        _initializeState = InitializeState.Initialized;
    }

    // 非同期読み込み用
    private static ResourceRequest _resourceRequest;

    /// <summary>
    /// Both load paths share this method. The mixer must hold groups named BGM, SE and OneUp,
    /// because First throws InvalidOperationException when no group matches.
    /// </summary>
    private void InitializeAudioMixer(AudioMixer mixer)
    {
        _audioMixer = mixer;

        // An empty sub-path returns every group in the mixer, and the three searches below then
        // pick groups from it by name.
        AudioMixerGroup[] list = _audioMixer.FindMatchingGroups(string.Empty);

        _audioMixerGroup_BGM     = list.First(x => x.name == "BGM");
        _audioMixerGroup_SE      = list.First(x => x.name == "SE");
        _audioMixerGroup_OneUp   = list.First(x => x.name == "OneUp");
    }

    // 毎フレーム更新はインスタンスで呼ばれます
    private void Update()
    {
        // Each loading state returns early, so pruning and volume sync wait until loading is done.
        // Unity reports destroyed SoundSources as null, which is how the RemoveAll after the
        // switch drops sources that destroyed themselves after stopping.
        switch (_initializeState)
        {
            case InitializeState.AudioMixer_Load:
                // ミキサーのロードを開始
                _resourceRequest = Resources.LoadAsync<AudioMixer>(_audioMixerName);
                _initializeState = InitializeState.AudioMixer_Loading;
                return;

            case InitializeState.AudioMixer_Loading:
                // 終了待ち
                if (_resourceRequest.isDone)
                {
                    _instance.InitializeAudioMixer((AudioMixer)_resourceRequest.asset);
                    _resourceRequest = null;
                    // Banks load one at a time after the mixer, and _soundBankLoadIdx picks which
                    // path to request next.
                    _initializeState = InitializeState.SoundBank_Load;
                }
                return;

            case InitializeState.SoundBank_Load:
                // サウンドバンクのロードを開始
                _resourceRequest = Resources.LoadAsync<SoundBank>(_soundBankNames[_soundBankLoadIdx]);
                _initializeState = InitializeState.SoundBank_Loading;
                return;

            case InitializeState.SoundBank_Loading:
                // 終了待ち
                if (_resourceRequest.isDone)
                {
                    _instance._soundBanks[_soundBankLoadIdx] = (SoundBank)_resourceRequest.asset;
                    _resourceRequest = null;

                    // Example with two names: the index goes 0, then 1 (the second bank is
                    // requested), then 2, which ends loading and selects bank 0.
                    ++_soundBankLoadIdx;
                    //  読込みが終了
                    if (_soundBankLoadIdx >= _soundBankNames.Length)
                    {
                        _instance.soundBank = _instance._soundBanks[0];
                        _initializeState = InitializeState.Initialized;
                    }
                    // 次を読み込む
                    else
                    {
                        _initializeState = InitializeState.SoundBank_Load;
                    }
                }
                return;

            case InitializeState.Initialized:
                break;
        }

        // 破棄されている有効サウンドを削除
        _activeSoundSources.RemoveAll(x => x == null);

        // ミキサーに設定
        SetVolumeLevelToAudioMixer(_audioMixerBgmVolumeName, _bgmVolumeLevel);
        SetVolumeLevelToAudioMixer(_audioMixerSeVolumeName, _seVolumeLevel);
        // The OneUp parameter follows the SE level as well.
        SetVolumeLevelToAudioMixer(_audioMixerOneUpVolumeName, _seVolumeLevel);
    }

    // ミキサーに音量を設定
    private void SetVolumeLevelToAudioMixer(string name, float level)
    {
        if (_audioMixer == null)
            return;

        // The linear level is converted to decibels and clamped to -80..0. A level of 1 gives 0
        // dB, 0.5 gives about -6.02 dB and 0.1 gives -20 dB, while 0 gives negative infinity,
        // which clamps to -80 dB.
        float volume = Mathf.Clamp(20.0f * Mathf.Log10(level), -80.0f, 0.0f);
        // SetFloat is skipped when the stored value already matches, so the per-frame call only
        // writes on change.
        _audioMixer.GetFloat(name, out float currentVolume);
        if (currentVolume != volume)
        {
            _audioMixer.SetFloat(name, volume);
        }
    }

    // 終了通知
    public void OnApplicationQuit()
    {
        // Unity calls this before objects are destroyed at shutdown, so after OnDestroy's reset a
        // late static call gets null instead of recreating the manager.
        _applicationIsQuiting = true;
    }

    // 破棄されたら参照をクリアする（次回参照時に再取得します）
    public void OnDestroy()
    {
        // The reference and _initializeState are cleared, so a later access loads the mixer and
        // banks again.
        _instance = null;
        _initializeState = InitializeState.None;
    }

    // 非同期ロードの初期化を開始する。
    public static void Initialize()
    {
        // This returns without waiting, so callers poll IsInitialized. When no manager exists yet,
        // it creates one that loads over several frames.
        GetInstance(true);
    }

    // 初期化が終了している場合はtrueを返す
    public static bool IsInitialized()
    {
        return _initializeState == InitializeState.Initialized;
    }

    /// <summary>
    /// Each static entry point reads instance, which may create the manager and load it
    /// synchronously. It does nothing, or returns null or a default, while the application is
    /// quitting. PrepareSound makes a source and starts loading its clip without playing it.
    /// </summary>
    public static SoundSource PrepareSound(int id)
    {
        SoundManager manager = instance;
        return manager != null ? manager._PrepareSound(id) : null;
    }
    public static SoundSource PrepareSound(string name)
    {
        SoundManager manager = instance;
        return manager != null ? manager._PrepareSound(name) : null;
    }

    /// <summary>
    /// This prepares and plays in one call. It returns null when the sound is unknown or when
    /// FirstCome limiting refuses it.
    /// </summary>
    public static SoundSource StartSound(int id)
    {
        SoundManager manager = instance;
        if (manager == null)
            return null;
        SoundSource source = manager._PrepareSound(id);
        if (source != null)
            source.Play();
        return source;
    }
    public static SoundSource StartSound(string name)
    {
        SoundManager manager = instance;
        if (manager == null)
            return null;
        SoundSource source = manager._PrepareSound(name);
        if (source != null)
            source.Play();
        return source;
    }

    /// <summary>
    /// Only the newest active source with this id is stopped, and seconds is the length of its
    /// fade-out.
    /// </summary>
    public static void StopSound(int id, float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._StopSound(id, seconds);
    }
    public static void StopSound(string name, float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._StopSound(name, seconds);
    }
    /// <summary>
    /// Every active source is asked to stop; each one fades over seconds and then destroys itself.
    /// </summary>
    public static void StopAll(float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._StopAll(seconds);
    }
    public static void StopByCategory(SoundCategory category,  float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._StopByCategory(category, seconds);
    }

    /// <summary>
    /// bits selects which pause flags to set or clear, and the default covers all of them, as
    /// SoundSource.Pause combines them.
    /// </summary>
    public static void PauseAll(bool flag, uint bits = uint.MaxValue)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._PauseAll(flag, bits);
    }
    public static void PauseByCategory(SoundCategory category, bool flag, uint bits = uint.MaxValue)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._PauseByCategory(category, flag, bits);
    }

    /// <summary>
    /// This acts only on the newest active source with the name; the new volume or pan is reached
    /// over seconds.
    /// </summary>
    public static void SetVolume(string name, float volume, float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._SetVolume(name, volume, seconds);
    }
    public static void SetPan(string name, float pan, float seconds = 0f)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._SetPan(name, pan, seconds);
    }

    /// <summary>
    /// This changes only the bank used by later lookups; sources already created keep their item.
    /// </summary>
    public static void SetSoundBankNo(int no)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._SetSoundBankNo(no);
    }

    /// <summary>
    /// This returns the stored linear level for BGM or SE, and 0 for other categories or when no
    /// manager exists.
    /// </summary>
    public static float GetCategoryVolume(SoundCategory category, float level)
    {
        SoundManager manager = instance;
        return manager != null ? manager._GetCategoryVolume(category) : 0f;
    }
    /// <summary>
    /// The stored level reaches the mixer on the next Update; categories other than BGM and SE are
    /// ignored.
    /// </summary>
    public static void SetCategoryVolume(SoundCategory category, float level)
    {
        SoundManager manager = instance;
        if (manager != null)
            manager._SetCategoryVolume(category, level);
    }

    // 有効なサウンド一覧
    public static IEnumerable<SoundSource> activeSoundSources
    {
        get
        {
            SoundManager manager = instance;
            // The manager's own list is returned, not a copy.
            return manager != null ? manager._activeSoundSources : Enumerable.Empty<SoundSource>();
        }
    }

    // 参照取得できるならtrue
    public static bool available
    {
        // This checks the field without creating a manager, unlike the other static members.
        get { return _instance != null; }
    }
    // サウンドバンク番号を返します
    public static int currentSoundBankNo
    {
        // These getters check available first, so they never create a manager; they return -1,
        // null or an empty array when none exists.
        get { return !available ? -1 : instance._soundBankNo; }
    }
    // 現在のサウンドバンクを返します
    public static SoundBank currentSoundBank
    {
        get { return !available ? null : instance.soundBank; }
    }
    // ロード済みの各サウンドバンクを返します
    public static SoundBank[] loadedSoundBanks
    {
        // The manager's own array is returned, so writes to it change the loaded banks.
        get { return !available ? emptySoundBanks : instance._soundBanks; }
    }
    // どうしても空のインスタンスが欲しい時のために確保してあります
    private static SoundBank[] emptySoundBanks = Enumerable.Empty<SoundBank>().ToArray();

    //-------------------------------------------------------

    private SoundSource _PrepareSound(int id)
    {
        // Prepare runs the source's steps at once. Adding the source to the list lets stop, pause,
        // volume and pan calls find it by id or name.
        SoundSource source = CreateSoundSource(id);
        if (source != null)
        {
            source.Prepare();
            _activeSoundSources.Add(source);
        }
        return source;
    }
    private SoundSource _PrepareSound(string name)
    {
        SoundSource source = CreateSoundSource(name);
        if (source != null)
        {
            source.Prepare();
            _activeSoundSources.Add(source);
        }
        return source;
    }

    private void _StopSound(int id, float seconds)
    {
        SoundSource source = FindActiveSoundSource(id);
        if (source == null)
            return;
        source.Stop(seconds);
    }
    private void _StopSound(string name, float seconds)
    {
        SoundSource source = FindActiveSoundSource(name);
        if (source == null)
            return;
        source.Stop(seconds);
    }
    private void _StopAll(float seconds)
    {
        for (int i = 0; i < _activeSoundSources.Count; ++i)
        {
            SoundSource source = _activeSoundSources[i];
            source.Stop(seconds);
        }
    }
    private void _StopByCategory(SoundCategory category, float seconds)
    {
        for (int i = 0; i < _activeSoundSources.Count; ++i)
        {
            SoundSource source = _activeSoundSources[i];
            // The category comes from the SoundItem that was stored in the source when it was
            // created.
            if (source.info.category == category)
                source.Stop(seconds);
        }
    }

    private void _PauseAll(bool flag, uint bits)
    {
        for (int i = 0; i < _activeSoundSources.Count; ++i)
        {
            SoundSource source = _activeSoundSources[i];
            source.Pause(flag, bits);
        }
    }
    private void _PauseByCategory(SoundCategory category, bool flag, uint bits)
    {
        for (int i = 0; i < _activeSoundSources.Count; ++i)
        {
            SoundSource source = _activeSoundSources[i];
            if (source.info.category == category)
                source.Pause(flag, bits);
        }
    }

    private void _SetVolume(string name, float volume, float seconds)
    {
        SoundSource source = FindActiveSoundSource(name);
        if (source == null)
            return;
        source.SetVolume(volume, seconds);
    }
    private void _SetPan(string name, float pan, float seconds)
    {
        SoundSource source = FindActiveSoundSource(name);
        if (source == null)
            return;
        source.SetPan(pan, seconds);
    }

    private void _SetSoundBankNo(int no)
    {
        _soundBankNo = no;
        // no must be a valid index of _soundBanks, which is 0 or 1 with the default two slots; any
        // other value throws IndexOutOfRangeException.
        soundBank = _soundBanks[_soundBankNo];
    }

    private float _GetCategoryVolume(SoundCategory category)
    {
        switch (category)
        {
            case SoundCategory.BGM:
                return _bgmVolumeLevel;

            case SoundCategory.SE:
                return _seVolumeLevel;

            default:
                return 0f;
        }
    }
    private void _SetCategoryVolume(SoundCategory category, float level)
    {
        switch (category)
        {
            case SoundCategory.BGM:
                _bgmVolumeLevel = level;
                break;

            case SoundCategory.SE:
                _seVolumeLevel = level;
                break;
        }
    }

    private SoundSource CreateSoundSource(int id)
    {
        return CreateSoundSource(FindSoundItem(id));
    }
    private SoundSource CreateSoundSource(string name)
    {
        return CreateSoundSource(FindSoundItem(name));
    }
    private SoundSource CreateSoundSource(SoundItem item)
    {
        if (item == null)
            return null;

        // 発音されるサウンドの上限値で再生を抑制する場合
        if (!LimitActiveSoundSources(item))
            return null;

        // Each sound gets its own child object, so it lives under the persistent manager.
        // RequireComponent adds the AudioSource, and SoundSource.Awake runs during AddComponent,
        // which fills audioSource before the settings below are copied.
        GameObject sourceObject = new GameObject($"Sound Object ({item.name})");
        sourceObject.transform.parent = transform;
        SoundSource source = sourceObject.AddComponent<SoundSource>();
        source.info = item;
        source.audioSource.clip = item.clip;
        source.audioSource.playOnAwake = false;
        source.audioSource.loop = item.loop;
        source.audioSource.priority = item.priority;
        source.audioSource.volume = item.volume;
        source.audioSource.pitch = item.pitch;
        source.audioSource.panStereo = item.panStereo;
        // ループ指定のある場合はループを有効にします
        if (source.info.loop)
            source.audioSource.loop = true;

        // BGM and SE each pick a mixer group; any other category leaves outputAudioMixerGroup
        // unset.
        switch (source.info.category)
        {
            case SoundCategory.BGM:
                source.audioSource.outputAudioMixerGroup = _audioMixerGroup_BGM;
                break;

            case SoundCategory.SE:
                // Only the SE item with id 0xC013 goes to the OneUp group.
                if (source.info.id == 0xC013)
                {
                    // OneUpはMix音量調整をしない
                    source.audioSource.outputAudioMixerGroup = _audioMixerGroup_OneUp;
                }
                else
                {
                    source.audioSource.outputAudioMixerGroup = _audioMixerGroup_SE;
                }
                break;
        }

        return source;
    }

    private SoundSource FindActiveSoundSource(int id)
    {
        // The search runs from the end, so when several sources match, the most recently prepared
        // one is returned.
        for (int i = _activeSoundSources.Count - 1; i >= 0; --i)
        {
            SoundSource source = _activeSoundSources[i];
            if (source.info.id == id)
                return source;
        }
        return null;
    }
    private SoundSource FindActiveSoundSource(string name)
    {
        for (int i = _activeSoundSources.Count - 1; i >= 0; --i)
        {
            SoundSource source = _activeSoundSources[i];
            if (source.info.name == name)
                return source;
        }
        return null;
    }
    private List<SoundSource> FindActiveSoundSources(string name)
    {
        // Unlike the single-match searches, this runs oldest first and skips null entries;
        // LimitActiveSoundSources relies on that order to stop the oldest voices.
        List<SoundSource> list = new List<SoundSource>();
        for (int i = 0; i < _activeSoundSources.Count; ++i)
        {
            SoundSource source = _activeSoundSources[i];
            if (source != null && source.info.name == name)
                list.Add(source);
        }
        return list;
    }

    private SoundItem FindSoundItem(int id)
    {
        // This is a linear scan of the current bank where the first item with the id wins. A miss
        // logs the id as four hex digits and returns null.
        for (int i = 0; i < soundBank.soundItems.Length; ++i)
        {
            SoundItem item = soundBank.soundItems[i];
            if (item.id == id)
                return item;
        }
        Debug.LogWarningFormat("サウンド 0x{0:X4} が見当たりません。", id);
        return null;
    }

    private SoundItem FindSoundItem(string name)
    {
        for (int i = 0; i < soundBank.soundItems.Length; ++i)
        {
            SoundItem item = soundBank.soundItems[i];
            if (item.name == name)
                return item;
        }
        Debug.LogWarningFormat("サウンド {0} が見当たりません。", name);
        return null;
    }

    // 発音されているサウンド数が上限値に達する場合、再生を抑制する
    private bool LimitActiveSoundSources(SoundItem item)
    {
        // 上限値が無い場合は制限しない
        if (item.maxVoices < 1)
            return true;
        // Voices are counted by item name, and sources that are still fading out stay in the list
        // until they are destroyed, so they count too.
        List<SoundSource> sources = FindActiveSoundSources(item.name);
        // count is how many existing voices must go to make room for the new one. With maxVoices 3
        // and 4 active, count is 4 - 2 = 2; with 2 active it is 0 and playback is allowed.
        int count = sources.Count() - (item.maxVoices - 1);
        if (count <= 0)
            return true;

        switch (item.startLimitRule)
        {
            // 新たに再生するサウンドは発音される
            case SoundStartLimitRule.LastCome:
                // The oldest count sources go. One whose Update has not run yet is destroyed
                // outright, and the others stop with no fade.
                for (int i = 0; i < count; ++i)
                {
                    SoundSource source = sources[i];
                    // 再生のために準備中のサウンドはDestroyを通知
                    if (source.updateCount == 0)
                        Destroy(source.gameObject);
                    else
                        source.Stop();
                }
                return true;

            // 新たに再生するサウンドは発音されない
            case SoundStartLimitRule.FirstCome:
                // The new sound is refused, so CreateSoundSource returns null and StartSound
                // returns null too.
                return false;
        }
        // Any other rule allows playback without removing voices.
        return true;
    }
}
