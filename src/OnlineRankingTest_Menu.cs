/*
 * Drives a debug menu for testing online rankings. Update moves a cursor over three rows with
 * up/down input, wrapping at both ends, and passes left/right/submit input to the selected row's
 * handler: one edits a test score, one picks a score entry to register, and one picks a
 * leaderboard to fetch. Submitting starts a coroutine that calls NetManager and waits while its
 * state is Working, and the busy property blocks all menu input during that time. OnGUI draws the
 * three rows, a blinking cursor and the last fetched rank list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using static NetSys;        // for debug

public class OnlineRankingTest_Menu : MonoBehaviour
{
	/// <summary>
	/// Number of menu rows; Update keeps _menuY within 0.._numMenus-1, and its switch handles rows
	/// 0 to 2.
	/// </summary>
	private const int _numMenus = 3;

	// Combination of ModeType and DifficultyType
	private struct ScoreEntryInfo
	{
		public int		idx;
		public string	name;
	}
	/// <summary>
	/// Entries the register row cycles through. idx is passed to SetUpDummyScoreInfo and
	/// NetManager.RegisterScore, so it is not the array position: idx 12 to 15 are absent, so
	/// position 12 holds idx 16.
	/// </summary>
	private static readonly ScoreEntryInfo[] _scoreEntryInfos = new ScoreEntryInfo[]
	{
		new ScoreEntryInfo
		{
			idx		= 0,
			name	= "1 PLAYER(EASY) - CLINT",
		},
		new ScoreEntryInfo
		{
			idx		= 1,
			name	= "1 PLAYER(EASY) - ANNIE",
		},
		new ScoreEntryInfo
		{
			idx		= 2,
			name	= "1 PLAYER(EASY) - DORIS",
		},
		new ScoreEntryInfo
		{
			idx		= 3,
			name	= "1 PLAYER(EASY) - BULLET",
		},

		new ScoreEntryInfo
		{
			idx		= 4,
			name	= "1 PLAYER(NORMAL) - CLINT",
		},
		new ScoreEntryInfo
		{
			idx		= 5,
			name	= "1 PLAYER(NORMAL) - ANNIE",
		},
		new ScoreEntryInfo
		{
			idx		= 6,
			name	= "1 PLAYER(NORMAL) - DORIS",
		},
		new ScoreEntryInfo
		{
			idx		= 7,
			name	= "1 PLAYER(NORMAL) - BULLET",
		},

		new ScoreEntryInfo
		{
			idx		= 8,
			name	= "1 PLAYER(HARD) - CLINT",
		},
		new ScoreEntryInfo
		{
			idx		= 9,
			name	= "1 PLAYER(HARD) - ANNIE",
		},
		new ScoreEntryInfo
		{
			idx		= 10,
			name	= "1 PLAYER(HARD) - DORIS",
		},
		new ScoreEntryInfo
		{
			idx		= 11,
			name	= "1 PLAYER(HARD) - BULLET",
		},

		new ScoreEntryInfo
		{
			idx		= 16,
			name	= "2 PLAYERS",
		},
		new ScoreEntryInfo
		{
			idx		= 17,
			name	= "3 PLAYERS",
		},
		new ScoreEntryInfo
		{
			idx		= 18,
			name	= "4 PLAYERS",
		},
	};

	// idx for leaderboard
	private struct BoardInfo
	{
		public int		id;
		public string	name;
	}
	/// <summary>
	/// Leaderboards the fetch row cycles through. id is sent to GetRankList and ids 15 to 19 are
	/// absent, so position 15 holds id 20.
	/// </summary>
	private static readonly BoardInfo[] _boardInfos = new BoardInfo[]
	{
		new BoardInfo
		{
			id		= 0,
			name	= "1 PLAYER(EASY) - ALL",
		},
		new BoardInfo
		{
			id		= 1,
			name	= "1 PLAYER(EASY) - CLINT",
		},
		new BoardInfo
		{
			id		= 2,
			name	= "1 PLAYER(EASY) - ANNIE",
		},
		new BoardInfo
		{
			id		= 3,
			name	= "1 PLAYER(EASY) - DORIS",
		},
		new BoardInfo
		{
			id		= 4,
			name	= "1 PLAYER(EASY) - BULLET",
		},

		new BoardInfo
		{
			id		= 5,
			name	= "1 PLAYER(NORMAL) - ALL",
		},
		new BoardInfo
		{
			id		= 6,
			name	= "1 PLAYER(NORMAL) - CLINT",
		},
		new BoardInfo
		{
			id		= 7,
			name	= "1 PLAYER(NORMAL) - ANNIE",
		},
		new BoardInfo
		{
			id		= 8,
			name	= "1 PLAYER(NORMAL) - DORIS",
		},
		new BoardInfo
		{
			id		= 9,
			name	= "1 PLAYER(NORMAL) - BULLET",
		},

		new BoardInfo
		{
			id		= 10,
			name	= "1 PLAYER(HARD) - ALL",
		},
		new BoardInfo
		{
			id		= 11,
			name	= "1 PLAYER(HARD) - CLINT",
		},
		new BoardInfo
		{
			id		= 12,
			name	= "1 PLAYER(HARD) - ANNIE",
		},
		new BoardInfo
		{
			id		= 13,
			name	= "1 PLAYER(HARD) - DORIS",
		},
		new BoardInfo
		{
			id		= 14,
			name	= "1 PLAYER(HARD) - BULLET",
		},

		new BoardInfo
		{
			id		= 20,
			name	= "2 PLAYERS",
		},
		new BoardInfo
		{
			id		= 21,
			name	= "3 PLAYERS",
		},
		new BoardInfo
		{
			id		= 22,
			name	= "4 PLAYERS",
		},
	};

	public Text		scoreText;
	List<RankInfo> 	_rankInfos;

	/// <summary>
	/// Test score edited by the score row; it starts at 12345 and Update_Score never lets it go
	/// below 0.
	/// </summary>
	int _score = 12345;

	/// <summary>
	/// _menuY is the selected row. _menuCount drives the cursor blink in OnGUI and is reset on each
	/// row change, so the cursor shows at once.
	/// </summary>
	int _menuY;
	int _menuCount;

	/// <summary>
	/// Position in _scoreEntryInfos, not the idx value stored there.
	/// </summary>
	int _scoreEntryInfoIdx;

	/// <summary>
	/// Position in _boardInfos, not the board id.
	/// </summary>
	int _boardNo;


	private bool busy
	{
		// True only while a NetManager exists and is Working. Update skips all input then, so no
		// new request is started until the current one leaves Working.
		get { return SingletonMonoBehaviour<NetManager>.available && SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.Working;	}
	}



	// Use this for initialization
	void Start () 
	{
		NetManager.Initialize();

		Common.LoadScene();		// hack
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Nothing runs until the scene load requested in Start has finished.
		if( !Common.isLoadScene )
		{
			return;
		}

		if( !busy )
		{
			if( Common.TrgUp )
			{
				// Wraps around: with three rows, pressing up on row 0 selects row 2.
				if( _menuY == 0 )
				{
					_menuY = _numMenus - 1;
				}
				else
				{
					_menuY -= 1;
				}
				_menuCount = 0;
			}
			if( Common.TrgDown )
			{
				if( _menuY == ( _numMenus - 1 ))
				{
					_menuY = 0;
				}
				else
				{
					_menuY += 1;
				}
				_menuCount = 0;
			}		

			switch( _menuY )
			{
				case 0:
					Update_Score();
					break;

				case 1:
					Update_RegisterScore();
					break;

				case 2:
					Update_GetTopRanks();
					break;
			}
		}
	}

	private void Update_Score()
	{
		if( Common.TrgLeft )
		{
			// Holding L1 steps by 1000 instead of 100. From 500, a left step of 1000 gives -500,
			// which is clamped to 0.
			_score -= Common.LevL1 ? 1000 : 100;
			if( _score < 0 )
			{
				_score = 0;
			}
		}
		if( Common.TrgRight )
		{
			_score += Common.LevL1 ? 1000 : 100;
		}
	}

	private void Update_RegisterScore()
	{
		if( Common.TrgLeft )
		{
			if( _scoreEntryInfoIdx > 0 )
			{
				_scoreEntryInfoIdx--;
			}
			else
			{
				_scoreEntryInfoIdx = _scoreEntryInfos.Length - 1;
			}
		}
		if( Common.TrgRight )
		{
			if( _scoreEntryInfoIdx < ( _scoreEntryInfos.Length - 1 ))
			{
				_scoreEntryInfoIdx++;
			}
			else
			{
				_scoreEntryInfoIdx = 0;
			}
		}
		if( Common.TrgSubmit )
		{
			StartCoroutine( RegisterScore());
		}
	}

	private void Update_GetTopRanks()
	{
		if( Common.TrgLeft )
		{
			if( _boardNo > 0 )
			{
				_boardNo--;
			}
			else
			{
				_boardNo = _boardInfos.Length - 1;
			}
		}
		if( Common.TrgRight )
		{
			if( _boardNo < ( _boardInfos.Length - 1 ))
			{
				_boardNo++;
			}
			else
			{
				_boardNo = 0;
			}
		}
		if( Common.TrgSubmit )
		{
			StartCoroutine( GetTopRanks());
		}
	}

	void OnGUI()
	{
		GUI.Label( new Rect( 20f, 10f, 200f, 20f ), "Score: " + _score );

		ScoreEntryInfo scoreEntryInfo = _scoreEntryInfos[_scoreEntryInfoIdx];
		GUI.Label( new Rect( 20f, 30f, 500f, 20f ), "Register Score: " + scoreEntryInfo.idx + " [" + scoreEntryInfo.name + "]" );

		BoardInfo boardInfo = _boardInfos[_boardNo];
		GUI.Label( new Rect( 20f, 50f, 500f, 20f ), "Get Top Ranks: " + boardInfo.id + " [" + boardInfo.name + "]" );

		// _menuCount counts OnGUI calls modulo 100, so the cursor is drawn on the first 50 of
		// every 100 calls. OnGUI can run more than once per frame, so the blink rate follows GUI
		// events rather than frames.
		if( _menuCount < 50 )
		{
			GUI.Label( new Rect( 10f, 10f + ( _menuY ) * 20f, 10f, 20f ), ">" );
		}
		_menuCount = ( _menuCount + 1 ) % 100;

		// Ranks are listed from y=210 downward, one 20-pixel line each; a placeholder shows until
		// the first fetch fills the list.
		if( _rankInfos != null )
		{
			float x = 210f;
			foreach( RankInfo rankInfo in _rankInfos )
			{
				GUI.Label( new Rect( 10f, x, 400f, 20f ), rankInfo.ToString());
				x += 20f;
			}
		}
		else
		{
			GUI.Label( new Rect( 10f, 210f, 200f, 20f ), "_rankInfos == null" );
		}
	}

	private IEnumerator RegisterScore()
	{
		ScoreEntryInfo scoreEntryInfo = _scoreEntryInfos[_scoreEntryInfoIdx];

		SetUpDummyScoreInfo( scoreEntryInfo.idx );

		// Only idx is passed, so the score is first written into the save data by
		// SetUpDummyScoreInfo.
		SingletonMonoBehaviour<NetManager>.instance.RegisterScore( scoreEntryInfo.idx );

		// Waits until NetManager leaves Working, then logs its result.
		yield return new WaitWhile( () => SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.Working );

		Debug.Log( "netManager.instance.result = " + SingletonMonoBehaviour<NetManager>.instance.result );
	}

	private IEnumerator GetTopRanks()
	{
		BoardInfo boardInfo = _boardInfos[_boardNo];

		// The callback's parameter shadows the field, so this._rankInfos is needed to store the
		// list for OnGUI; each fetch replaces the previous list.
		SingletonMonoBehaviour<NetManager>.instance.GetRankList( boardInfo.id, 1, 10, 
			delegate( List<RankInfo> _rankInfos ) 
			{
				this._rankInfos = _rankInfos;
			});

		yield return new WaitWhile( () => SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.Working );

		Debug.Log( "netManager.instance.result = " + SingletonMonoBehaviour<NetManager>.instance.result );
	}

	private void SetUpDummyScoreInfo( int idx )
	{
		// Writes the current test score into the save-data entry at idx and sets m_Registrable;
		// idx comes from the table, so it ranges over 0 to 11 and 16 to 18.
		GameMain.ScoreEntry	scoreEntry = Common.m_SaveData.m_ScoreEntry[ idx ];
		
		scoreEntry.m_Score				= _score;
		scoreEntry.m_Registrable		= true;
	}
}
