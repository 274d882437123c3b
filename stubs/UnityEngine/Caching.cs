// Stand-in for the Unity engine: Caching, the figures of the engine's download cache, taken from
// the disk that holds Application.persistentDataPath. The cache is the folder UnityCache there;
// nothing in the stand-in downloads through it, so it holds what was put there by hand, if
// anything.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Caching
	{
		static string CachePath { get { return Path.Combine(Application.persistentDataPath, "UnityCache"); } }

		// The bytes the cache may grow to: what it holds plus the free space of its disk.
		public static long maximumAvailableDiskSpace { get { return spaceOccupied + spaceFree; } }

		public static long spaceFree
		{
			get
			{
				DriveInfo disk = DiskOf(Path.GetFullPath(Application.persistentDataPath));
				try { return disk == null ? 0L : disk.AvailableFreeSpace; }
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return 0L; }
			}
		}

		// The mounted disk whose root is the longest start of the path.
		static DriveInfo DiskOf(string path)
		{
			DriveInfo best = null;
			foreach (DriveInfo d in DriveInfo.GetDrives())
			{
				string root = d.RootDirectory.FullName;
				if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase)) continue;
				if (root.Length > 1 && path.Length > root.Length && !root.EndsWith("/") && !root.EndsWith("\\") && path[root.Length] != '/' && path[root.Length] != '\\') continue;
				if (best == null || root.Length > best.RootDirectory.FullName.Length) best = d;
			}
			return best;
		}

		public static long spaceOccupied
		{
			get
			{
				long total = 0L;
				if (!Directory.Exists(CachePath)) return total;
				foreach (string file in Directory.EnumerateFiles(CachePath, "*", SearchOption.AllDirectories))
					total += new FileInfo(file).Length;
				return total;
			}
		}
	}
}
