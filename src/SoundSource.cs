/*
 * Each SoundSource plays one SoundItem through its AudioSource as a step machine. Prepare and Play
 * set request flags and run steps immediately, Update runs them again every frame, and Stop only
 * sets a flag that the next run acts on. A sound goes from loading its clip, through playing, to a
 * fade-out driven by stopVolume. It ends by destroying its own GameObject, which is how
 * SoundManager drops it from its list. Pause is a set of bits that must all clear before playback
 * resumes.
 */
using UnityEngine;

// サウンド
[RequireComponent(typeof(AudioSource))]
public class SoundSource : MonoBehaviour {
    public SoundItem info;
    public AudioSource audioSource;
    /// <summary>
    /// This is the volume set by callers; it is multiplied with the item's volume and stopVolume
    /// when written to the AudioSource.
    /// </summary>
    [SerializeField] private SoundVolume _volume = new SoundVolume {value = 1.0f};
    [SerializeField] private SoundPan _pan = new SoundPan();
    /// <summary>
    /// This fade is used only for stopping: it is reset to 1 on Prepare and driven to 0 over
    /// stopSeconds on Stop.
    /// </summary>
    private SoundVolume stopVolume = new SoundVolume{value = 1.0f};

    // ステップ
    private enum Step
    {
        None = 0,
        Prepare,    // 準備指示
        Preparing,  // 準備中
        Prepared,   // 準備完了
        Play,
        Playing,
        Stop,
        Stopping,
        Stopped,
    }

    public float volume {
        get { return _volume.value; }
        set { _volume.Set(value, 0.0f); }
    }
    public float pan {
        get { return _pan.value; }
        set { _pan.Set(value, 0.0f); }
    }

    /// <summary>
    /// This counts completed Update calls. A value of 0 tells SoundManager the source has not run a
    /// frame yet, so it may be destroyed instead of stopped.
    /// </summary>
    private int _updateCount;
    private Step step;
    private bool prepareRequested;
    private bool playRequested;
    private bool stopRequested;
    private float stopSeconds;
    /// <summary>
    /// Each set bit is one pause reason; _restTime does not run down while any bit is set.
    /// </summary>
    private uint _pauseBits;
    private PauseState _pauseState;
    private float _restTime;

    public int updateCount {
        get {
            return _updateCount;
        }
    }
    public PauseState pauseState {
        get {
            return _pauseState;
        }
    }

	void Awake () {
        audioSource = GetComponent<AudioSource>();
	}
	
	void Update () {
        RunSteps();
        ++_updateCount;
	}

    void OnDestroy() {
    }

    // 動きが停止するまでステップを実行する
    private void RunSteps() {
        // Steps run until one leaves the step unchanged, so several transitions can happen in one
        // call. For example, Play on a source whose clip is loaded reaches Playing at once.
        while(true) {
            var prev = step;
            RunStep();
            if(step == prev)
                break;
        }
    }

    // ステップ毎の動き
    private void RunStep() {
        switch(step) {
            case Step.None:
                if (this.stopRequested) {
                    step = Step.Stopped;
                } else if (this.prepareRequested || this.playRequested) {
                    step = Step.Prepare;
                }
                break;
            case Step.Prepare:
                // stopVolume is reset and both faders are applied with zero elapsed time, so the
                // first audible frame uses the current volume and pan.
                this.stopVolume.Set(1.0f, 0.0f);
                UpdateVolume(0f);
                UpdatePan(0f);
                // Streaming clips and clips whose data is unloaded are asked to load their data
                // before the wait for Loaded.
                if (audioSource.clip != null && (audioSource.clip.loadType == AudioClipLoadType.Streaming || audioSource.clip.loadState == AudioDataLoadState.Unloaded))
                {
                    audioSource.clip.LoadAudioData();
                }
                step = Step.Preparing;
                break;

            case Step.Preparing:
                // While the clip reports Loading, the step stays Preparing and is checked again
                // next frame. A missing clip, or one that is failed or still unloaded, ends the
                // sound.
                if(audioSource == null || audioSource.clip == null) {
                    step = Step.Stopped;
                } else {
                    switch(audioSource.clip.loadState) {
                        case AudioDataLoadState.Loaded:
                            step = Step.Prepared;
                            break;

                        case AudioDataLoadState.Unloaded:
                        case AudioDataLoadState.Failed:
                            step = Step.Stopped;
                            break;
                    }
                }
                break;

            case Step.Prepared:
                // A prepared sound waits here until Play. A stop requested during loading takes
                // effect only once loading has finished.
                if (this.stopRequested) {
                    step = Step.Stopped;
                } else if (this.playRequested) {
                    step = Step.Play;
                }
                break;

            case Step.Play:
                if(audioSource == null) {
                    step = Step.Stopped;
                } else {
                    // Example: a 3 s clip at pitch 1.5 gives a _restTime of 2 s. At pitch 0 the
                    // division gives infinity, so playFinished never becomes true.
                    audioSource.Play();
                    // Remaining time is taken from the clip length scaled by pitch.
                    _restTime = audioSource.clip.length / Mathf.Abs(audioSource.pitch);
                    step = Step.Playing;
                }
                break;

            case Step.Playing:
            {
                var deltaTime = Time.deltaTime;
                if (_pauseBits == 0U) _restTime -= deltaTime;
                UpdateVolume(deltaTime);
                UpdatePan(deltaTime);
                // A stop request while playing goes through Stop to fade out, while a natural end
                // skips the fade.
                if (this.stopRequested) {
                    step = Step.Stop;
                } else if(audioSource == null || playFinished) {
                    step = Step.Stopped;
                }
                break;
            }

            case Step.Stop:
                step = Step.Stopping;
                // The fade length comes from the last Stop call. Stopping ends when the fade is no
                // longer active or when the clip runs out.
                stopVolume.Set(0.0f, stopSeconds);
                break;

            case Step.Stopping:
            {
                var deltaTime = Time.deltaTime;
                if (_pauseBits == 0U) _restTime -= deltaTime;
                UpdateVolume(deltaTime);
                UpdatePan(deltaTime);
                if(audioSource == null || playFinished || !stopVolume.isActive) {
                    step = Step.Stopped;
                }
                break;
            }

            case Step.Stopped:
            {
                // Destroy takes effect at the end of the frame. The step stays Stopped, so
                // RunSteps exits.
                Destroy(gameObject);
                break;
            }
        }
    }

