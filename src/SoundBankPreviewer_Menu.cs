/*
 * Lets a tester browse and play the sounds in SoundManager's loaded banks. Update runs a step
 * machine: it initializes SoundManager, waits until it is ready, applies both category volumes and
 * starts one sound. In Idle it reads keys to change bank, change item with auto-repeat, play,
 * stop, pause BGM, toggle a repeating sound, or begin auto-play. Auto-play plays each item from
 * the selected one to the end of the bank, then restores the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundBankPreviewer_Menu : MonoBehaviour {
	public Text stepText;
	public Text soundBankText;
	public Text soundItemText;
	public Slider bgmVolumeValueSlider;
	public Text bgmVolumeValueText;
	public Slider seVolumeValueSlider;
	public Text seVolumeValueText;
	/// <summary>
	/// Volumes are whole steps from 0 to 10 and are divided by 10 for SoundManager, so 8 becomes
	/// 0.8.
	/// </summary>
	[Range(0, 10)]
	[SerializeField]
	private int _bgmVolume;
	[Range(0, 10)]
	[SerializeField]
	private int _seVolume;
	private int _soundItemIdx;
	private SoundSource _autoPlaySoundSource;
	private float _autoPlayPrevTime;
	private int _autoPlaySoundItemIdxBak;
	private bool _paused;
	/// <summary>
	/// The order matters because the display code tests _step &gt;= Idle, and every step from Idle
	/// onward relies on SoundManager being ready.
	/// </summary>
	private enum Step {
		Initialize,
		Initializing,
		Idle,
		AutoPlay_Start,
		AutoPlay_Play,
		AutoPlay_Playing,
		AutoPlay_Finish
	};
	private Step _step;
	private IEnumerator _repeatPlayCo;

	[Flags]
	private enum Key {
		Left = 1 << 0,
		Right = 1 << 1
	};
	/// <summary>
	/// These are the keys held in the previous frame, used to find keys that are newly pressed.
	/// </summary>
	private Key _keyLev;
	private int _keyRepeatCount;
	private Key _keyRepeatOn;

	public float bgmVolume {
		get {
			return _bgmVolume;
		}
		set {
			// The cast truncates, so a slider value of 7.9 stores 7. The text updates even before
			// SoundManager is ready.
			_bgmVolume = (int)value;
			if (SoundManager.IsInitialized()) {
				SoundManager.SetCategoryVolume(SoundCategory.BGM, _bgmVolume / 10.0f);
			}
			bgmVolumeValueText.text = _bgmVolume.ToString();
		}
	}
	public float seVolume {
		get {
			return _seVolume;
		}
		set {
			_seVolume = (int)value;
			if (SoundManager.IsInitialized()) {
				SoundManager.SetCategoryVolume(SoundCategory.SE, _seVolume / 10.0f);
			}
			seVolumeValueText.text = _seVolume.ToString();
		}
	}
	private SoundBank[] soundBanks {
		get {
			return SoundManager.loadedSoundBanks;
		}
	}
	private SoundBank currentSoundBank {
		get {
			return SoundManager.currentSoundBank;
		}
	}
	private SoundItem currentSoundItem {
		get {
			// The index is reset on a bank change, so it stays inside the current bank.
			return currentSoundBank.soundItems[_soundItemIdx];
		}
	}

	private void Start() {
		_bgmVolume = 8;
		bgmVolumeValueText.text = _bgmVolume.ToString();
		_seVolume = 8;
		seVolumeValueText.text = _seVolume.ToString();
	}
	private void Update() {
		switch (_step) {
		case Step.Initialize:
			SoundManager.Initialize();
			_step = Step.Initializing;
			break;
		case Step.Initializing:
			if (SoundManager.IsInitialized()) {
				bgmVolumeValueSlider.interactable = true;
				seVolumeValueSlider.interactable = true;
				// These calls push volumes that the setters could not send before initialization
				// finished.
				SoundManager.SetCategoryVolume(SoundCategory.BGM, bgmVolume / 10.0f);
				SoundManager.SetCategoryVolume(SoundCategory.SE, seVolume / 10.0f);
				SoundManager.StartSound(16389);
				_step = Step.Idle;
			}
			break;
		case Step.Idle:
			Key keyV = 0;
			if (Input.GetKey(KeyCode.LeftArrow)) {
				keyV |= Key.Left;
			}
			if (Input.GetKey(KeyCode.RightArrow)) {
				keyV |= Key.Right;
			}
			// XOR with last frame's keys marks the keys that changed, and masking with keyV keeps
			// only new presses. For example, Left held while Right is newly pressed gives Right.
			Key keyD = keyV & (keyV ^ _keyLev);
			if (keyV == 0) {
				_keyRepeatCount = 0;
				_keyRepeatOn = (Key)0;
			} else if (keyD != 0) {
				// After a new press, the held key repeats about 30 frames later. From then on the
				// count is reset to 1 each time, so the key repeats every frame while it stays
				// held.
				_keyRepeatCount = 30;
				_keyRepeatOn = keyD;
			} else if (_keyRepeatOn != 0) {
				_keyRepeatCount--;
				if (_keyRepeatCount <= 0) {
					_keyRepeatCount = 1;
					keyD = _keyRepeatOn;
				}
			}
			_keyLev = keyV;
			
			if (Input.GetKeyDown(KeyCode.Q)) {
				_paused = !_paused;
				if (_paused) {
					SoundManager.PauseByCategory(SoundCategory.BGM, true, uint.MaxValue);
				} else {
					SoundManager.PauseByCategory(SoundCategory.BGM, false, uint.MaxValue);
				}
			}
			if (Input.GetKeyDown(KeyCode.A)) {
				int soundBankNo = SoundManager.currentSoundBankNo;
				if (soundBankNo > 0) {
					soundBankNo--;
				} else {
					// Wraps from the first bank to the last, so with 3 banks, 0 becomes 2.
					soundBankNo = soundBanks.Length - 1;
				}
				SoundManager.SetSoundBankNo(soundBankNo);
				_soundItemIdx = 0;
			}
			if (Input.GetKeyDown(KeyCode.S)) {
				int soundBankNo = SoundManager.currentSoundBankNo;
				if (soundBankNo < soundBanks.Length - 1) {
					soundBankNo++;
				} else {
					soundBankNo = 0;
				}
				SoundManager.SetSoundBankNo(soundBankNo);
				_soundItemIdx = 0;
			}
			if ((Key.Left & keyD) != 0) {
				if (_soundItemIdx > 0) {
					_soundItemIdx--;
				} else {
					// Wraps from the first item to the last, matching the bank wrap.
					_soundItemIdx = currentSoundBank.soundItems.Length - 1;
				}
			}
			if ((Key.Right & keyD) != 0) {
				if (_soundItemIdx < currentSoundBank.soundItems.Length - 1) {
					_soundItemIdx++;
				} else {
					_soundItemIdx = 0;
				}
			}
			if (Input.GetKeyDown(KeyCode.Z)) {
				SoundManager.StartSound(currentSoundItem.id);
			}
			if (Input.GetKeyDown(KeyCode.X)) {
				SoundManager.StopAll(0.0f);
			}
			if (Input.GetKeyDown(KeyCode.C)) {
				_step = Step.AutoPlay_Start;
			}
			if (Input.GetKeyDown(KeyCode.R)) {
				// StopCoroutine needs the stored enumerator to stop this exact coroutine, and null
				// means that no coroutine is running.
				if (_repeatPlayCo == null) {
					_repeatPlayCo = RepeatPlayCo(16386, 0.25f);
					StartCoroutine(_repeatPlayCo);
				} else {
					StopCoroutine(_repeatPlayCo);
					_repeatPlayCo = null;
				}
			}
			break;
		case Step.AutoPlay_Start:
			// Saves the selection so that AutoPlay_Finish can restore it.
			_autoPlaySoundItemIdxBak = _soundItemIdx;
			_step = Step.AutoPlay_Play;
			break;
		case Step.AutoPlay_Play:
			_autoPlaySoundSource = SoundManager.StartSound(currentSoundItem.id);
			_autoPlayPrevTime = 0.0f;
			_step = Step.AutoPlay_Playing;
			break;
		case Step.AutoPlay_Playing:
			// Once the source stops, the next item plays; after the last item, auto-play ends.
			if (_autoPlaySoundSource.state == SoundSource.State.Stopped) {
				if (_soundItemIdx < currentSoundBank.soundItems.Length - 1) {
					_soundItemIdx++;
					_step = Step.AutoPlay_Play;
				} else {
					_step = Step.AutoPlay_Finish;
				}
			} else if (_autoPlaySoundSource.audioSource.loop &&
					_autoPlaySoundSource.audioSource.time < _autoPlayPrevTime) {
				// A looping clip never stops by itself, so a playback time lower than last frame's
				// means it has wrapped. The clip is then faded out over 0.5 seconds.
				_autoPlaySoundSource.Stop(0.5f);
			} else if (Input.GetButtonDown("P1 RD")) {
				SoundManager.StopSound(currentSoundItem.id, 0.0f);
			} else if (Input.GetButtonDown("P1 RU")) {
				// Ends auto-play early; the selection is still restored.
				_step = Step.AutoPlay_Finish;
			}
			// Records the playback time for the wrap check on the next frame, and is skipped while
			// the source has no AudioSource.
			if (_autoPlaySoundSource.audioSource != null) {
				_autoPlayPrevTime = _autoPlaySoundSource.audioSource.time;
			}
			break;
		case Step.AutoPlay_Finish:
			_soundItemIdx = _autoPlaySoundItemIdxBak;
			_autoPlaySoundSource.Stop();
			_autoPlaySoundSource = null;
			_step = Step.Idle;
			break;
		}
		stepText.text = "Step: " + _step.ToString();
		// Before Idle, SoundManager may not be ready, so the bank and item text are left as they
		// were.
		if (_step >= Step.Idle) {
			soundBankText.text = string.Format("{0}/{1} {2}",
				SoundManager.currentSoundBankNo+1,
				soundBanks.Length,
				currentSoundBank.name);
			// The id is shown as four hex digits between 0 and H, so id 255 displays as 000FFH.
			soundItemText.text = string.Format("{0}/{1} 0{2:X4}H {3}",
				_soundItemIdx+1,
				currentSoundBank.soundItems.Length,
				currentSoundItem.id,
				currentSoundItem.name);
		}
	}
	/// <summary>
	/// Starts the sound every waitSec seconds until R is pressed again in Idle. Leaving Idle does
	/// not stop it.
	/// </summary>
	private IEnumerator RepeatPlayCo(int id, float waitSec) {
		while (true) {
			SoundManager.StartSound(id);
			yield return new WaitForSeconds(waitSec);
		}
	}
}
