/*
 * Loads user preferences from a colon-separated text file under the roaming directory into a
 * cached PreferenceModel, creating the file with default lines when it is absent. GetPreference is
 * the entry point: its first call ensures the file exists, reads it line by line, splits each line
 * at ':' and passes the key and value to SetPreference, then caches the model in a static field.
 * Later calls return the cached model without touching the file, so edits made to the file after
 * the first read are not seen. The key and value arrays are paired by index, and
 * DefaultPreferences joins them into the lines that CreatePreferenceFile writes.
 */
using System;
using Bratadex.Utils;
using System.IO;

namespace Bratadex.Utils
{
    using File = System.IO.File;
    public partial class BasePreference
    {
        /// <summary>
        /// Shared by all callers; it stays null until the first GetPreference call finishes
        /// reading.
        /// </summary>
        private static PreferenceModel _model;

        private static int MAX_PREFERENCES = 1;

        public static string[] DefaultKeys
        {
            get {
                return new string[1] {
                    "LogRotateTerm"
                };
            }
        }
        public static string[] DefaultValues
        {
            get {
                return new string[1] {
                    "90"
                };
            }
        }
        public static string[] DefaultPreferences
        {
            // Pairs each key with the value at the same index, e.g. "LogRotateTerm" and "90" give
            // "LogRotateTerm:90", the format GetPreference splits on.
            get { return new string[1]{
                DefaultKeys[0] +":"+DefaultValues[0]
            }; }
        }
        
        
        public static string GroupFolderName { get { return "CALTEVEX west"; } }
        public static string AppFolderName { get { return "PelneniaAzukeruWestBackupTool"; } }
        /// <summary>
        /// Resolves to the roaming directory, then the group folder, then the app folder; FilePath
        /// adds the file name to this.
        /// </summary>
        public static string ParentPath { get { return Path.Combine(Api.Path.GetRoamingDirPath(), GroupFolderName, AppFolderName); } }
        
        public static string FileName { get { return "UserPreference.ini"; } }
        public static string FilePath { get { return Path.Combine(ParentPath, FileName); } }



        public static bool IsExists()
        {
            return File.Exists(FilePath);
        }

        /// <summary>
        /// Overwrites any existing file with the default key:value lines, creating the parent
        /// folder first if it is missing.
        /// </summary>
        public static void CreatePreferenceFile()
        {
            Directory.CreateDirectory(ParentPath);
            //CREATE
            TextWriter fw = File.CreateText(FilePath);
            foreach (var pref in DefaultPreferences)
            {
                fw.WriteLine(pref);
            }
            fw.Close();

        }

        public static PreferenceModel GetPreference()
        {
            if (_model != null) return _model;
            if (!File.Exists(FilePath)) CreatePreferenceFile();

            StreamReader fr = new StreamReader(FilePath);
            PreferenceModel model = new PreferenceModel();
            
            // On an empty file the loop is skipped and the model is returned as constructed.
            if (!fr.EndOfStream)
            {
                // The loop has no condition of its own; it ends after handling the line that
                // reaches the end of the stream.
                for (int i = 0; ; i++)
                {
                    string pref = fr.ReadLine();
                    // Only the first two pieces are used, so "LogRotateTerm:90" gives the key
                    // "LogRotateTerm" and the value "90".
                    string[] split = pref.Split(new char[] { ':' });
                    SetPreference(ref model, split[0], split[1]);
                    if (fr.EndOfStream) break;
                }
            }
            
            fr.Close();
            _model = model;
            return _model;
        }

        /// <summary>
        /// Sets one key:value line on the model; unknown keys and values that are not numbers are
        /// ignored.
        /// </summary>
        private static void SetPreference(ref PreferenceModel model, string strKey, string strValue)
        {
            int nValue;
            // Only the first default key is matched; "LogRotateTerm:abc" fails TryParse and leaves
            // LogRotateTerm unchanged.
            if (strKey == DefaultKeys[0] && int.TryParse(strValue, out nValue)) model.LogRotateTerm = nValue;
        }
    }
}
