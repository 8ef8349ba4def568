/*
 * Test menu that creates and initializes a NetSys on Start and calls its Update every frame. It
 * unlocks trophy 0 on P1 RR only while the state is None, and it draws the state and result at x
 * 500.
 */
using UnityEngine;

public class TrophyTest_Menu : MonoBehaviour {
	private NetSys _netSys;

	// Use this for initialization
	void Start () {
		_netSys = NetSys.Create();
		_netSys.Initialize();
	}
	
	// Update is called once per frame
	void Update () {
        _netSys.Update();

		// 通信終了
		if(_netSys.state == NetSys.State.None) {
			if(Input.GetButtonDown("P1 RR")) {
				_netSys.UnlockTrophy(0);
			}
		}
	}

	public void OnGUI() {
		var style = new GUIStyle(GUI.skin.GetStyle ("Label"));
		float fontHeight = style.lineHeight;
		// Each label box is one line plus vertical padding tall, and the next row starts one line
		// height lower.
		float boxHeight = fontHeight + style.padding.top + style.padding.bottom;

		float posY = 10;

		if(_netSys != null) {
			GUI.Label(new Rect(500, posY, 300, boxHeight), "_netSys.state = " + _netSys.state);
			posY += fontHeight;
			GUI.Label(new Rect(500, posY, 300, boxHeight), "_netSys.result = " + _netSys.result);
		}
	}
}
