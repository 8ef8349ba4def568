/*
 * Debug helper that also runs in the editor because of ExecuteInEditMode, and can log each
 * lifecycle callback. Update carries out stage reset or clear requests flagged by the debug menu,
 * copies the inspector's _isDebug into the static Debug flag, and counts frames per second.
 * DrawDebugWindow draws a cursor-driven menu read from pad triggers, and DrawResorceValue reports
 * heap and object counts; both use immediate-mode GUI calls.
 */
using System.Runtime.CompilerServices;
using System.Text;
using static Common;
using UnityEngine;

[ExecuteInEditMode]
public class GameDebug : MonoBehaviour
{
	public bool _isDebug;

	public BuildVersion m_BuildVersion;

	public GUISkin m_GUISkin;

	private bool _isEventsLog;

	public static bool Debug = false;

	/// <summary>
	/// Static switches set from the debug menu; DebugWindow is cleared whenever a menu action runs.
	/// </summary>
	public static bool DebugWindow = false;

	public static bool _PlayerMuteki = false;

	public static bool _PlayerAllControl = false;

	private float nextTime = 0f;

	private int frameCount = 0;

	private int fps;

	private float lastCollect = 0f;

	private float lastCollectNum = -1f;

	private float delta = 0f;

	private float lastDeltaTime = 0f;

	private int allocRate = 0;

	private int lastAllocMemory = 0;

	private int allocMem = 0;

	private int collectAlloc = 0;

	private int peakAlloc = 0;

	private InputManager m_Input = new InputManager();

	private int m_DebugWindowCursor;

	private int m_DebugWindowCursorCount;

	private bool m_ResetStage;

	private bool m_ClearStage;

	private int m_BuildIndex;

	private bool showInEditor = true;

	private float lastAllocSet = -9999f;

	private Pad m_Pad = new Pad();

