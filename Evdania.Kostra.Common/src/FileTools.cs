/*
 * Lets the user pick a save target through the WPF save dialog, filtered to one file suffix. The
 * path overload splits a full path into folder and file name and passes both to the folder
 * overload. That overload presets the dialog, shows it modally, and writes the chosen path back
 * through the ref argument only when the user confirms. Errors while splitting the path are logged
 * and reported as false.
 */
using System;
using System.IO;
using System.Windows;

namespace Evdania.Kostra.Common
{
    public class FileTools
    {
        public static bool SelectFile(String fullpath, String description, String suffix, bool prompt, ref string fileSelected
            )
        {
            bool result = false;

            // An empty or null path opens the dialog with no preset folder or file name.
            if (string.IsNullOrEmpty(fullpath))
            {
                result = SelectFile(string.Empty, string.Empty, description, suffix, prompt, ref fileSelected);
            }
            else
            {
                string dir = null;
                string file = null;
                // FileInfo throws on malformed paths; the exception is logged and the method
                // returns false without showing any dialog.
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(fullpath);
                    dir = fileInfo.DirectoryName;
                    file = fileInfo.Name;
                    result = SelectFile(dir, file, description, suffix, prompt, ref fileSelected);
                }
                catch (Exception exc)
                {
                    Logger.Log.Error("SelectFile", exc);
                }
            }

            return result;
        }

        public static bool SelectFile(String dir, String file, String description, String suffix, bool prompt, ref string fileSelected
            )
        {
            bool result = false;

            // The suffix is expected without a dot; for description "Text" and suffix "txt" the
            // filter becomes "Text (.txt)|*.txt".
            String extension = "." + suffix;

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            if (!String.IsNullOrEmpty(dir))
            {
                // A missing folder is only logged, and the dialog then opens at its default
                // location.
                if (System.IO.Directory.Exists(dir))
                {
                    dlg.InitialDirectory = dir;
                }
                else
                {
                    Logger.Log.Warn("SelectFile: " + dir + " existiert nicht!");
                }
            }
            if (!String.IsNullOrEmpty(file))
            {
                dlg.FileName = file; // Default file name
            }
            dlg.OverwritePrompt = prompt;
            dlg.DefaultExt = extension; // Default file extension
            dlg.Filter = String.Format("{0} ({1})|*{1}", description, extension); // Filter files by extension

            // Show save file dialog box
            bool? dialogResult = dlg.ShowDialog();

            // Process save file dialog box results
            if (dialogResult == true)
            {
                fileSelected = dlg.FileName;
                result = true;
            }

            return result;
        }

        public FileTools()
        {
        }
    }
}
