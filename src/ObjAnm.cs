/*
 * Runs a per-object script of int commands stored in the owner's m_AnmData.m_IntBuf. AnmSet finds
 * a script's start through the owner's table, and AnmDrive then runs commands through AnmCommand
 * until one of them stops the current drive. Each command reads its operands at fixed offsets
 * after m_AnmPos. It then either skips its own length, jumps to an absolute index held in an
 * operand, or returns without moving so it is retried on the next drive. Commands act on the owner
 * cast to effect, character, enemy, generator or background types, on static GameMain state, and
 * on the last spawned or selected object kept in m_GenObject. Init must come before any script
 * call, since the script paths dereference m_Base.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the script state of one owner: the current position, the wait and loop counters, the
/// chosen sprite frame and the end flags.
/// </summary>
public class ObjAnm
{
    /// <summary>
    /// -1 means no script has been selected yet. AnmDrive does nothing while this is negative, and
    /// AnmSync reports finished for any value of 0 or below.
    /// </summary>
    private int m_AnmNum = -1;
    /// <summary>
    /// Owner whose m_AnmData, m_AnmTblNum and components every command reads; only Init sets it.
    /// </summary>
    private wgObjBase m_Base;

    /// <summary>
    /// Index into m_IntBuf of the command to run next; that command's operands sit at m_AnmPos + 1
    /// onward.
    /// </summary>
    private int m_AnmPos;
    /// <summary>
    /// Frames counted so far at a 0x0f wait. AnmSet resets it to zero, and so does the wait when it
    /// completes.
    /// </summary>
    private int m_AnmWait;
    /// <summary>
    /// Pass counter shared by every 0x02 loop command in the script, so loops cannot nest. AnmSet
    /// resets it, and so does a loop when it falls through.
    /// </summary>
    private int m_AnmFor;

    /// <summary>
    /// Frames left in a 0x0e random wait. Zero means no random wait is running, so the next 0x0e
    /// draws a new count. AnmSet does not clear it.
    /// </summary>
    private int m_AnmWaitRand;

    /// <summary>
    /// Sprite frame chosen by the latest 0x10 command. RefreshSprite copies it to the renderer when
    /// the owner is an effect.
    /// </summary>
    private int m_Sprite; // エフェクト用


    /// <summary>
    /// Written by object-control subcommand 5; nothing in this class reads it.
    /// </summary>
    public int             m_Signal;
    /// <summary>
    /// Target of later commands. The spawn commands 0x400, 0x401 and 0x800 set it, and so does the
    /// select command 0x805; 0x803 and 0x804 then act on it. It is excluded from serialization.
    /// </summary>
    [System.NonSerialized] public wgObjBase    m_GenObject; // ゲームオブジェクト生成用

    /// <summary>
    /// When true, waits and frame-end commands stop the current drive without counting. AnmDrive
    /// sets it from its argument, and a wait sets it again when it finishes.
    /// </summary>
    private bool m_AnmComboFlag;
    /// <summary>
    /// Only the end command 0x00 sets this and only AnmSet clears it; AnmSync reports it.
    /// </summary>
    private bool m_AnmEnd;



    /// <summary>
    /// Leaves m_Base unset, so Init must follow before any script call.
    /// </summary>
    public ObjAnm()
    {
    }


    //--------------------------------------------------------------------------
    // ステート初期化
    //--------------------------------------------------------------------------
    public void Init(wgObjBase Base)
    {
        // Only stores the owner; no script is selected until AnmSet.
        this.m_Base = Base;                 // 親オブジェクトをセット
    }


    //--------------------------------------------------------------------------
    // アニメーションセット
    //--------------------------------------------------------------------------
    public virtual void AnmSet(int Num)
    {
        // Without script data nothing changes, and m_AnmNum keeps its previous value.
        if (this.m_Base.m_AnmData == null) return;                      // データがない

        this.m_AnmNum = Num;

        // The owner's table number indexes a word that holds the table start, and shifting right
        // by two turns it into an m_IntBuf index. Example: m_IntBuf[m_AnmTblNum] = 40 gives tptr
        // 10, so Num 3 reads m_IntBuf[13]. If that word holds 200, the script starts at index 50.
        int tptr = this.m_Base.m_AnmData.m_IntBuf[ this.m_Base.m_AnmTblNum ] >> 2;
        this.m_AnmPos  = this.m_Base.m_AnmData.m_IntBuf[ tptr + Num ] >> 2;

        // Clears the wait, end and loop state so a new script does not inherit counts from the old
        // one. The random wait counter is not cleared here.
        this.m_AnmWait = 0;
        this.m_AnmEnd = false;
        this.m_AnmFor = 0;

        // Runs with the combo flag set, so commands execute only up to the first 0x0f wait or 0x10
        // frame end. That command then stops without counting and without changing the sprite, and
        // the first counted frame comes from the next regular AnmDrive.
        AnmDrive( true );
    }


    //--------------------------------------------------------------------------
    // 同番号アニメーションチェック
    //--------------------------------------------------------------------------
    public virtual void AnmSetChk( int Num )
    {
        // Restarts only when the number differs. Calling this every frame with the same number
        // therefore lets the running script continue instead of resetting it.
        if ( m_AnmNum != Num )
        {
            AnmSet( Num );
        }
    }


    //--------------------------------------------------------------------------
    // アニメーションの終了判定
    //--------------------------------------------------------------------------
    public bool AnmSync()
    {
        // Script 0 and the unset -1 always count as finished, even while script 0 is running.
        if (this.m_AnmNum <= 0) return true;
        if (this.m_Base.m_AnmData == null) return true;               // データがない

        // Otherwise the script is finished only once the 0x00 end command has run. That command
        // does not advance, so this stays true until the next AnmSet.
        return this.m_AnmEnd;
    }


    //--------------------------------------------------------------------------
    // 整数と浮動小数の変換と文字列変換
    //--------------------------------------------------------------------------
    public float Int2Float(int Val)
    {
        // Reinterprets the 32 bits as an IEEE float instead of converting the value; both calls
        // use the machine byte order, so the bits carry over unchanged. Example: 0x3F800000 yields
        // 1.0f, while the int 1 yields a tiny denormal.
        byte[] buf = System.BitConverter.GetBytes(Val);     // intをbyte配列に変換
        return System.BitConverter.ToSingle(buf, 0);        // byte配列をfloatに変換
    }

    public string Int2String(int[] IntArray)
    {
        // Each int adds four ASCII characters in machine byte order, and bytes above 0x7F decode
        // as '?'. An empty array gives an empty string.
        string str = string.Empty;
        for (int loop = 0; loop < IntArray.Length; loop++)
        {
            byte[] tmpBuf = System.BitConverter.GetBytes(IntArray[loop]);   // intをbyte配列に変換
            str += System.Text.Encoding.ASCII.GetString(tmpBuf);            // 文字列化して追加
        }

        // Removes the NUL padding at the end of the last int; NULs in the middle are kept.
        str = str.TrimEnd('\0');        // 空文字削る
        return str;
    }

    private string  GetAnmString( int AnmPos )
    {
	    // The word at AnmPos is the index of a pair: the start index of the text and the start
	    // index of the next entry. Their difference is the text length in ints. Example:
	    // m_IntBuf[AnmPos] = 100, m_IntBuf[100] = 120 and m_IntBuf[101] = 123 read the three ints
	    // at 120 to 122, up to 12 characters.
	    int stpos = this.m_Base.m_AnmData.m_IntBuf[ AnmPos ];
        int len   = this.m_Base.m_AnmData.m_IntBuf[ stpos + 1 ] - this.m_Base.m_AnmData.m_IntBuf[ stpos ];

        // Skip and Take copy the slice through LINQ, so a new array is built on every call.
        return Int2String(   ( this.m_Base.m_AnmData.m_IntBuf.Skip( this.m_Base.m_AnmData.m_IntBuf[ stpos ]) ) .Take( len )   .ToArray()   );
    }


    //--------------------------------------------------------------------------
    // 駆動
    //--------------------------------------------------------------------------
    public void AnmDrive( bool AnmCommandSkip = false )
    {
        // A table number of 0 counts as not initialized, and a negative m_AnmNum means AnmSet has
        // not run. In either case the sprite is not refreshed either.
        if (this.m_Base.m_AnmData == null) return;                      // データがない
        if ( this.m_Base.m_AnmTblNum == 0) return;                      // データが初期化されていない
        if (this.m_AnmNum < 0) return;

        // A true argument, used by AnmSet, makes waits and frame-end commands stop at once; a
        // regular call with false lets them count one frame.
        this.m_AnmComboFlag = AnmCommandSkip;

        // Runs commands until one returns true. A script whose commands all return false, such as
        // a jump cycle without a wait, never leaves this loop.
        do
        {
        }
        while ( !AnmCommand() );

        // Runs after the loop so the renderer gets the sprite chosen during this drive.
        RefreshSprite();
    }

    public void RefreshSprite()
    {
        // Updates only effect owners that have a sprite renderer. The mirror flag is copied on
        // every call, so a flip made by 0x100 shows even without a new frame command.
        wgObjEffect effect = this.m_Base as wgObjEffect;

        if ( effect != null && effect.m_SpriteRenderer != null && this.m_Base.m_AnmData != null )   // エフェクトとスプライト情報があるなら
        {
            // スプライトレンダラーにセット
            effect.m_SpriteRenderer.m_SpriteNum = this.m_Sprite;
            effect.m_SpriteRenderer.m_HRev = effect.DFlagHRev;
        }
    }


    //--------------------------------------------------------------------------
    // オブジェクトチェック
    //--------------------------------------------------------------------------
    bool ObjChk( object Obj )
    {
        // A non-null value passes silently. A null means the owner is not of the type the calling
        // command cast it to.
        if ( Obj != null ) return true;

        // Frame 1 is the caller inside AnmCommand, so the log names the file and line of the
        // failing command.
        System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
        string str = "AnmCommandエラー: \"" + this.m_Base.GetType().Name + "\" をキャストできません　" + frame.GetFileName() + frame.GetFileLineNumber();
     
        Debug.LogError( str );
        // Debug.Break pauses play in the editor. Most callers then skip only the command's effect
        // and still advance the script.
        Debug.Break();

        return false;
    }
    


    //--------------------------------------------------------------------------
    // アニメーションコマンド
    //--------------------------------------------------------------------------
    bool AnmCommand()
	{
		// Returning true ends the current AnmDrive. Returning false, including through break,
		// makes AnmDrive run the command at the new m_AnmPos right away.
		int Command = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos ];
		switch( Command )
		{

//--------------------------------
//	アニメーションフロー制御
//--------------------------------
case 0x00:		//	登録終了
				// m_AnmPos is not advanced, so every later drive lands here again and AnmSync
				// keeps reporting the end.
				m_AnmEnd = true;
				return true;

case 0x01:	{	//	ラベルへジャンプ
				// Absolute jump: the operand is used as an m_IntBuf index as it stands, without
				// the shift that AnmSet applies.
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
			}	break;

case 0x02:	{	//	指定回数ループ
				// Counts passes with the shared m_AnmFor. With a count of 3, the first two visits
				// jump to the target at +2 (m_AnmFor 1 and 2). The third visit reaches 3, resets
				// the counter and skips the three words. A count of 1 or less never jumps.
				this.m_AnmFor++;
				if ( this.m_AnmFor < this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ] )
				{
					this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				}
				else
				{
					this.m_AnmFor = 0;
					this.m_AnmPos += 3;
				}
			}	break;

case 0x03:	{	//	アニメーションランダムジャンプ
				int rn;
				int num;
				// The two operands bound a table of jump targets: their difference divided by four
				// is the entry count, and the start divided by four is the first index. Example:
				// operands 80 and 92 give three entries starting at m_IntBuf[20]. The entry picked
				// by the random draw is divided by four again to give the new position.
				rn =  (this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ] - this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ]) / 4;
				num = GameMain.GetRandom(rn);

				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ (this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ] / 4) + num ] / 4;
			}	break;


case 0x0e:	{	//	ランダム時間待つ
				// A running count drops by one each drive. A count of zero draws a new one from
				// GetRandom with an argument of at least 1, so a zero or negative operand still
				// works.
				if ( this.m_AnmWaitRand > 0 )
				{
					this.m_AnmWaitRand--;
				}
				else
				{
					this.m_AnmWaitRand = GameMain.GetRandom( System.Math.Max( 1, this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ] ) );
				}

				// When the count is used up, the command is skipped and the next one runs in the
				// same drive. Example: a draw of 2 stops this drive, the next drive drops it to 1
				// and stops, and the one after reaches 0 and moves on. A draw of 0 moves on at
				// once.
				if ( this.m_AnmWaitRand <= 0 )
				{
					this.m_AnmWaitRand = 0;
					this.m_AnmPos += 2;
					return false;
				}

				return true;
			}

case 0x0f:	{	//	待つ
				// With the combo flag set, as in the first drive started by AnmSet, the command
				// stops without counting a frame.
				if ( this.m_AnmComboFlag )
				{
					return true;
				}

				// Counts this drive as one frame. Example: with an operand of 3, the first two
				// drives stop here; the third reaches 3, clears the counter and skips the two
				// words.
				this.m_AnmWait++;
				int wt = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				if ( this.m_AnmWait < wt ) return true;
				this.m_AnmWait = 0;
				this.m_AnmComboFlag = true;
				this.m_AnmPos += 2;

				// If the next word is the end command 0x00, the loop goes on so the end is
				// recorded in this same drive. Otherwise the drive stops here, and the next
				// command runs on the following drive.
				if ( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos ] == 0 )
				{
					break;
				}

				return true;
			}

case 0x10:	{	//	アニメーションフレーム終了
				// Skipped without changing the sprite while the combo flag is set, so it is
				// retried on the next regular drive.
				if ( this.m_AnmComboFlag )
				{
					return true;
				}

				wgObjEffect effect = this.m_Base as wgObjEffect;
				if ( ObjChk( effect ) )  // エフェクトでないとだめだ
				{
					this.m_Sprite = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					// Only the low 12 bits of the operand become the sprite number.
					this.m_Sprite &= 0xfff;
				}
				// A non-effect owner logs an error, and the command is still skipped.
				this.m_AnmPos += 2;
			}	break;

case 0x11:	{	//	オブジェクトコントロール
				int com;
				int val;
				// Subcommand and integer value. The checks are separate ifs, and every subcommand
				// except a successful 7 ends by skipping three words.
				com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				val = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				if ( com == 0 ) this.m_Base.Step0Set( val );	// ステートのみ
				if ( com == 1 ) this.m_Base.Step0Inc();			// ステートのみ
				if ( com == 2 ) this.m_Base.Step1Set( val );	// ステートのみ
				if ( com == 3 ) this.m_Base.Step1Inc();			// ステートのみ

				// After Release the script keeps running in this drive until a command stops it.
				if ( com == 4 ) this.m_Base.Release();			// unityリリース

				if ( com == 5 ) this.m_Signal = val;			// リリースする前に使う

				if ( com == 6 )
				{
                    // Removes the owner from the ID table only when it has an ID, then sets the ID
                    // to zero, so repeating subcommand 6 skips the removal.
                    if( this.m_Base.m_ID != 0 )
                    wgObjSys.RemoveID( this.m_Base.m_ID, this.m_Base );
					this.m_Base.m_ID = 0;
				}


				if ( com == 7 )
				{
					wgObjGen gen = this.m_Base as wgObjGen;
					// Generator owners only: switches to the script table given by the value,
					// restarts it at script 0 and resets the scene number, then stops the drive.
					// AnmSet has already set m_AnmPos and run the first commands, so the
					// three-word skip must not follow.
					if ( ObjChk( gen ) )  // ジェネレーターのみ
					{
						this.m_Base.m_AnmTblNum = val;
						AnmSet( 0 );
						GameMain._GameMain.m_SceneNum = 0;
						return true;
					}
				}

				// Setting parent through the property keeps the world position.
				if ( com == 8 ) this.m_Base.transform.parent = null;


				// Moves the owner one level up the hierarchy. The world position stays, but
				// localPosition changes, so the backup is taken again right after.
				if ( com == 9 ) this.m_Base.transform.parent = this.m_Base.transform.parent.parent;	// 親を親の一個上に設定する関数
				if ( com == 9 ) this.m_Base.m_PosBackUp = this.m_Base.transform.localPosition;			// おひっこししたので位置を再設定

				this.m_AnmPos += 3;
			}	break;




//--------------------------------
//	サウンド制御
//--------------------------------
case 0x20:	{	//	サウンド再生、停止
				int num;
				float a;
				num = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				// The second operand holds float bits, and the sound number is that float
				// truncated to an int.
				a = Int2Float(this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ]);

				if ( num == 0 )
				{
					SoundManager.StartSound( (int)a );
				}

				// Variant 1 stays silent during the title demo; variant 0 always plays.
				if ( num == 1 )
				{
					if ( !GameMain.isTitleDemo )	//	タイトルデモ中は鳴らさない
					SoundManager.StartSound( ( int ) a );
				}

				if ( num == 2 )
				{
					// Variant 2 stops the BGM category and passes the float operand on unchanged.
					SoundManager.StopByCategory( SoundCategory.BGM, a );
				}

				this.m_AnmPos += 3;
			}	break;

case 0x21:	{	//	グラフィッカー的演出

				int type;
				int tim;
				// The command length depends on its type: 4 words for type 1, 12 for type 2 and 3
				// for any other type.
				type   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				tim    = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				if ( type == 0 ) GameMain.SetQuake( tim );
				if ( type == 1 )
				{
					float al = Int2Float(this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ]);
					// A fixed color of red 1, green 0.5 and blue 0 is scaled by the float operand.
					// Multiplying a Color scales all four channels, alpha included.
					GameMain.SetScreenFlash( tim, ( new Color( (float)1f, (float)0.5f, (float)0f, (float)( 1f )) ) *al );
					this.m_AnmPos += 4;
					return false;
				}

				//	フラッシュエフェクトを出す
				if ( type == 2 )
				{
					wgObjEffect effect = this.m_Base as wgObjEffect;
					if ( ObjChk( effect ) )  // エフェクトでないとだめだ
					{
						// Integer offsets relative to the owner, with x mirrored when the owner is
						// flipped. Example: offset (10, 0, 0) on a flipped owner at x = 100 spawns
						// the flash at x = 90.
						Vector3 adjPos = new Vector3( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ] );
						if ( effect.DFlagHRev ) adjPos.x = -adjPos.x;
						adjPos += effect.transform.position;
						GameObject gen;
						gen = this.m_Base.ObjGen( "ObjEffFlash", adjPos, 0 );
						wgObjEffFlash flasheff = gen.GetComponent( typeof( wgObjEffFlash) ) as wgObjEffFlash;
						// Passes the int at +2, the floats at +3 to +5 and a float vector from +9
						// to +11 to the flash.
						flasheff.SetPara( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ],
										 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ] ),
										 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] ),
										 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] ),
										 new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ] ),
														Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 10 ] ),
														Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ] ) )
										 );
					}
					this.m_AnmPos += 12;
					return false;
				}

				this.m_AnmPos += 3;
			}	break;

case 0x22:	{	//	新エフェクト設定によって分岐
				// Two-way branch on the global new-effect setting: the absolute target at +3 when
				// it is on, +2 when it is off.
				if( GameMain.isNewEffect )
                {
					m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
				}
				else
                {
					m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				}
			}	break;



//--------------------------------
//	エフェクトパラメータ制御
//--------------------------------
case 0x100:	{	//	エフェクトの速度、位置、スケール、回転などを設定
				wgObjEffect effect = this.m_Base as wgObjEffect;
				// Every subcommand takes a float value. A non-effect owner gets nothing set, but
				// the three words are still skipped.
				if ( ObjChk( effect ) )
				{
					int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					float val = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ] );

					if ( com == 0 ) effect.m_Spd.x = val;
					if ( com == 1 ) effect.m_Spd.y = val;
					if ( com == 2 ) effect.m_Spd.z = val;
					if ( com == 3 ) effect.m_Acc.x = val;
					if ( com == 4 ) effect.m_Acc.y = val;
					if ( com == 5 ) effect.m_Acc.z = val;

					// 6 to 8 set one world position axis and 9 to 11 add to it; 12 to 14 set local
					// scale, and 15 to 20 set or add local Euler angles.
					if ( com == 6 ) effect.transform.SetPosX( val );
					if ( com == 7 ) effect.transform.SetPosY( val );
					if ( com == 8 ) effect.transform.SetPosZ( val );
					if ( com == 9 ) effect.transform.AddPosX( val );
					if ( com == 10 ) effect.transform.AddPosY( val );
					if ( com == 11 ) effect.transform.AddPosZ( val );

					if ( com == 12 ) effect.transform.SetLocalSclX( val );
					if ( com == 13 ) effect.transform.SetLocalSclY( val );
					if ( com == 14 ) effect.transform.SetLocalSclZ( val );

					if ( com == 15 ) effect.transform.SetLocalEulerAglX( val );
					if ( com == 16 ) effect.transform.SetLocalEulerAglY( val );
					if ( com == 17 ) effect.transform.SetLocalEulerAglZ( val );
					if ( com == 18 ) effect.transform.AddLocalEulerAglX( val );
					if ( com == 19 ) effect.transform.AddLocalEulerAglY( val );
					if ( com == 20 ) effect.transform.AddLocalEulerAglZ( val );

					// Sets speed x to the magnitude of the value times the current world x.
					// Example: a value of 0.5 at x = -40 gives 20.
					if ( com == 21 ) effect.m_Spd.x = System.Math.Abs( val * effect.transform.position.x );

					// 99 and 104 both write the renderer attribute. 102 toggles the mirror through
					// the property, while 103 clears the field directly.
					if ( com == 99 ) effect.m_SpriteRenderer.m_Atb = (int)val;
					if ( com == 100 ) effect.ChangeMaterial( (int)val );
					if ( com == 101 ) effect.ChangeSprite( (int)val );
					if ( com == 102 ) effect.DFlagHRev = !effect.DFlagHRev;
					if ( com == 103 ) effect.m_DFlagHRev = false;
					if ( com == 104 ) effect.m_SpriteRenderer.m_Atb = (int)val;
					if ( com == 105 ) effect.SetBrinkPtbBit( (int)val );
				}
				this.m_AnmPos += 3;
			}	break;



//--------------------------------
//	ゲーム進行制御
//--------------------------------
case 0x200:	{	//	シーン相対制御
				// Each subcommand reads its data from +3, and some also from +4. Afterwards
				// execution jumps to the absolute index at +2, so this command has no fixed
				// length.
				int num;
				int jmp;
				int data;
				num = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				jmp = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				data = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];

				switch( num )
				{
				case 0x00:	{	//	ステージクリアの状態をあたえる
								// Any nonzero data selects clear type 1, and zero selects type 0.
								GameMain.SetClearType( (GameMain.STAGE_CLEAR_TYPE)( (data == 0) ? 0 : 1 ) );
							}	break;

				case 0x01:	{	//	ゲームタイマーの値を設定
								GameMain.SetGameTimer( data );
							}	break;

				case 0x02:	{	//	ゲームタイマーの取り扱い
								GameMain.EnableGameTimer( data == 0 ? false : true );
							}	break;

				case 0x03:	{	//	パット入力の制限
								GameMain.EnablePadActive( data == 0 ? false : true );
							}	break;

				case 0x04:	{	//	ステージのクリア状況をプレイヤーにあたえる
								GameMain.SetStageClear( data == 0 ? false : true );
							}	break;

				case 0x06:	{	//	画面フェード
					if ( GameMain._GameMain )
					{
						// Turns the frame count at +3 into a per-frame step: 30 gives about 0.033.
						// The division is done in float, so a zero word gives positive infinity.
						float time = 1f / this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						int spd = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ];
						GameMain.SetFadeInOut( spd, time );
					}
				}	break;

				case 0x07:	{	//	フェード処理の終了判定
					if ( GameMain._GameMain )
					{
						// Re-runs this command on each drive until the fade reports done, and only
						// then takes the jump. Without a GameMain instance it passes at once.
						if ( !GameMain.ChkFadeSync() )
						{
							return true;
						}
					}
				}	break;

				case 0x0a:	{	//	ボスのカウントをプラス
					if ( GameMain._GameMain )
					{
						// Adds the same count to the boss count and to the clear count that 0x0b
						// decrements and 0x0c waits on.
						int cnt = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						GameMain._GameMain.m_BossCount += cnt;
						GameMain._GameMain.m_ClearCount += cnt;
					}
				}	break;

				case 0x0b:	{	//	撃破カウントをマイナス
					if ( GameMain._GameMain )
					{
						--GameMain._GameMain.m_ClearCount;
					}
				}	break;

				case 0x0c:	{	//	撃破カウントが 0で次へ
					if ( GameMain._GameMain )
					{
						// Waits until the clear count is exactly zero, so a count driven below
						// zero keeps waiting.
						if ( GameMain._GameMain.m_ClearCount != 0 ) return true;
					}
				}	break;

				case 0x0d:	{	//	ハンパ無い状態に切り替え
					GameMain._GameMain.m_GutsFlag = true;
				}	break;

				case 0x0e:	{	//	全プレイヤーの通常状態を待つ
					// Waits while any player is not in its normal state. With zero players it
					// passes at once.
					for ( int ld=0; ld < GameMain.GetPlayerNum(); ld++ )
					{
						if ( !GameMain.GetPlayer( ld ).SyncNormal() )
						{
							return true;
						}
					}
				}	break;

				case 0x0f:	{	//	現在のステージを設定し、マップ解放に利用する
					GameMain._GameMain.m_StageIndex = data;
				}	break;

				case 0x10:	{	//	現在のエリアを設定し、マップ解放に利用する
					GameMain._GameMain.m_AriaIndex = data;
				}	break;

				case 0x11:	{	//	現在のステージのクリアフラグを立てる
					GameMain.SetStageClear( GameMain._GameMain.m_StageIndex );
				}	break;

				case 0x12:	{	//	ステージクリアに必要な作業量を設定
					GameMain.SetStageWork( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] );
				}	break;

				case 0x13:	{	//	ボスステージクリアボーナスポイント
					GameMain.AddBossScore( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ], true );
				}	break;

				case 0x14:	{	//	背景にダメージマップを適用させる
					// Looks up the background component on the owner and hands the result to the
					// stage root, even when it is null.
					wgObjBG bg = this.m_Base.GetComponent<wgObjBG>();
					StageRoot._StageRoot.AddDamageMap( bg );
				}	break;

				case 0x15:	{	//	背景のダメージマップを解除
					wgObjBG bg = this.m_Base.GetComponent<wgObjBG>();
					StageRoot._StageRoot.RemoveDamageMap( bg );
				}	break;
				}

				// Every subcommand that does not wait lands here, so the jump target at +2 is what
				// ends the command.
				this.m_AnmPos = jmp;
			}	break;

case 0x201:	{	//	シーン読み込み
				// Reads the scene name through the string table at +2. After the load request, the
				// target at +1 is still applied and the drive continues.
				string name = GetAnmString( this.m_AnmPos + 2 );
                UnityEngine.SceneManagement.SceneManager.LoadScene( name );
                this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
	        }	break;

case 0x202:	{	//	背景カラー情報をいじる

//	0x00	指定した1本のみを差し替え
//	0x01	指定した1本のみを差し替えてRGB指定に
//	0x02	指定した1本を差し替え、LUTから色情報を引用
//	0x03	指定した1本を差し替え、パレットアニメを追加
//	0x04	指定した1本を差し替え、LUTを追加

				wgObjBG bg = this.m_Base as wgObjBG;
				// The type selects how the palette entry at ofs is replaced. Every type, and a
				// failed owner check, ends at the absolute index at +2.
				if ( ObjChk( bg ) )
				{
					if ( bg.m_SFCBG != null )
					{
						//	情報を取得
						int type = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
						int ofs  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						float tim = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] );


						if ( type == 0x00 )
						{
							// Type 0 converts the packed palette word at +5 with SFC.Pal2Color.
							bg.m_SFCBG.SetPaletteHDR( ofs, SFC.Pal2Color( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] ), 1f );
						}

						if ( type == 0x01 )
						{
							// Type 1 builds an opaque color from the three float words at +6 to
							// +8.
							Color col = new Color( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ] ),
													Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ] ),
													Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ] ), 1f );
							bg.m_SFCBG.SetPaletteHDR( ofs, col, 1f );
						}

						if ( type == 0x02 )
						{
							int pos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ];
							// Type 2 copies a color from row 0, column pos, of the background's
							// lookup texture.
							Color col = bg.m_SFCBG.m_LUTTex.GetPixel( pos, 0 );
							bg.m_SFCBG.SetPaletteHDR( ofs, col, 1f );
						}


						if ( type == 0x03 )
						{
							// The list length is the jump target at +2 minus the word at +6, and
							// the entries are read from +7 onward. Example: a target of 120 and a
							// word of 110 read ten entries.
							int len = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ] - this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ];
							Color[] lst = new Color[ len ];
							for ( int loop=0; loop < len; loop++ )
							{
								lst[ loop ] = SFC.Pal2Color( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 + loop ] );
							}
							// Type 3 adds converted colors, while type 4 passes the raw words;
							// both pass the word at +5 and the float time.
							bg.m_SFCBG.AddPalAnm( ofs, this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ], lst, tim );
						}

						if ( type == 0x04 )
						{
							int len = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ] - this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ];
							int[] lst = new int[ len ];
							for ( int loop=0; loop < len; loop++ )
							{
								lst[ loop ] =  this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 + loop ];
							}
							bg.m_SFCBG.AddPalAnmLUT( ofs, this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ], lst, tim );
						}
					}
				}

				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

			}	break;

//--------------------------------
//	キャラクター制御
//--------------------------------
case 0x300:	{	//	キャラクター属性制御
				// Attribute subcommands: 0 clears the bit, 1 sets it, 2 waits until it is set and
				// 3 waits while it is set. 4 branches to +3 when the bit is set and to +4 when it
				// is clear.
				int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				int val = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

				wgObjCharacter chara = this.m_Base as wgObjCharacter;
				if ( ObjChk( chara ) )
				{
					if ( com == 0 ) chara.ResetAtb( (wgObjCharacter.AtbBit)val );
					if ( com == 1 ) chara.SetAtb( (wgObjCharacter.AtbBit)val );
					// The waits return true before the skip below, so the same command is checked
					// again on the next drive.
					if ( com == 2 ) if ( !chara.ChkAtb( (wgObjCharacter.AtbBit)val ) ) return true;
					if ( com == 3 ) if (  chara.ChkAtb( (wgObjCharacter.AtbBit)val ) ) return true;
					if ( com == 4 )
					{
						if ( chara.ChkAtb( (wgObjCharacter.AtbBit)val ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ];
						}
						return false;
					}
				}

				this.m_AnmPos += 3;

			}	break;

case 0x302:	{	//	ステータス管理
				int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				// The value is float bits. 2 and 3 set target coordinates relative to the start
				// position, 6 to 8 set them directly, 11 adds to m_Yobi.w and 12 sets it.
				float val = Int2Float(this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ]);
				wgObjCharacter chara = this.m_Base as wgObjCharacter;
				if ( ObjChk( chara ) )
				{
					if ( com == 0 ) chara.m_HP = val;			// HP
					if ( com == 1 ) chara.m_Dying = val;		// ダイイングフラグ
					if ( com == 2 ) chara.m_TgtPos.x =  chara.m_StartPos.x + val;		// ターゲット x 座標
					if ( com == 3 ) chara.m_TgtPos.y =  chara.m_StartPos.y + val;		// ターゲット y 座標

					// Places y at the stage ground height plus the value.
					if ( com == 4 ) chara.transform.SetPosY( ( StageRoot.Ground + val ) );		// 地形の高さからみた座標で設定

					if ( com == 5 ) chara.PosX2Border( val ); // 地形の端から指定xのところに配置

					if ( com == 6 ) chara.m_TgtPos.x = val;		// ターゲット x 座標
					if ( com == 7 ) chara.m_TgtPos.y = val;		// ターゲット y 座標
					if ( com == 8 ) chara.m_TgtPos.z = val;		// ターゲット z 座標

					if ( com == 9  ) chara.m_StartPos.x = val;		// スタート x 座標
					if ( com == 10 ) chara.m_StartPos.y = val;		// スタート y 座標

					if ( com ==11 ) chara.m_Yobi.w += val;		// エネミー個別のプロトコール

					if ( com ==12 ) chara.m_Yobi.w = val;		// エネミー個別のプロトコール

				}
				this.m_AnmPos += 3;

			}	break;

case 0x304:	{	//	エネミー制御
				int com  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	// 状態
				// The game rank picks one of the per-rank operands starting at +4, or at +3 for
				// subcommand 3. When the command does not jump, it skips 12 words.
				int lank = GameMain.GetGameRank();
				wgObjEnemy enemy = this.m_Base as wgObjEnemy;
				if ( ObjChk( enemy ) )
				{
					if ( com == 0 ) enemy.m_HP += Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 + lank ] );
					if ( com == 1 ) enemy.m_Spd.x = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 + lank ] );
					if ( com == 2 )
					{
						int jt = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 + lank ];
						// Jumps to +2 when the random draw exceeds the threshold for the rank, and
						// otherwise falls through to the 12-word skip.
						if ( GameMain.GetRandom() > jt )
						{
							//	ジャンプ
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
							return false;
						}
					}
					// Always jumps, to the target for the rank.
					if ( com == 3 )
					{
						//	無条件ジャンプ
						this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 + lank ];
						return false;
					}
				}
				this.m_AnmPos += 12;
			}	break;

case 0x305:	{	//	キャラクター向き制御
				int com  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	// 状態
				wgObjCharacter chara = this.m_Base as wgObjCharacter;
				if ( ObjChk( chara ) )
				{
					if ( com == 1 ) chara.Muki2Center();
					if ( com == 2 ) chara.Muki2NearPlayer();
					if ( com == 3 ) chara.Muki2Start();
				}
				this.m_AnmPos += 2;
			}	break;

case 0x306:	{	//	ユーザー数による分岐
				// Picks the target by user count: one user reads +2 and two users read +3. m_Base
				// was already dereferenced, so the owner check passes and the jump always happens.
				wgObjBase chara = this.m_Base;
				if ( ObjChk( chara ) )
				{
					int next = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 + GameMain.GetUserCount() - 1 ];
					this.m_AnmPos = next;
					return false;
				}
			}	break;

case 0x310:	{	//	ターゲット相対式分岐
				wgObjCharacter chara = this.m_Base as wgObjCharacter;
				if ( ObjChk( chara ) )
				{
					int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					// Conditions that set isHit jump to +3 on success and skip four words
					// otherwise. Subcommands 2 to 5, 18 and 19 choose between +2 and +3
					// themselves.
					bool isHit = false;

					if ( com == 0 )
					{
						isHit = !chara.ChkTgtMukiX();
					}
					if ( com == 1 )
					{
						//	距離判定
						wgObjPlayer player = chara.GetNearPlayerX();
						// When no player is found, the command waits and is tried again on the
						// next drive.
						if ( player == null ) return true;
						int len = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						Vector3 pos = chara.transform.position;
						// Hit when the horizontal distance exceeds the operand. Example: owner at
						// x 100, player at 40, operand 50: the distance of 60 is beyond 50, so it
						// jumps.
						isHit = ( ( Mathf.Abs( pos.x - player.transform.position.x ) ) > len );
					}
					// Subcommands 2 and 3 make the same border check with the width positive or
					// negated, and they swap which target means true.
					if ( com == 2 )
					{
						//	いきどまり判定
						if( chara.ChkMapBorderMukiX( chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						return false;
					}
					if ( com == 3 )
					{
						//	いきどまり判定
						if( chara.ChkMapBorderMukiX( -chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						return false;
					}
					if ( com == 4 )
					{
						//	画面外判定
						if( chara.ChkScrBorderX( chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						return false;
					}
					if ( com == 5 )
					{
						//	画面内判定
						if( chara.ChkScrBorderX( -chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						return false;
					}
					if ( com == 6 )
					{
						//	画面の中央より右かどうかの判定
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						isHit = chara.ChkCenterMukiX( dat );
					}
					if ( com == 7 )
					{
						//	対象キャラクターを判定
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						isHit = chara.m_ID == dat;
					}
					if ( com == 8 )
					{
						//	当て判定
						wgObjEnemy enemy = ( wgObjEnemy )chara;
						isHit = enemy.EnShotChk();
					}
					if ( com == 9 )
					{
						//	出していない判定
						wgObjEnemy enemy = ( wgObjEnemy )chara;
						isHit = !enemy.EnShotChk();
					}
					if ( com == 14 )
					{
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						isHit = ( dat == chara.m_Yobi.x );
					}
					if ( com == 15 )
					{
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						isHit = ( dat == chara.m_Yobi.y );
					}
					if ( com == 16 )
					{
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						isHit = ( dat == chara.m_Yobi.z );
					}
					if ( com == 17 )
					{
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						isHit = ( dat == chara.m_Yobi.w );
					}

					if ( com == 18 )
					{
						//	いきどまり判定　マップ外も
						if( chara.ChkMapBorderX( (int)chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						return false;
					}
					if ( com == 19 )
					{
						//	いきどまり判定
						if( chara.ChkMapBorderX( -(int)chara.m_BBoxRect.width ) )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						else
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						}
						return false;
					}
					if ( com == 20 )
					{
						//	HPチェック
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						// Hit when HP is at or below the operand.
						isHit = dat >= chara.m_HP;
					}
					if ( com == 21 )
					{
						int dat   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						// Hit when m_Yobi.w is at or below the operand.
						isHit = dat >= chara.m_Yobi.w;
					}

					if ( isHit )
					{
						this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						return false;
					}
				}
				this.m_AnmPos += 4;
			}	break;

case 0x311:	{	//	ターゲット絶対式分岐
				wgObjBase chara = this.m_Base;
				if ( ObjChk( chara ) )
				{
					int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					bool isHit = false;

					if ( com == 8 )
					{
						//	指定のY座標より上にいるかどうかの処理
						float height = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
						// Jumps to +3 when the owner's world y is above the height operand, and to
						// +4 otherwise.
						this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + ( chara.transform.position.y > height ? 3 : 4 ) ];
						return false;
					}

					// 0xa and 0xb compare the operand with the stored stage index, and 0xc and 0xd
					// with the stored area index.
					if ( com == 0xa )
					{
						int sec   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						isHit = sec == GameMain._GameMain.m_StageIndex;
					}
					if ( com == 0xb )
					{
						int sec   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						isHit = sec != GameMain._GameMain.m_StageIndex;
					}
					if ( com == 0xc )
					{
						int ari   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						isHit = ari == GameMain._GameMain.m_AriaIndex;
					}
					if ( com == 0xd )
					{
						int ari   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

						isHit = ari != GameMain._GameMain.m_AriaIndex;
					}
					if ( isHit )
					{
						this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						return false;
					}
				}
				this.m_AnmPos += 4;
			}	break;

case 0x320:	{	//	当たり判定矩形の設定
				wgObjCharacter chara = this.m_Base as wgObjCharacter;
				if ( ObjChk( chara ) )
				{
					int com = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					int x   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
					int y   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
					int w   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ];
					int h   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ];

					// The integer operands x, y, w and h go to the rectangle picked by the
					// subcommand. The command is six words long in every case.
					if ( com == 0 ) chara.SetBBoxRect( x, y, w, h );
					if ( com == 1 ) chara.SetDefRect( x, y, w, h );
					if ( com == 2 ) chara.SetAtkRect( x, y, w, h );
					if ( com == 3 )
					{
						// Subcommand 3 also needs the owner to be a player shot, and logs an error
						// otherwise.
						wgObjPlShot shot = this.m_Base as wgObjPlShot;
						if ( ObjChk( shot ) )
						{
							shot.SetTamakeshiRect( x, y, w, h );
						}
					}
				}
				this.m_AnmPos += 6;
			}	break;

//--------------------------------
//	エネミーショット誕生
//--------------------------------
case 0x400:	{	//	エネミーショット出力
				wgObjEnemy enemy = this.m_Base as wgObjEnemy;
				if ( ObjChk( enemy ) )
				{
					//	セットアップ
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];	//	弾のID
					// Integer offsets with y negated and x mirrored for a flipped owner. The
					// second m_Yobi value is negated the same way.
					Vector3 adjPos = new Vector3( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ], -this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] );
					if ( enemy.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += enemy.transform.position;
					Vector4 yobi =new Vector4( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ], -this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ] );
					string prefab_str = GetAnmString( this.m_AnmPos + 10 );

					//	生成
					GameObject gen;
					gen = this.m_Base.ObjGen(  prefab_str, adjPos, ID );
					// Remembers the spawned object for later 0x803 and 0x804 commands. The
					// character cast is used without a check, so the prefab must carry a character
					// component.
					this.m_GenObject = gen.GetComponent<wgObjBase>();
					wgObjCharacter objChara = this.m_GenObject as wgObjCharacter;
					objChara.m_Mode = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					objChara.m_Yobi = yobi;

					// 親子付けをする
					if ( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 12 ] != 0 )
					{
                        // A nonzero word at +12 attaches the shot to the owner and copies the
                        // owner's mirror flag.
                        objChara.DFlagHRev = enemy.DFlagHRev;
						gen.transform.parent = this.m_Base.transform;
					}
				}
				// Takes the next position from +11 even when the owner check failed.
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ];
			}	break;

case 0x401:	{	//	エネミーショットランダム出力
				wgObjEnemy enemy = this.m_Base as wgObjEnemy;
				if ( ObjChk( enemy ) )
				{
					//	セットアップ
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];	//	弾のID
					Vector3 adjPos = new Vector3( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ], -this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] );
					if ( enemy.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += enemy.transform.position;

					int tobu_x = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ];
					int tobu_y = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ];
					int cmd    = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ];
					int mode   = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ];

					string prefab_str = GetAnmString( this.m_AnmPos + 10 );


					GameObject gen;
					gen = this.m_Base.ObjGen(  prefab_str, adjPos, ID );
					this.m_GenObject = gen.GetComponent<wgObjBase>();
					wgObjEnShotNormal gen_enemy = this.m_GenObject as wgObjEnShotNormal;
					gen_enemy.DFlagHRev = enemy.DFlagHRev;
					// Target point for the shot, chosen by cmd. Any cmd without a case, such as 2,
					// leaves it at the origin.
					Vector3 ans = Vector3.zero;

					switch( cmd )
					{
						case 0x00:	{	//	ランダムなプレイヤー付近へ
										// Aims near a random player with up to 8 units of scatter
										// on each axis, 40 units higher, and z lowered by one.
										ans = enemy.GetRandPlPos() + new Vector3( GameMain.GetRandomFPM( 8f ), GameMain.GetRandomFPM( 8f ) + 40f, -1.0f );
									}	break;
						case 0x01:	{	//	近いプレイヤーに向かってとぶ
										ans = enemy.GetNearPlPos() + new Vector3( tobu_x, 40, -1.0f );
									}	break;
						case 0x03:	{	//	
										// Cmd 3 lands tobu_x ahead of the spawn point in the
										// facing direction, 24 units above the ground.
										ans = new Vector3( adjPos.x + (enemy.DFlagHRev ? -tobu_x : tobu_x), StageRoot.Ground + 24, adjPos.z - 1);
									}	break;
						case 0x04:	{	//	
										ans = new Vector3( enemy.GetNearPlPos().x + GameMain.GetRandomFPM( tobu_x ), StageRoot.Ground + 24, adjPos.z- 1 );
									}	break;
						case 0x05:	{	//	
										ans = new Vector3( tobu_x, StageRoot.Ground + 24, adjPos.z - 1 );
									}	break;
					}

					gen_enemy.SetParam( mode, ans, 0 );

				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ];
			}	break;


case 0x402:	{	//	ヒットエフェクト出力
				wgObjEffect effect = this.m_Base as wgObjEffect;
				if ( ObjChk( effect ) )
				{
					//	セットアップ
					int EffNo = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	//	エフェクトのNo
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];	//	設置のID
					Vector3 adjPos = new Vector3( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ], -this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] );
					if ( effect.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += effect.transform.position;


					// Only effect numbers 46 to 56 spawn an old-style effect; other numbers are
					// logged in hex and nothing spawns. Speeds and accelerations are integers at
					// +8 to +11, and the next position comes from +7.
					if ( EffNo >= 46 && EffNo <= 56 )
					{
						GameObject gen;
						gen = this.m_Base.ObjGen( "ObjEffOld", adjPos, ID );

						int spd_x = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ];
						int spd_y = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ];
						int acc_x = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 10 ];
						int acc_y = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ];
						wgObjEffOld set_effect = gen.GetComponent<wgObjEffOld>();
						set_effect.DFlagHRev = effect.DFlagHRev;
						set_effect.SetPram( effect, EffNo, spd_x, spd_y, acc_x, acc_y );
					}
					else
					{
						Debug.LogError( "範囲外の旧エフェクト発生: $" + EffNo.ToString( "X" ) );
					}
				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ];
			}	break;

case 0x403:	{	//	エフェクト出力
				wgObjEffect effect = this.m_Base as wgObjEffect;
				if ( ObjChk( effect ) )
				{
					//	セットアップ
					int EffNo = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	//	エフェクトのNo
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];	//	設置のID
					// Unlike 0x402, these offsets are float bits and y is not negated.
					Vector3 adjPos = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] ) );
					if ( effect.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += effect.transform.position;
					GameObject gen;
					gen = this.m_Base.ObjGen( "ObjEffNew", adjPos, ID );

					Vector3 spd = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ]),
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ]),
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ]) );
					Vector3 acc = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ]), 
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 10 ]),
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ]) );

					int fr = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 14 ];
					int sp = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 15 ];
					int ds = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 16 ];
					int f1 = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 17 ];

					wgObjEffNew set_effect = gen.GetComponent<wgObjEffNew>();
					set_effect.DFlagHRev = effect.DFlagHRev;
					// Bits 0 to 7 give the effect number, and bit 8 (0x100) attaches the new
					// effect to the owner. Example: 0x105 spawns effect 5 as a child.
					set_effect.SetPram( effect, EffNo & 0xff, spd, acc, fr, sp, ds, f1 );

					//	親子付け
					if ( ( EffNo & 0x100 ) != 0 )
					{
						gen.transform.parent = effect.transform;
					}
				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 13 ];
			}	break;

case 0x404:	{	//	パーティクル出力
				wgObjEffect effect = this.m_Base as wgObjEffect;
				if ( ObjChk( effect ) )
				{
					//	セットアップ
					int EffNo = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	//	エフェクトのNo
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];	//	設置のID
					Vector3 adjPos = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] ) );
					if ( effect.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += effect.transform.position;
					// The prefab name comes from the string table at +9. A nonzero EffNo attaches
					// the particle to the owner, and the next position comes from +10.
					string prefab_str = GetAnmString( this.m_AnmPos + 9 );

					GameObject gen;
					gen = this.m_Base.ObjGen( prefab_str, adjPos, ID );
					Vector3 spd = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ] ),
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ] ),
											   Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ] ));
					int cnt  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ];
					int ran  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 12 ];
					int land = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 13 ];
					int typ  = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 14 ];
					wgObjParticle set_effect = gen.GetComponent<wgObjParticle>();
					set_effect.SetPram( effect, EffNo, spd, cnt, ran, land, typ );

					//	親子付け
					if ( EffNo != 0 )
					{
						gen.transform.parent = effect.transform;
					}
				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 10 ];
			}	break;

case 0x405:	{	//	ライト用エフェクト出力
				wgObjEffect effect = this.m_Base as wgObjEffect;
				// Spawns only when the stored stage index is 5; otherwise the command just moves
				// on to +2. A nonzero ID attaches the light to the owner.
				if ( ObjChk( effect ) && GameMain._GameMain.m_StageIndex == 5 )
				{
					//	セットアップ
					int ID = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];	//	設置のID
					Vector3 adjPos = new Vector3( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] ), Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ] ) );
					if ( effect.DFlagHRev ) adjPos.x = -adjPos.x;
					adjPos += effect.transform.position;

					GameObject gen = this.m_Base.ObjGen( "ObjEffTileLight", adjPos, 0 );

					wgObjEffTileLight eff = gen.GetComponent<wgObjEffTileLight>();

					eff.SetPram( Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ] ),
								 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ] ),
								 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ] ),
								 Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ] ) );

					//	親子付け
					if ( ID != 0 )
					{
						gen.transform.parent = effect.transform;
					}
				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
			}	break;

case 0x450:	{	//	エネミー共通イベント設定
				wgObjEnemy enemy = this.m_Base as wgObjEnemy;
				if ( ObjChk( enemy ) )
				{
					// Passes the event kind at +2 and its value at +3.
					enemy.SetCommonEvent( (wgObjEnemy.CommonEvent)this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ] );
				}
				this.m_AnmPos += 4;
			}	break;



//--------------------------------
//	ステージギミック
//--------------------------------
case 0x800:	{	//	エネミー発生
				wgObjBase chara = this.m_Base;

				if ( ObjChk( chara ) )
				{
					//	セットアップ
					int iscmd = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					int id = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
					int attach = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ];
					Vector3 adjPos = new Vector3( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 5 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 6 ], this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 7 ] );

					// iscmd 1 places the enemy relative to the stored gate center with y flipped,
					// and 2 relative to the owner; any other value takes the words as world
					// coordinates. Example with iscmd 1 and center (100, 50): words (130, 20) give
					// x 30 and y 30.
					if ( iscmd == 1 )
					{
						adjPos.x -= (float)GameMain._GameMain.m_OldCenterX;
						adjPos.y = -adjPos.y + (float)GameMain._GameMain.m_OldCenterY;
					}

					if ( iscmd == 2 )
					{
						adjPos += chara.transform.position;
					}

					string prefab_str = GetAnmString( this.m_AnmPos + 10 );

					GameObject gen;
					gen = this.m_Base.ObjGen( prefab_str, adjPos, id );
					this.m_GenObject = gen.GetComponent<wgObjBase>();
					wgObjEnemy obj = this.m_GenObject as wgObjEnemy;
					// Item and score kinds are cast from plain ints, and the four m_Yobi values
					// are float bits.
					obj.m_Item = (ItemType)this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 8 ];
					obj.m_Score = (wgObjEnemy.ScoreType)this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 9 ];

					obj.m_Yobi.x = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 11 ] );
					obj.m_Yobi.y = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 12 ] );
					obj.m_Yobi.z = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 13 ] );
					obj.m_Yobi.w = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 14 ] );


					// A nonzero attach ID parents the enemy to the object with that ID. The same
					// offsets are then reused as its local position, replacing the position set at
					// spawn.
					if ( attach != 0 )
					{
						wgObjBase parent_obj = wgObjSys.GetIDObj( attach );
						gen.transform.parent = parent_obj.transform;
						gen.transform.localPosition = adjPos;
					}
				}
				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
			}	break;

case 0x801:	{	//	ゲートスクロール位置記憶
				wgObjGen base_obj = this.m_Base as wgObjGen;
				if ( ObjChk( base_obj ) )
                {
					// Stores the center that 0x800 with iscmd 1 and 0x803 with iscmd 2 subtract;
					// only generators may set it.
					GameMain._GameMain.m_OldCenterX = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					GameMain._GameMain.m_OldCenterY = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				}
				this.m_AnmPos += 3;
			}	break;

case 0x802:	{	//	生成フラグ判定
				wgObjGen base_obj = this.m_Base as wgObjGen;
				if ( ObjChk( base_obj ) )
                {
					int name = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					int bit = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

					if ( name == 0x00 )
					{
						// Subcommand 0 toggles the given bits with XOR, so running it twice
						// restores the flags.
						base_obj.m_GenFlag = base_obj.m_GenFlag ^ bit;
						this.m_AnmPos += 3;
					}
					else if ( name == 0x01 )
					{
						// Subcommand 1 jumps to +3 when any given bit is set and otherwise skips
						// four words. Other subcommands, and non-generator owners, stop without
						// advancing, so they stall here on every drive.
						if ( ( base_obj.m_GenFlag & bit ) != 0 )
						{
							this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
						}
						else
						{
							this.m_AnmPos += 4;
						}
					}
					else
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}	break;


case 0x803:	{	//	生成したキャラクターの制御

				wgObjBase chara = this.m_Base;
				if ( ObjChk( chara ) )
				{
					//	セットアップ
					int iscmd = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					int val = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
					// Reads the same word both as an integer and as float bits; only 0x0b and 0x0c
					// use the float.
					float fval = Int2Float( this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ] );

					// Acts on the object from the last spawn or 0x805 selection. A null or
					// non-character logs an error, and the command is skipped.
					wgObjCharacter objChara = this.m_GenObject as wgObjCharacter;
					if ( ObjChk( objChara ) )
					{
						if ( iscmd == 0x00 )
						{
							objChara.m_TgtPos.x = val;
						}
						if ( iscmd == 0x01 ) objChara.m_TgtPos.y = val;
						if ( iscmd == 0x02 )
						{
							objChara.m_TgtPos.x = val - GameMain._GameMain.m_OldCenterX;
						}
						if ( iscmd == 0x03 ) objChara.m_TgtPos.x = val + objChara.m_StartPos.x;
						if ( iscmd == 0x04 ) objChara.m_TgtPos.y = val + objChara.m_StartPos.y;
						if ( iscmd == 0x05 ) objChara.SetGroundLine( val );

						if ( iscmd == 0x06 ) objChara.transform.SetPosX( val );
						if ( iscmd == 0x07 ) objChara.transform.SetPosY( val );

						if ( iscmd == 0x08 ) objChara.Step0Set( val );
						if ( iscmd == 0x09 ) objChara.Step1Set( val );
						// 0x0a waits while the object's Step0 equals the value, and 0x0e waits
						// until the object's own script ends.
						if ( iscmd == 0x0a ) if ( objChara.Step0() == val )  return true;

						if ( iscmd == 0x0b ) objChara.m_Spd.x = fval;
						if ( iscmd == 0x0c ) objChara.m_Spd.y = fval;

						if ( iscmd == 0x0d ) objChara.AnmSet( val );
						if ( iscmd == 0x0e ) if ( !objChara.AnmSync() ) return true;
					}
				}
				this.m_AnmPos += 3;
			}	break;

case 0x804:	{	//	生成したエネミーの制御
				wgObjBase chara = this.m_Base;

				if ( ObjChk( chara ) )
				{
					//	セットアップ
					int iscmd = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					int val = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];

					// Enemy-only fields of the selected object: the left and right limits and the
					// four m_Yobi values, each set from the integer value.
					wgObjEnemy objEnemy = this.m_GenObject as wgObjEnemy;

					if ( ObjChk( objEnemy ) )
					{
						if ( iscmd == 0x00 )
						{
							objEnemy.m_LimitL = val;
						}
						if ( iscmd == 0x01 )
						{
							objEnemy.m_LimitR = val;
						}

						if ( iscmd == 0x02 )
						{
							objEnemy.m_Yobi.x = val;
						}
						if ( iscmd == 0x03 ) objEnemy.m_Yobi.y = val;
						if ( iscmd == 0x04 ) objEnemy.m_Yobi.z = val;
						if ( iscmd == 0x05 ) objEnemy.m_Yobi.w = val;
					}
				}
				this.m_AnmPos += 3;
			}	break;


case 0x805:	{	//	特定IDのキャラクターを制御対象にする

				wgObjBase chara = this.m_Base;

				if ( ObjChk( chara ) )
				{
					//	セットアップ
					int id = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
					// Whatever GetIDObj returns replaces m_GenObject; a null makes the next 0x803
					// or 0x804 log an error and do nothing.
					m_GenObject = wgObjSys.GetIDObj( id );
				}
				this.m_AnmPos += 3;
			}	break;

case 0x806:	{	//	条件による分岐
				int iscmd = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
				int jmp = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
				int id = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 3 ];
				// iscmd 0 jumps when the count for the ID is at least the word at +4, and iscmd 1
				// when it is at most that word. Otherwise, and for any other iscmd, five words are
				// skipped.
				if ( iscmd == 0 )
				{
					if ( wgObjSys.GetIDCount( id ) >= this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] )
					{
						this.m_AnmPos = jmp;
					}
					else
					{
						this.m_AnmPos += 5;
					}
				}
				else if ( iscmd == 1 )
				{
					if ( wgObjSys.GetIDCount( id ) <= this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 4 ] )
					{
						this.m_AnmPos = jmp;
					}
					else
					{
						this.m_AnmPos += 5;
					}
				}
				else
				{
					this.m_AnmPos += 5;
				}

			}	break;


case 0x807:	{	//	シーン中のジェネレーターを有効にする

				wgObjBase chara = this.m_Base;

				if ( ObjChk( chara ) )
				{
					//	セットアップ
					int id = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 1 ];
					string name;
					GameObject temp;
					name = GetAnmString( this.m_AnmPos + 3);
					// Finds the generator by GameObject name. A missing object is logged and
					// pauses the editor, and the script still jumps to +2.
					temp = (GameObject)GameObject.Find( name );
					if ( temp == null )
					{
						string str = "AnmCommandエラー:GameObject (" + name + ")がみつかりませんでした";
						Debug.LogError( str );
						Debug.Break();
					}
					else
					{
						wgObjGen find_obj = temp.GetComponent<wgObjGen>();
						find_obj.enabled = true;
					}
				}

				this.m_AnmPos = this.m_Base.m_AnmData.m_IntBuf[ this.m_AnmPos + 2 ];
			}	break;

default:	{	//	未定義のコマンド
				// An unknown code is logged with its position and pauses the editor. The command
				// stops without advancing, so the same error repeats on every drive.
				string str = "AnmCommandエラー:未定義のコマンドです (0x" + Command.ToString( "X4" ) + ")m_IntBuf[" + this.m_AnmPos.ToString() + "]";
				Debug.LogError( str );
				Debug.Break();
				return true;
			}

		}


		// Commands that break out land here, and the AnmDrive loop continues at the updated
		// position.
		return false;
	}

//--------------------------------
//	値を返す
//--------------------------------
	public int GetAnmNum()
	{
		// Returns -1 until the first AnmSet that found script data.
		return this.m_AnmNum;
	}


}
