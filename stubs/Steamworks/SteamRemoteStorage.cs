// Stands in for the Steam client library (Steamworks.NET-style API) and Steam Cloud: files kept in <persistentDataPath>/steam/remote/.
using System;
using System.IO;

namespace Steamworks
{
	public static class SteamRemoteStorage
	{
		/// <summary>
		/// A fixed quota in this stub; Steam Cloud sets the quota per app.
		/// </summary>
		private const long QUOTA = 100 * 1024 * 1024;

		private static string FilePath(string pchFile)
		{
			return Path.Combine(SteamAPI.Folder("remote"), pchFile);
		}

		public static bool FileExists(string pchFile)
		{
			return File.Exists(FilePath(pchFile));
		}

		public static int GetFileSize(string pchFile)
		{
			return FileExists(pchFile) ? (int)new FileInfo(FilePath(pchFile)).Length : 0;
		}

		public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
		{
			if (!FileExists(pchFile))
			{
				return 0;
			}
			byte[] bytes = File.ReadAllBytes(FilePath(pchFile));
			int count = Math.Min(bytes.Length, cubDataToRead);
			Array.Copy(bytes, pvData, count);
			return count;
		}

		public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
		{
			using (FileStream stream = File.Create(FilePath(pchFile)))
			{
				stream.Write(pvData, 0, cubData);
			}
			// Always true here, even past the quota; Steam returns false when a write fails.
			return true;
		}

		// The quota less what the stored files take.
		public static bool GetQuota(out int pnTotalBytes, out int puAvailableBytes)
		{
			long used = 0;
			foreach (string file in Directory.GetFiles(SteamAPI.Folder("remote")))
			{
				used += new FileInfo(file).Length;
			}
			pnTotalBytes = (int)QUOTA;
			puAvailableBytes = (int)(QUOTA - used);
			return true;
		}
	}
}
