/*
 * Test menu for the asynchronous start of SoundManager. The P1 RR button requests Initialize,
 * Update then polls IsInitialized and starts sound 0x4005, P1 RD switches between banks 0 and 1,
 * and OnGUI shows the current stage.
 */
using UnityEngine;

public class SoundManagerInitializeTest_Menu : MonoBehaviour {
    private enum State
    {
        None = 0,
        Initialize,
        Initializing,
        Initialized,
    }
    private State _state = State.None;
    private int _soundBankNo;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Buttons are read only while idle or finished, so presses during loading are ignored.
        // Pressing RR after initializing calls Initialize on the loaded manager, which is already
        // done, so the sound starts again on the next frame.
        if(_state == State.None || _state == State.Initialized) {
            if(Input.GetButtonDown("P1 RR")) {
                _state = State.Initialize;
            }
            // Pressing RD before RR reaches the manager through an ordinary access, which loads it
            // synchronously.
            if(Input.GetButtonDown("P1 RD")) {
                _soundBankNo = (_soundBankNo == 0) ? 1 : 0;
                SoundManager.SetSoundBankNo(_soundBankNo);
            }
        }
        switch (_state) {
            case State.None:
                break;

            case State.Initialize:
                // まれにサウンドのロードを待たせる必要がある場合は非同期で初期化をしてください
                SoundManager.Initialize();
                _state = State.Initializing;
                break;

            case State.Initializing:
                // 初期化が終ったかを調べる
                if(SoundManager.IsInitialized()) {
                    _state = State.Initialized;
                    SoundManager.StartSound(0x4005);
                }
                break;

            case State.Initialized:
                break;
        }
	}

    public void OnGUI() {
        string message = "初期化してください！";
        switch (_state) {
            case State.None:
                message = "初期化してください！";
                break;

            case State.Initialize:
                message = "初期化します！";
                break;

            case State.Initializing:
                message = "初期化中です...";
                break;

            case State.Initialized:
                message = "初期化しました！";
                break;
        }
        GUI.Label(new Rect(10, 10, 320, 40), message);
    }
}
