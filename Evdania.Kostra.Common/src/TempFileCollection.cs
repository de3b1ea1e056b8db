/*
 * Creates empty temporary files inside one randomly named folder under the system temp directory
 * and removes them together when disposed. The constructor makes the folder, each
 * AddCreateTempfile call creates a file there and records its full path, and Dispose deletes the
 * recorded files and then the folder unless KeepFiles is set.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Evdania.Kostra.Common
{
    /// <summary> 
    /// TempFileCollection encapsulates the methods to create and delete Tempfiles.
    /// </summary> 
    public class TempFileCollection : IDisposable
    {
        private readonly List<string> _tempFiles;

        public bool KeepFiles { get; set; }
        public string BasePath { get;private set; }

        public TempFileCollection()
        {
            _tempFiles = new List<string>();
            
            // The folder name is a random file name without its extension, so "abc12345.xyz"
            // becomes "abc12345".
            BasePath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), null));
            Directory.CreateDirectory(BasePath);
        }

        public string AddCreateTempfile(string extension = null)
        {
            string filename = Path.GetRandomFileName();
            if (extension != null)
            {
                filename = Path.ChangeExtension(filename, extension);
            }

            string filenameWithPath = Path.Combine(BasePath, filename);
            // The path is recorded before creation, so Dispose also tries to delete a file whose
            // creation then failed.
            _tempFiles.Add(filenameWithPath);
            // Closing at once releases the handle so the file can later be written or deleted.
            File.Create(filenameWithPath).Close();
            File.SetAttributes(filenameWithPath, FileAttributes.Hidden | FileAttributes.Temporary);
            
            Logger.Log.Debug(String.Format("Creating tempfile in {0}", BasePath));

            // Only the bare name is returned; callers combine it with BasePath.
            return filename;
        }

        public string AddCreateTempfile(string filename, string extension)
        {
            // ChangeExtension replaces any extension the given name already has.
            filename = Path.ChangeExtension(filename, extension);
            string filenameWithPath = Path.Combine(BasePath, filename);
            _tempFiles.Add(filenameWithPath);
            File.Create(filenameWithPath).Close();
            File.SetAttributes(filenameWithPath, FileAttributes.Hidden | FileAttributes.Temporary);

            Logger.Log.Debug(String.Format("Creating tempfile in {0}", BasePath));

            return filename;
        }

        /// <summary> 
        /// Deletes the tempfiles and the base directory unless KeepFiles is set.
        /// </summary> 
        public void Dispose()
        {
            if (KeepFiles)
            {
                return;
            }
            try
            {
                foreach (string filename in _tempFiles)
                {
                    // The stored entries are already full paths, and Path.Combine returns a rooted
                    // second argument unchanged.
                    File.Delete(Path.Combine(BasePath, filename));
                }
                // The folder is deleted without recursion, so this throws if anything else is
                // still inside it.
                Directory.Delete(BasePath);

                Logger.Log.Debug("TempFileCollection deleted successfully.");
            }
            catch (Exception)
            {
                // The first failure skips the remaining files and the folder, and is only logged.
                Logger.Log.Debug("Error deleting TempFileCollection.");
            }
        }
    }
}
