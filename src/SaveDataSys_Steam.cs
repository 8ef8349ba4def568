/*
 * Stores the save file in Steam Remote Storage. Load reads the whole file and imports it, and Save
 * exports the data and writes it after a quota check; both set _step within the call, so result is
 * ready when they return.
 */
using System;
using Steamworks;				// SteamRemoteStorage


[Serializable]
public class SaveDataSys_Steam : SaveDataSys
{
	const string Path = FILENAME;
	
	public SaveDataSys_Steam()
	{
	}

	protected override bool		busy
	{
		get
		{
			// False because Load and Save finish inside the call.
			return false;
		}
	}

	override public void 	Initialize()
	{		
	}

	// Update is called once per frame
	override public void 	Update()
	{
	}

	override public void 	Load()
	{
		_step = Step.Loading;
		
		if( !SteamRemoteStorage.FileExists( FILENAME ))
		{
			_step = Step.LoadNoData;
			
			return;
		}
		
		int fileSize = SteamRemoteStorage.GetFileSize( FILENAME );
		
		var bytes = new Byte[ fileSize ];
		
		int readSize = SteamRemoteStorage.FileRead( FILENAME, bytes, fileSize );
		// A short read is treated as an error instead of importing partial data.
		if( readSize != fileSize )
		{
			_step = Step.LoadError;
			
			return;
		}
		
		if( !ImportSaveData( bytes ))
		{
			_step = Step.LoadError;
			
			return;
		}
		
		_step = Step.Loaded;
	}

	override public void 	Save()
	{
		var bytes = ExportSaveData();
		
		_step = Step.Saving;

		int total, available;
		
		if( !SteamRemoteStorage.GetQuota( out total, out available ))
		{
			_step = Step.SaveError;
			
			return;
		}
		
		// The write is refused when the exported bytes exceed the remaining quota.
		if( bytes.Length > available )
		{
			_step = Step.SaveError;
			
			return;
		}
		
		if( !SteamRemoteStorage.FileWrite( FILENAME, bytes, bytes.Length ))
		{
			_step = Step.SaveError;
			
			return;
		}

		_step = Step.Saved;
	}
}
