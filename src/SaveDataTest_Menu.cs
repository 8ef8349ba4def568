/*
 * Runs a save and load test from four controller buttons. In the None step, a press calls
 * SaveDataManager.Save or Load, or destroys the manager's GameObject. Update then polls
 * SaveDataManager.state each frame until it reads None again, and logs SaveDataManager.result
 * once. OnGUI draws the state and result only while the singleton is already cached, so drawing
 * never creates it.
 */
using UnityEngine;

public class SaveDataTest_Menu : MonoBehaviour {

	private enum Step {
		None,
		Saving,
		Saved,
		Loading,
		Loaded
	};
	private Step _step;

	// Use this for initialization
	private void Start () {
		_step = Step.None;
	}

	// Update is called once per frame
	private void Update () {
		switch (_step) {
		case Step.None:
			if (Input.GetButtonDown("P1 RR")) {
				Debug.Log("Saving A...");
				SaveDataManager.Save();
				_step = Step.Saving;
			}
			// This does the same thing as the button above and differs only in the log text.
			if (Input.GetButtonDown("P1 RD")) {
				Debug.Log("Saving B...");
				SaveDataManager.Save();
				_step = Step.Saving;
			}
			if (Input.GetButtonDown("P1 RU")) {
				Debug.Log("Loading...");
				SaveDataManager.Load();
				_step = Step.Loading;
			}
			if (Input.GetButtonDown("P1 RL")) {
				Debug.Log("Destroying...");
				Destroy(SaveDataManager.instance.gameObject);
			}
			break;
		case Step.Saving:
			// Wait here until the save system reports None before reading the result.
			if (SaveDataManager.state == SaveDataSys.State.None) {
				_step = Step.Saved;
			}
			break;
		// Saved lasts a single frame: it logs the result and returns to None so that new input is
		// read again.
		case Step.Saved:
			Debug.Log("result = "+SaveDataManager.result.ToString());
			_step = Step.None;
			break;
		case Step.Loading:
			if (SaveDataManager.state == SaveDataSys.State.None) {
				_step = Step.Loaded;
			}
			break;
		case Step.Loaded:
			Debug.Log("result = "+SaveDataManager.result.ToString());
			_step = Step.None;
			break;
		}
	}

	public void OnGUI() {
		if (SingletonMonoBehaviour<SaveDataManager>.available) {
			GUI.Label(new Rect(10,10,720,20), "SaveDataSys.status = "+SaveDataManager.state.ToString());
			GUI.Label(new Rect(10,30,720,20), "SaveDataSys.result = "+SaveDataManager.result.ToString());
		}
	}
}
