// Stand-in for the 7zip/lzma plug-in: lzma.doDecompress7zip, which extracts a .7z archive, handed
// on to SharpCompress. It returns the plug-in's status codes: 1 done; 2 the asked entry is not in
// the archive; -1 the archive cannot be opened; -2 the archive cannot be decoded; -3 memory ran
// out; -6 a file could not be written. progress[0] counts the files extracted so far, so that
// another thread can watch it.
using System;
using System.IO;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;

#pragma warning disable CS8981 // the plug-in's own lower-case name
public static class lzma
{
	const int Ok = 1;
	const int EntryNotFound = 2;
	const int CannotOpen = -1;
	const int CannotDecode = -2;
	const int OutOfMemory = -3;
	const int FileError = -6;

	// Extracts the archive at filePath (or in FileBuffer when one is given) into exctractionPath (the
	// archive's own folder when null). fullPaths keeps the archive's folders, else every file lands
	// in exctractionPath itself. entry, when given, extracts that one file alone. largeFiles asks the
	// plug-in to stream big files; extraction here always streams.
	public static int doDecompress7zip(string filePath, string exctractionPath, int[] progress, bool largeFiles = false, bool fullPaths = false, string entry = null, byte[] FileBuffer = null)
	{
		Stream input;
		try
		{
			input = FileBuffer != null ? new MemoryStream(FileBuffer, false) : File.OpenRead(filePath);
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
		{
			return CannotOpen;
		}

		string target = exctractionPath ?? Path.GetDirectoryName(Path.GetFullPath(filePath ?? "."));
		if (progress != null && progress.Length > 0) progress[0] = 0;
		using (input)
		{
			SevenZipArchive archive;
			try
			{
				archive = SevenZipArchive.Open(input, new ReaderOptions { LeaveStreamOpen = true });
			}
			catch (Exception e) when (!(e is OutOfMemoryException))
			{
				return CannotDecode;
			}

			using (archive)
			{
				bool found = entry == null;
				try
				{
					Directory.CreateDirectory(target);
					using (IReader reader = archive.ExtractAllEntries())
					{
						while (reader.MoveToNextEntry())
						{
							IEntry e = reader.Entry;
							if (e.IsDirectory)
							{
								if (fullPaths && entry == null) Directory.CreateDirectory(Path.Combine(target, e.Key));
								continue;
							}
							if (entry != null && !SameEntry(e.Key, entry)) continue;
							found = true;
							string relative = fullPaths ? e.Key : Path.GetFileName(e.Key);
							string outPath = Path.GetFullPath(Path.Combine(target, relative));
							string folder = Path.GetDirectoryName(outPath);
							if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
							using (FileStream output = File.Create(outPath)) reader.WriteEntryTo(output);
							if (progress != null && progress.Length > 0) progress[0]++;
							if (entry != null) break;
						}
					}
				}
				catch (OutOfMemoryException) { return OutOfMemory; }
				catch (Exception e) when (e is IOException && !(e is EndOfStreamException) || e is UnauthorizedAccessException)
				{
					return FileError;
				}
				catch (Exception) { return CannotDecode; }
				return found ? Ok : EntryNotFound;
			}
		}
	}

	static bool SameEntry(string key, string entry)
	{
		return string.Equals(key.Replace('\\', '/'), entry.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
	}
}
