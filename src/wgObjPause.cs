/*
 * Opens the pause menu on a fresh Start press: pauses all sound, plays a sound and loads MainMenu
 * additively. While paused it re-requests the Main pause every step, because that request lasts
 * one step. It keeps doing so until the load is done and MainMenu is unloaded, then resumes sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class wgObjPause : wgObjBase
{
	bool isPause;
	AsyncOperation AO;

	Common.InputManager m_Input = new Common.InputManager();
	/// <summary>
	/// Starting true means a Start already held at creation does not open the menu.
	/// </summary>
	bool m_OldLevStart = true;

	public override void _Step()
	{
		if( isPause )
		{
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.Main, false );
			if( !AO.isDone )
			{
				return;
			}
			// 一応、終了を確認
			if( SceneManager.GetSceneByName("MainMenu").isLoaded )
			{
				return;
			}
			SoundManager.PauseAll(false, uint.MaxValue);
			isPause = false;
			return;
		}
		if( GameMain.ChkPadActive() && !GameMain.isTitleDemo )
		{
			bool	Flag = m_Input.LevStart() && !m_OldLevStart;
			m_OldLevStart = m_Input.LevStart();
			if( Flag )
			{
				MainMenu.m_Mode = MainMenu.Mode.Pause;
				SoundManager.PauseAll(true, uint.MaxValue);
				SoundManager.StartSound( 16389 );
				AO	= SceneManager.LoadSceneAsync( "MainMenu" , LoadSceneMode.Additive );
				isPause = true;
			}
		}
		if( GameMain._GameMain )
		{
			UnityStandardAssets.ImageEffects.BlurOptimized BC = GameMain._GameMain.m_BarCam.GetComponent< UnityStandardAssets.ImageEffects.BlurOptimized >() as UnityStandardAssets.ImageEffects.BlurOptimized;
		}
	}
}