	private void Reset()
	{
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.Reset");
		}
	}

	private void Awake()
	{
		// Captured once so that a reset reloads the scene that was active when this object woke.
		m_BuildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.Awake");
		}
	}

	public void OnEnable()
	{
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.OnEnable");
		}
	}

	private void Start()
	{
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.Start");
		}
	}

	public void OnDisable()
	{
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.OnDisable");
		}
	}

	private void OnDestroy()
	{
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.OnDestroy");
		}
	}

	private void Update()
	{
		// Menu actions only set these flags; the work is done here on the next Update, which then
		// returns without counting that frame.
		if (m_ResetStage)
		{
			m_ResetStage = false;
			DebugWindow = false;
			// Clears the static GameMain reference before reloading the same scene.
			GameMain._GameMain = null;
			UnityEngine.SceneManagement.SceneManager.LoadScene(m_BuildIndex);
			return;
		}
		if (m_ClearStage)
		{
			m_ClearStage = false;
			DebugWindow = false;
			GameMain.EnablePadActive(true);
			// Time-limited stages are cleared by zeroing the timer, and others by forcing the boss
			// clear.
			if (GameMain._GameMain.m_StageClearType == GameMain.STAGE_CLEAR_TYPE.Time)
			{
				GameMain.SetGameTimer(0f);
			}
			else
			{
				GameMain.ForceBossClear();
			}
			return;
		}
		if (_isEventsLog)
		{
			UnityEngine.Debug.Log("GameDebug.Update");
		}
		Debug = _isDebug;
		frameCount++;
		// nextTime starts at 0 and advances one second per report, so fps holds the frames counted
		// over each elapsed second; after a stall of several seconds it reports on consecutive
		// frames until it catches up.
		if (Time.time >= nextTime)
		{
			fps = frameCount;
			frameCount = 0;
			nextTime += 1f;
		}
	}

	public void OnGUI()
	{
	}

	private void DrawResorceValue()
	{
		int num = System.GC.CollectionCount(0);
		// A change in the generation-0 collection count marks a new collection: delta is the time
		// since the previous one, and collectAlloc keeps the heap size from the prior call.
		if ((float)num != lastCollectNum)
		{
			lastCollectNum = num;
			delta = Time.realtimeSinceStartup - lastCollect;
			lastCollect = Time.realtimeSinceStartup;
			lastDeltaTime = Time.deltaTime;
			collectAlloc = allocMem;
		}
		allocMem = (int)System.GC.GetTotalMemory(false);
		peakAlloc = (((allocMem > peakAlloc) ? allocMem : peakAlloc));
		// The rate is sampled at most every 0.3 s; a negative difference, such as after a
		// collection, keeps the previous rate.
		if (Time.realtimeSinceStartup - lastAllocSet > 0.3f)
		{
			int num2 = allocMem - lastAllocMemory;
			lastAllocMemory = allocMem;
			lastAllocSet = Time.realtimeSinceStartup;
			if (num2 >= 0)
			{
				allocRate = num2;
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("Currently allocated:\t");
		// Bytes are divided by 1,000,000 and labelled mb.
		stringBuilder.Append(((float)allocMem / 1E+06f).ToString("0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Peak allocated:\t");
		stringBuilder.Append(((float)peakAlloc / 1E+06f).ToString("0"));
		stringBuilder.Append("mb (last collect ");
		stringBuilder.Append(((float)collectAlloc / 1E+06f).ToString("0"));
		stringBuilder.Append(" mb)\n");
		stringBuilder.Append("Allocation rate:\t");
		stringBuilder.Append(((float)allocRate / 1E+06f).ToString("0.0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Collection frequency:\t");
		stringBuilder.Append(delta.ToString("0.00"));
		stringBuilder.Append("s\n");
		stringBuilder.Append("Last collect delta:\t");
		stringBuilder.Append(lastDeltaTime.ToString("0.000"));
		stringBuilder.Append("s (");
		stringBuilder.Append((1f / lastDeltaTime).ToString("0.0"));
		stringBuilder.Append(" fps)\n");
		stringBuilder.Append($"{fps:0.0} fps\n");
		// FindObjectsOfTypeAll also counts loaded assets and inactive objects.
		stringBuilder.Append("All\t\t" + Resources.FindObjectsOfTypeAll(typeof(Object)).Length + "\n");
		stringBuilder.Append("Textures\t\t" + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length + "\n");
		stringBuilder.Append("RendrtTextures\t" + Resources.FindObjectsOfTypeAll(typeof(RenderTexture)).Length + "\n");
		stringBuilder.Append("Meshes\t\t" + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length + "\n");
		stringBuilder.Append("Materials\t\t" + Resources.FindObjectsOfTypeAll(typeof(Material)).Length + "\n");
		stringBuilder.Append("GameObjects\t" + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length + "\n");
		stringBuilder.Append("Components\t" + Resources.FindObjectsOfTypeAll(typeof(Component)).Length + "\n");
		stringBuilder.Append("AudioClips\t\t" + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length + "\n");
		GUI.Box(new Rect(5f, 5f, 310f, 200f), string.Empty);
		GUI.Label(new Rect(10f, 5f, 1000f, 200f), stringBuilder.ToString());
	}

	private bool DrawDebugLabel(string Label)
	{
		// Each call takes the next row number. The row equal to the cursor is highlighted and
		// returns true, so the input checks after it apply only to the selected row.
		bool flag = m_DebugWindowCursorCount == m_DebugWindowCursor;
		if (flag)
		{
			GUI.color = new Color(1f, 0.8f, 0.3f);
			GUILayout.Label("> " + Label);
		}
		else
		{
			GUI.color = new Color(0.9f, 0.9f, 0.9f);
			GUILayout.Label("   " + Label);
		}
		m_DebugWindowCursorCount++;
		return flag;
	}

	private void DrawDebugWindow(int windowID)
	{
		GUI.skin = m_GUISkin;
		m_Pad.Update(0, false);
		// The row counter restarts on each draw, so after all the labels it equals the row count,
		// 8, which is used for cursor wrap.
		m_DebugWindowCursorCount = 0;
		if (DrawDebugLabel("デバッグ表示\t\t" + (_isDebug ? "ON" : "OFF")))
		{
			// Trigger 1 switches an option off and trigger 2 switches it on; action rows fire on
			// trigger 16 or a submit input.
			if (m_Pad.GetTrg(1))
			{
				_isDebug = false;
			}
			if (m_Pad.GetTrg(2))
			{
				_isDebug = true;
			}
		}
		if (DrawDebugLabel("プレイヤー無敵\t\t" + (_PlayerMuteki ? "ON" : "OFF")))
		{
			if (m_Pad.GetTrg(1))
			{
				_PlayerMuteki = false;
			}
			if (m_Pad.GetTrg(2))
			{
				_PlayerMuteki = true;
			}
		}
		if (DrawDebugLabel("エリアを強制クリア") && (m_Pad.GetTrg(16) || m_Input.TrgSubmit()))
		{
			m_ClearStage = true;
		}
		if (DrawDebugLabel("エリアをリセット") && (m_Pad.GetTrg(16) || m_Input.TrgSubmit()))
		{
			SoundManager.StopAll(0f);
			m_ResetStage = true;
		}
		if (DrawDebugLabel("このステージをクリアしたことにして\n\tステージセレクトへ戻る") && (m_Pad.GetTrg(16) || m_Input.TrgSubmit()))
		{
			DebugWindow = false;
			// Marks stage 0 and the current stage as cleared; stage 7 then loads CutInEdDemo, and
			// other stages load CutInStageClear.
			GameMain.SetStageClear(0);
			GameMain.SetStageClear(GameMain._GameMain.m_StageIndex);
			SoundManager.StopAll(0f);
			if (GameMain._GameMain.m_StageIndex == 7)
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene("CutInEdDemo");
			}
			else
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene("CutInStageClear");
			}
		}
		if (DrawDebugLabel("いきなりゲームオーバー") && (m_Pad.GetTrg(16) || m_Input.TrgSubmit()))
		{
			DebugWindow = false;
			GameMain._GameMain.m_ObjGameOver.StartGameOver();
		}
		if (DrawDebugLabel("全員1コン操作\t" + (_PlayerAllControl ? "ON" : "OFF")))
		{
			if (m_Pad.GetTrg(1))
			{
				_PlayerAllControl = false;
			}
			if (m_Pad.GetTrg(2))
			{
				_PlayerAllControl = true;
			}
		}
		GUILayout.Space(8f);
		if (DrawDebugLabel("ゲームを終了する") && (m_Pad.GetTrg(16) || m_Input.TrgSubmit()))
		{
			SoundManager.StopAll(0f);
			Application.Quit();
		}
		GUILayout.Space(8f);
		GUI.color = new Color(0.75f, 0.75f, 0.75f);
		GUI.color = Color.white;
		// Trigger 4 moves up and trigger 8 moves down, wrapping: up from row 0 goes to row 7, and
		// down from row 7 goes back to 0.
		if (m_Pad.GetTrg(4))
		{
			m_DebugWindowCursor--;
			if (m_DebugWindowCursor < 0)
			{
				m_DebugWindowCursor = m_DebugWindowCursorCount - 1;
			}
		}
		if (m_Pad.GetTrg(8))
		{
			m_DebugWindowCursor++;
			if (m_DebugWindowCursor >= m_DebugWindowCursorCount)
			{
				m_DebugWindowCursor = 0;
			}
		}
	}
}
