/*
 * Static pass-throughs to System.IO: each method forwards its arguments unchanged to the matching
 * Directory or File call and returns its result, so exceptions from the library reach the caller
 * as they are.
 */
using System.IO;

namespace LandatraLibrary
{
    /// <summary>
    /// The file and folder calls of the sound download, handed on to System.IO.
    /// </summary>
    public static class FileMethod
    {
        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public static void DirectoryCreateDirectory(string path)
        {
            // Creates any missing parent folders too, and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(path);
        }

        public static string[] DirectoryGetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static string FileReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public static void FileWriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }

        public static void FileCopy(string sourcePath, string destinationPath, bool overwrite)
        {
            // With overwrite false, an existing destination file makes the copy throw.
            File.Copy(sourcePath, destinationPath, overwrite);
        }

        public static void FileDelete(string path)
        {
            // A missing file in an existing folder is not an error for File.Delete.
            File.Delete(path);
        }
    }
}
