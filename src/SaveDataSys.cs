/*
 * Serializes the game's save data and persists it through a platform backend, retrying on failure
 * under user control. Save and Load on the persistent singleton start coroutines that call the
 * backend synchronously and read its result; on failure they show a retry dialog, where submit
 * retries and cancel gives up. The static state reports Working for the whole coroutine.
 * SaveDataSys tracks progress as a Step and maps it to State and Result. ExportSaveData and
 * ImportSaveData turn Common.m_SaveData into UTF-8 JSON prefixed by a 16-byte masked MD5 hash and
 * back, rejecting data whose hash does not match.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using UnityEngine;

using Steamworks;	// SteamRemoteStorage

public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
	[SerializeField] static bool _busy;
	/// <summary>
	/// Backend created at field initialization; Create returns the Steam implementation.
	/// </summary>
	[SerializeField] SaveDataSys _saveDataSys = SaveDataSys.Create();

	/// <summary>
	/// Working while a Save or Load coroutine runs, including the time the retry dialog is open.
	/// </summary>
	public static SaveDataSys.State	state
	{
		get { return _busy ? SaveDataSys.State.Working : SaveDataSys.State.None; }
	}
	public static SaveDataSys.Result result
	{
		get
		{
			SaveDataManager instance = SaveDataManager.instance;
			if( instance != null )
			{
				return instance._saveDataSys.result;
			}
			else
			{
				return SaveDataSys.Result.Error;
			}
		}
	}

        
	private void Awake()
	{
		// Kept across scene loads so running coroutines and the static state survive.
		DontDestroyOnLoad( this );
		
		_saveDataSys.Initialize();
	}

	private void Update()
	{
		_saveDataSys.Update();
	}

	public static void Save()
	{
		SaveDataManager instance = SaveDataManager.instance;
		if( instance != null )
		{
			instance.StartCoroutine( instance.SaveCo());
		}
	}

	private IEnumerator SaveCo()
	{
		_busy = true;

		for(;;)
		{
			// Every attempt, the first included, is delayed by half a second.
			yield return new WaitForSeconds( 0.5f );

			_saveDataSys.Save();

			var result = _saveDataSys.result;
			// OK ends the loop; any other result opens the retry dialog.
			if( result == SaveDataSys.Result.OK )
			{
				break;
			}
			
			Common.SetDialogText( "SaveDataSaveFailedRetry" );
			
			bool canceled = false;
			for(;;)
			{
				// Polls input once per frame until submit or cancel, then clears the dialog and
				// waits half a second before retrying or ending.
				yield return null;
				
				if( Common.TrgSubmit )
				{
					Common.SetDialogText( null );

					yield return new WaitForSeconds( 0.5f );

					break;
				}
				else if( Common.TrgCancel )
				{
					Common.SetDialogText( null );

					yield return new WaitForSeconds( 0.5f );

					canceled = true;
					break;
				}
			}
			// Cancel ends the coroutine without a successful save, so the backend's last error
			// result stays visible through result.
			if( canceled )
			{
				break;
			}
		}
	
		_busy = false;
	}
	
	public static void Load()
	{
		SaveDataManager instance = SaveDataManager.instance;
		if( instance != null )
		{
			instance.StartCoroutine( instance.LoadCo());
		}
	}
	
	private IEnumerator LoadCo()
	{	
		_busy = true;

		for(;;)
		{
			_saveDataSys.Load();
				
			var result = _saveDataSys.result;
			// NoData counts as success, so a run with no save file proceeds with the current data.
			if( result == SaveDataSys.Result.OK || result == SaveDataSys.Result.NoData )
			{
				break;
			}

			Common.SetDialogText( "SaveDataLoadFailedRetry" );
			
			bool canceled = false;
			for(;;)
			{
				yield return null;
				
				if( Common.TrgSubmit )
				{
					Common.SetDialogText( null );

					yield return new WaitForSeconds( 0.5f );

					break;
				}
				else if( Common.TrgCancel )
				{
					Common.SetDialogText( null );

					yield return new WaitForSeconds( 0.5f );

					canceled = true;
					break;
				}
			}
			if( canceled )
			{
				break;
			}
		}
	
		_busy = false;
	}
}

/// <summary>
/// Base for save backends. Subclasses set _step in Load and Save, and state and result are derived
/// from it.
/// </summary>
[Serializable]
public abstract class SaveDataSys
{
	public enum Result
	{
		OK,
		Error,
		Canceled,
		NoData,
		Unknown,
	}

	public enum State
	{
		None,
		Working,
	}

	protected enum Step
	{
		None,
		Saving,
		Saved,
		SaveError,
		SaveCanceled,
		SaveRetry,
		
		Loading,
		Loaded,
		LoadError,
		LoadCanceled,
		LoadRetry,
		LoadNoData,
	}

	public const int FORMAT_VERSION			= 0;
	
	protected const string FILENAME 		= "savedata.dat";

	protected Step 	_step = Step.None;
		
	public State state
	{
		get		
		{
			// Saving, Loading and the retry steps report Working; every other step defers to the
			// subclass's busy flag.
			switch( _step )
			{
				case Step.Saving:
				case Step.SaveRetry:
				case Step.Loading:
				case Step.LoadRetry:
					return State.Working;

				case Step.None:
				case Step.Loaded:
				case Step.LoadError:
				case Step.LoadCanceled:
				case Step.LoadNoData:
				default:
					return busy ? State.Working : State.None;
			}
		}
	}

	public Result		result
	{
		get
		{
			// Result of the last Save or Load; None and in-progress steps give Unknown.
			switch( _step )
			{
				case Step.Saved:		return Result.OK;;
				case Step.SaveError:	return Result.Error;
				case Step.SaveCanceled: return Result.Canceled;

				case Step.Loaded:		return Result.OK;
				case Step.LoadError:	return Result.Error;
				case Step.LoadCanceled: return Result.Canceled;
				case Step.LoadNoData:	return Result.NoData;

				default:				return Result.Unknown;
			}
		}
	}

	protected abstract bool		busy	{ get; }

	static public SaveDataSys Create()
	{
		return new SaveDataSys_Steam();
	}

	abstract public void 		Initialize();	// Use this for initialization
	abstract public void 		Update();		// Update is called once per frame
	abstract public void 		Load();
	abstract public void 		Save();
	
	////////////////////////////////////////////////////////////////////////////////////////////////

	private const byte OBFUSCATE_KEY = 0x5A;

	/// <summary>
	/// Layout is the 16-byte masked hash of the JSON bytes followed by the JSON itself, so 100
	/// bytes of JSON give a 116-byte array.
	/// </summary>
	protected byte[]	ExportSaveData()
	{
		// convert the data to a byte array.
		string        json  = JsonUtility.ToJson( Common.m_SaveData );
		byte[]        bytes = Encoding.UTF8.GetBytes( json );
		
		byte[] hash = CreateHash( bytes, 0, bytes.Length );
		
		// add a hash at the beginning to check if the data is valid.
		var newBytes = new Byte[ hash.Length + bytes.Length ];
		
		Buffer.BlockCopy( hash, 0, newBytes, 0, hash.Length );
		Buffer.BlockCopy( bytes, 0, newBytes, hash.Length, bytes.Length );
		
		return newBytes;
	}

	protected bool		ImportSaveData( Byte[] bytes )
	{
		try
		{
			// Data shorter than the 16-byte hash prefix cannot be valid.
			if( bytes.Length < 16 )
			{
				return false;
			}
			
			var hash = new Byte[ 16 ];
			
			Buffer.BlockCopy( bytes, 0, hash, 0, 16 );
			
			int newSize = bytes.Length - 16;
			
			// Recomputes the masked hash over the payload and compares it with the stored prefix,
			// so a mismatch rejects the data before Common.m_SaveData is changed.
			Byte[] hash2 = CreateHash( bytes, 16, newSize );
			if( !hash2.SequenceEqual( hash ))
			{
				return false;
			}
			
			var decompressedBytes = bytes;
			
			string json = Encoding.UTF8.GetString( decompressedBytes, 16, newSize );
			// Overwrites only the fields present in the JSON on the existing save-data object. Any
			// exception, including one from null input, makes the method return false.
			JsonUtility.FromJsonOverwrite( json, Common.m_SaveData );
		}
		
		catch( Exception )
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// MD5 of the given range with each byte XORed with a fixed key; export and import must use the
	/// same key for saved files to load.
	/// </summary>
	private byte[] CreateHash( byte[] bytes, int offset, int count )
	{
		using( MD5 hasher = MD5.Create())
		{
			var hash = hasher.ComputeHash( bytes, offset, count );
			
			// masking
			for( int i=0; i<hash.Length; ++i)
			{
				hash[i] ^= OBFUSCATE_KEY;
			}
			
			return hash;
		}
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////

	[Conditional("ENABLE_LOGGING")]
	protected static void	LogInfo( string msg )
	{
		// Calls to these helpers are removed at compile time unless ENABLE_LOGGING is defined, and
		// their arguments are then not evaluated.
		UnityEngine.Debug.Log( msg );
	}
	[Conditional("ENABLE_LOGGING")]
	protected static void	LogInfo( string msg, UnityEngine.Object ctx )
	{
		UnityEngine.Debug.Log( msg, ctx );
	}
	[Conditional("ENABLE_LOGGING")]
	protected static void	LogWarning( string msg )
	{
		UnityEngine.Debug.LogWarning( msg );
	}
	[Conditional("ENABLE_LOGGING")]
	protected static void	LogWarning( string msg, UnityEngine.Object ctx )
	{
		UnityEngine.Debug.LogWarning( msg, ctx );
	}
	[Conditional("ENABLE_LOGGING")]
	protected static void	LogError( string msg )
	{
		UnityEngine.Debug.LogError( msg );
	}
	[Conditional("ENABLE_LOGGING")]
	protected static void	LogError( string msg, UnityEngine.Object ctx )
	{
		UnityEngine.Debug.LogError( msg, ctx );
	}
}
