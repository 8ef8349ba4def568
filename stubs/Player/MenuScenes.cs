// The host's part: builders of the front-end scenes (Common, MakerLogo, Title, menus, player and stage select, ranking).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScenes
{
	public static void Register()
	{
		Engine.RegisterScene("Common", BuildCommon);
		Engine.RegisterScene("MakerLogo", () => { SceneKit.Add<MakerLogo>("MakerLogo"); SceneKit.Activate(); });
		Engine.RegisterScene("Title", BuildTitle);
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("PlayerSelectSingle", BuildPlayerSelectSingle);
		Engine.RegisterScene("PlayerSelectMulti", BuildPlayerSelectMulti);
		Engine.RegisterScene("StageSelect", BuildStageSelect);
		Engine.RegisterScene("Ranking", BuildRanking);
		Engine.RegisterScene("UnLock", () => { SceneKit.Add<ThankYouForPlaying>("ThankYouForPlaying"); SceneKit.Activate(); });
	}

	private static void BuildCommon()
	{
		Common common = SceneKit.Add<Common>("Common");
		common.m_LocalizeStr = Resources.Load<LocalizeStrArray>("LocalizeStr");
		common.m_ButtonSprite = new Sprite[Enum.GetNames(typeof(Common.ButtonSprite)).Length];
		// The panels hold their texts, so that hiding a panel hides them.
		common.m_ButtonPanel = SceneKit.Child<Image>(common, "ButtonPanel");
		common.m_ButtonPanelL = SceneKit.Child<Image>(common.m_ButtonPanel, "L");
		common.m_ButtonPanelLText = SceneKit.Child<Text>(common.m_ButtonPanelL, "Text");
		common.m_ButtonPanelLKeyText = SceneKit.Child<Text>(common.m_ButtonPanelL, "KeyText");
		common.m_ButtonPanelR = SceneKit.Child<Image>(common.m_ButtonPanel, "R");
		common.m_ButtonPanelRText = SceneKit.Child<Text>(common.m_ButtonPanelR, "Text");
		common.m_ButtonPanelRKeyText = SceneKit.Child<Text>(common.m_ButtonPanelR, "KeyText");
		common.m_CaptionPanel = SceneKit.Child<Image>(common, "CaptionPanel");
		common.m_CaptionPanelText = SceneKit.Child<Text>(common.m_CaptionPanel, "Text");
		common.m_DialogPanel = SceneKit.Child<Image>(common, "DialogPanel");
		common.m_DialogPanelText = SceneKit.Child<Text>(common.m_DialogPanel, "Text");
		common.m_DialogPanelLText = SceneKit.Child<Text>(common.m_DialogPanel, "LText");
		common.m_DialogPanelRText = SceneKit.Child<Text>(common.m_DialogPanel, "RText");
		common.m_NetAnmImage = SceneKit.Child<Image>(common, "NetAnm");
		SceneKit.On<Animation>(common.m_NetAnmImage);
		SceneKit.Activate();
	}

	private static void BuildTitle()
	{
		Title title = SceneKit.Add<Title>("Title");
		title.m_AllMenu = SceneKit.Child<Transform>(title, "AllMenu").gameObject;
		Transform menu = SceneKit.Child<Transform>(title.m_AllMenu.transform, "MainMenu");
		title.m_MainMenu = menu.gameObject;
		title.m_MainPanel = SceneKit.Children<SFCGSpriteRenderer>(menu, "Panel", title.m_MainPanel.Length);
		title.m_MainCursorSpr = SceneKit.Child<SFCGSpriteRenderer>(menu, "Cursor");
		menu = SceneKit.Child<Transform>(title.m_AllMenu.transform, "SingleMenu");
		title.m_SingleMenu = menu.gameObject;
		title.m_SinglePanel = SceneKit.Children<SFCGSpriteRenderer>(menu, "Panel", title.m_SinglePanel.Length);
		title.m_SingleCursorSpr = SceneKit.Child<SFCGSpriteRenderer>(menu, "Cursor");
		menu = SceneKit.Child<Transform>(title.m_AllMenu.transform, "MultiMenu");
		title.m_MultiMenu = menu.gameObject;
		title.m_MultiPanel = SceneKit.Children<SFCGSpriteRenderer>(menu, "Panel", title.m_MultiPanel.Length);
		title.m_MultiCursorSpr = SceneKit.Child<SFCGSpriteRenderer>(menu, "Cursor");
		// The debug panel, with the setting GAME_DEBUG=1 (as the stages' GameDebug): one button a
		// method, captioned with its name; the event system selects the first (Vertical moves, Submit clicks).
		if (Environment.GetEnvironmentVariable("GAME_DEBUG") == "1")
		{
			Transform panel = SceneKit.Child<Transform>(title, "DebugPanel");
			title.m_DebugPanel = panel.gameObject;
			title.m_EventSystem = SceneKit.Child<EventSystem>(title, "EventSystem");
			UnityAction[] clicks = { () => title.StartCoroutine("DebugAllUnlockSeq"), title.DebugFlagColorOn, title.DebugFlagHardOn,
				title.DebugFlagSoundOn, title.DebugClearAllAchievement };
			string[] names = { "DebugAllUnlockSeq", "DebugFlagColorOn", "DebugFlagHardOn", "DebugFlagSoundOn", "DebugClearAllAchievement" };
			for (int i = 0; i < clicks.Length; i++)
			{
				Button button = SceneKit.Child<Button>(panel, names[i]);
				button.onClick.AddListener(clicks[i]);
				SceneKit.Child<Text>(button, "Text").text = names[i];
				if (i == 0)
				{
					title.m_EventSystem.firstSelectedGameObject = button.gameObject;
				}
			}
		}
		SceneKit.Activate();
	}

	/// <summary>The option and pause menus: one page per MainMenu.MenuType, in its order, each with the panels that it indexes.</summary>
	private static void BuildMainMenu()
	{
		MainMenu main = SceneKit.Add<MainMenu>("MainMenu");
		Transform title = SceneKit.Child<Transform>(main, "Title");
		main.m_ObjTitle = title.gameObject;
		string[] types = Enum.GetNames(typeof(MainMenu.MenuType));
		main.m_TitleText = new Text[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			main.m_TitleText[i] = SceneKit.Child<Text>(title, types[i]);
			SceneKit.On<MenuTitlePanel>(main.m_TitleText[i]).m_Keyword = "MainMenuTitle" + types[i];
		}
		main.m_Menu = new MenuBase[types.Length];

		OptionMenu option = Page<OptionMenu>(main, MainMenu.MenuType.Option, "MainMenuDisplay", "MainMenuInput", "MainMenuKeyboard",
			"MainMenuBGM", "MainMenuSE", "MainMenuOldSound", "MainMenuManual", "MainMenuLanguage");
		Value(option, (int)OptionMenu.PnlIdx.BGM, MenuPanelA.Mode.Volume, 0, 10);
		Value(option, (int)OptionMenu.PnlIdx.SE, MenuPanelA.Mode.Volume, 0, 10);
		Value(option, (int)OptionMenu.PnlIdx.OldSound, MenuPanelA.Mode.OnOff, 0, 1);
		Value(option, (int)OptionMenu.PnlIdx.Localize, MenuPanelA.Mode.VolumeString, 0, 1).m_VolumeStr = new string[] { "日本語", "English" };

		Page<PauseMenu>(main, MainMenu.MenuType.Pause, "MainMenuReturnGame", "MainMenuOption", "MainMenuToTitle");

		DisplayMenu display = Page<DisplayMenu>(main, MainMenu.MenuType.Display, "MainMenuResolution", "MainMenuFullScreen",
			"MainMenuAspect", "MainMenuScale", "MainMenuScanLine", "MainMenuDefault");
		Value(display, (int)DisplayMenu.PnlIdx.Resolution, MenuPanelA.Mode.VolumeString, 0, 0);
		Value(display, (int)DisplayMenu.PnlIdx.WindowMode, MenuPanelA.Mode.OnOff, 0, 1);
		Value(display, (int)DisplayMenu.PnlIdx.Aspect, MenuPanelA.Mode.Volume, 100, 112);
		Value(display, (int)DisplayMenu.PnlIdx.Scale, MenuPanelA.Mode.Volume, 80, 100);
		Value(display, (int)DisplayMenu.PnlIdx.ScanLine, MenuPanelA.Mode.Volume, 0, 10);

		// Panel 0 is the 1-based player whose pad buttons panels 1-3 set; 4 resets them, 5 goes back.
		InputMenu input = Page<InputMenu>(main, MainMenu.MenuType.Input, "MainMenuPlayer", "MainMenuShot", "MainMenuJump", "MainMenuBomb",
			"MainMenuDefault", "MainMenuBack");
		Value(input, 0, MenuPanelA.Mode.Volume, 1, Common.m_SaveData.m_PlayerData.Length);
		for (int i = 1; i <= 3; i++)
		{
			Value(input, i, MenuPanelA.Mode.Pad, 0, 0);
		}

		// The manual pages, one language each, page through themselves: no panels.
		ManualMenu manual = Page<ManualMenu>(main, MainMenu.MenuType.Manual);
		manual.m_ManualPanelJp = new[] { SceneKit.Child<ManualPanel>(manual, "Jp") };
		manual.m_ManualPanelEn = new[] { SceneKit.Child<ManualPanel>(manual, "En") };
		SceneKit.On<Image>(manual.m_ManualPanelJp[0]);
		SceneKit.On<Image>(manual.m_ManualPanelEn[0]);

		KeyboardMenu keyboard = Page<KeyboardMenu>(main, MainMenu.MenuType.Keyboard, "MainMenuShot", "MainMenuJump", "MainMenuBomb",
			"MainMenuDefault", "MainMenuBack");
		for (int i = (int)KeyboardMenu.PnlIdx.ShotKey; i <= (int)KeyboardMenu.PnlIdx.BomcKey; i++)
		{
			Value(keyboard, i, MenuPanelA.Mode.Keyboard, 0, 0);
		}
		SceneKit.Activate();
	}

	/// <summary>A page of the menu, with one row per keyword: the row's image and its text.</summary>
	private static T Page<T>(MainMenu main, MainMenu.MenuType type, params string[] keywords) where T : MenuBase
	{
		T page = SceneKit.Child<T>(main, typeof(T).Name);
		page.m_MainMenu = main;
		main.m_Menu[(int)type] = page;
		page.m_Panel = new MenuPanelA[keywords.Length];
		for (int i = 0; i < keywords.Length; i++)
		{
			page.m_Panel[i] = SceneKit.Child<MenuPanelA>(page, keywords[i]);
			page.m_Panel[i].m_Keyword = keywords[i];
			SceneKit.On<Image>(page.m_Panel[i]);
			SceneKit.Child<Text>(page.m_Panel[i], "Text");
		}
		return page;
	}

	/// <summary>Makes a row show a value: the "Sub" value text with its two arrows, or the "PadImage" of a pad button.</summary>
	private static MenuPanelA Value(MenuBase page, int index, MenuPanelA.Mode mode, int min, int max)
	{
		MenuPanelA panel = page.m_Panel[index];
		panel.m_Mode = mode;
		panel.m_Value = min;
		panel.m_MinValue = min;
		panel.m_MaxValue = max;
		if (mode == MenuPanelA.Mode.Pad)
		{
			SceneKit.Child<Image>(panel, "PadImage");
		}
		else
		{
			Transform sub = SceneKit.Child<Transform>(panel, "Sub");
			SceneKit.Child<Text>(sub, "Text");
			SceneKit.Child<Image>(sub, "L");
			SceneKit.Child<Image>(sub, "R");
		}
		return panel;
	}

	private static void BuildPlayerSelectSingle()
	{
		PlayerSelectSingle select = SceneKit.Add<PlayerSelectSingle>("PlayerSelectSingle");
		// The characters in the order of PlayerSelectSingle's cursor table.
		GameMain.ChrIndex[] characters = { GameMain.ChrIndex.Bullet, GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie, GameMain.ChrIndex.Dolis };
		select.m_Player = SceneKit.Children<PlSelPlayerSingle>(select, "Player", characters.Length);
		for (int i = 0; i < characters.Length; i++)
		{
			select.m_Player[i].m_ChrIndex = characters[i];
		}
		Transform color = SceneKit.Child<Transform>(select, "Color");
		select.m_Color = color.gameObject;
		select.m_ColorCol = SceneKit.Child<SFCGSpriteRenderer>(color, "Col");
		select.m_ColorNum = SceneKit.Child<SFCGSpriteRenderer>(color, "Num");
		SceneKit.Activate();
	}

	private static void BuildPlayerSelectMulti()
	{
		PlayerSelectMulti select = SceneKit.Add<PlayerSelectMulti>("PlayerSelectMulti");
		select.m_Player = SceneKit.Children<PlSelPlayerMulti>(select, "Player", select.m_Player.Length);
		for (int i = 0; i < select.m_Player.Length; i++)
		{
			// One of each per character.
			PlSelPlayerMulti player = select.m_Player[i];
			player.m_Index = i;
			player.m_Main = new MeshRenderer[PlayerSelectMulti.ChrIndexTbl.Length];
			player.m_Shadow = new MeshRenderer[PlayerSelectMulti.ChrIndexTbl.Length];
			player.m_ChrName = new SFCGSpriteRenderer[PlayerSelectMulti.ChrIndexTbl.Length];
		}
		SceneKit.Activate();
	}

	/// <summary>The roulette: four stage frames (panels with their maps), four displays around the lever, the stage number and six bonus digits.</summary>
	private static void BuildStageSelect()
	{
		StageSelect select = SceneKit.Add<StageSelect>("StageSelect");
		StageSelectPanel[] panels = SceneKit.Children<StageSelectPanel>(select, "Panel", 4);
		select.m_SpriteMap = new SFCGSpriteRenderer[panels.Length];
		select.m_SpriteDisplay = SceneKit.Children<SFCGSpriteRenderer>(select, "Display", panels.Length);
		for (int i = 0; i < panels.Length; i++)
		{
			select.m_SpriteMap[i] = SceneKit.Child<SFCGSpriteRenderer>(panels[i], "Map");
			SceneKit.On<StageSelectMap>(select.m_SpriteMap[i]);
			SceneKit.On<StageSelectDisplay>(select.m_SpriteDisplay[i]).m_Index = i;
		}
		select.m_MapDummy = SceneKit.Child<SFCGSpriteRenderer>(select, "MapDummy");
		SceneKit.On<StageSelectMap>(select.m_MapDummy);
		select.m_PlayerFace = SceneKit.Children<SFCGSpriteRenderer>(select, "Face", 4);
		// Number 0 shows the stage (mode 0), 1-6 the bonus digits (mode 1).
		select.m_ObjNum = SceneKit.Children<StageSelectNum>(select, "Num", 7);
		for (int i = 0; i < select.m_ObjNum.Length; i++)
		{
			select.m_ObjNum[i].m_Mode = i == 0 ? 0 : 1;
			SceneKit.On<SFCGSpriteRenderer>(select.m_ObjNum[i]);
		}
		SceneKit.Activate();
	}

	/// <summary>RankingMain: one board, title and background per RankingBoard.Mode.</summary>
	private static void BuildRanking()
	{
		RankingMain main = SceneKit.Add<RankingMain>("Ranking");
		int modes = Enum.GetNames(typeof(RankingBoard.Mode)).Length;
		main.m_RankingBoard = SceneKit.Children<RankingBoard>(main, "Board", modes);
		main.m_Title = SceneKit.Children<RankingTitle>(main, "Title", modes);
		main.m_BGTexture = new Texture2D[modes];
		string[] tabs = Enum.GetNames(typeof(RankingBoard.TabIndex));
		for (int i = 0; i < modes; i++)
		{
			RankingBoard board = main.m_RankingBoard[i];
			board.m_Mode = (RankingBoard.Mode)i;
			// A tab shows the name of its object.
			board.m_TabAscii = new SFCGAsciiRenderer[tabs.Length];
			for (int j = 0; j < tabs.Length; j++)
			{
				board.m_TabAscii[j] = SceneKit.Child<SFCGAsciiRenderer>(board, tabs[j].ToUpperInvariant());
			}
			board.m_LocalPanel = MakeRankingPanel(board, "Local");
			board.m_Panel = new RankingPanel[5];
			for (int j = 0; j < board.m_Panel.Length; j++)
			{
				board.m_Panel[j] = MakeRankingPanel(board, "Panel" + j);
			}
			SceneKit.On<MeshRenderer>(main.m_Title[i]);
		}
		SceneKit.Activate();
	}

	private static RankingPanel MakeRankingPanel(RankingBoard board, string name)
	{
		RankingPanel panel = SceneKit.Child<RankingPanel>(board, name);
		panel.m_PlayerSprite = new SFCGSpriteRenderer[4];
		return panel;
	}
}