    // 音量を更新する
    private void UpdateVolume(float t) {
        // Both volumes are advanced on every frame.
        if(_volume.Update(t) | stopVolume.Update(t)) {
            if(audioSource != null) {
                // Example: an item volume of 0.8, a caller volume of 0.5 and a stopVolume of 1
                // give 0.4.
                audioSource.volume = info.volume * _volume.value * stopVolume.value;
            }
        }
    }

    // パンを更新する
    private void UpdatePan(float t) {
        if(_pan.Update(t) && audioSource != null) {
            // The fader is an offset on the item's pan, so 0.6 plus 0.7 is clamped to 1.
            audioSource.panStereo = Mathf.Clamp(info.panStereo + _pan.value, -1f, 1f);
        }
    }

    // 準備開始
    public void Prepare() {
        prepareRequested = true;
        // Steps run at once, so a clip that is already loaded is Prepared before the call returns.
        RunSteps();
   }

    // 再生開始
    public void Play() {
        playRequested = true;
        RunSteps();
    }

    // 停止開始
    public void Stop() {
        Stop(0.0f);
    }
    public void Stop(float seconds) {
        // No steps run here and the request is handled on the next Update. seconds is read when
        // the Stop step runs, so a second call before then replaces it.
        stopRequested = true;
        stopSeconds = seconds;
    }

    /// <summary>
    /// Example: Pause(true, 1) and Pause(true, 2) give bits 3. Pause(false, 1) leaves bit 2, so the
    /// sound stays paused, and Pause(false, 2) resumes it.
    /// </summary>
    public void Pause(bool flag, uint bits = uint.MaxValue) {
        if (flag) {
            _pauseBits |= bits;
            if (_pauseBits != 0U) {
                if (audioSource != null) {
                    audioSource.Pause();
                }
                _pauseState = PauseState.Paused;
            }
        } else {
            _pauseBits &= ~bits;
            if (_pauseBits == 0U) {
                if (audioSource != null) {
                    audioSource.UnPause();
                }
                _pauseState = PauseState.Unpaused;
            }
        }
    }

    // 音量変更指示
    public void SetVolume(float newVolume, float seconds) {
        this._volume.Set(newVolume, seconds);
    }

    // パン変更指示
    public void SetPan(float newPan, float seconds) {
        this._pan.Set(newPan, seconds);
    }

    // サウンドの状態
    public enum State
    {
        None = 0,
        Preparing,
        Prepared,
        Playing,
        Stopping,
        Stopped,
    }
    public enum PauseState
    {
        Unpaused = 0,
        Paused = 1,
    }
    /// <summary>
    /// None is reported as Stopped, the same as a finished sound.
    /// </summary>
    public State state {
        get {
            switch(step) {
                case Step.None:
                    return State.Stopped;

                case Step.Prepare:
                case Step.Preparing:
                    return State.Preparing;

                case Step.Prepared:
                    return State.Prepared;

                case Step.Play:
                case Step.Playing:
                    return State.Playing;

                case Step.Stop:
                case Step.Stopping:
                    return State.Stopping;

                case Step.Stopped:
                    return State.Stopped;

                default:
                    return State.Stopped;
            }
        }
    }

    private bool playFinished {
        get {
            // A paused sound never counts as finished, and _restTime does not decrease during
            // the pause.
            return _pauseBits == 0U && (audioSource != null && !audioSource.loop && _restTime <= 0f);
        }
    }
}
