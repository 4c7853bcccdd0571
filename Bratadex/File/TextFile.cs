/*
 * Writes a string to a file or reads a whole file back, both as UTF-8 without a byte-order mark.
 * Any exception thrown inside either try block is written to debug output and turned into a false
 * result.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Bratadex.File
{
    using Debug = System.Diagnostics.Debug;
    public class TextFile
    {        
        public static bool Save(string strFilePath, string strText, bool bAppend)
        {
            if (string.IsNullOrEmpty(strFilePath))
            {
                return false;
            }

            try
            {
                // bAppend true adds to an existing file and false replaces it; in both cases a
                // missing file is created.
                StreamWriter sw = new StreamWriter(strFilePath, bAppend, new UTF8Encoding(false));
                sw.Write(strText);
                sw.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                return false;
            }

            return true;
        }

        public static bool Load(string strFilePath, ref string strText)
        {
            if (string.IsNullOrEmpty(strFilePath))
            {
                return false;
            }
            if(System.IO.File.Exists(strFilePath) == false)
            {
                return false;
            }
            try
            {
                StreamReader sr = new StreamReader(strFilePath, new UTF8Encoding(false));
                // strText is assigned only after ReadToEnd succeeds, so on any false return the
                // caller's value is left unchanged.
                strText = sr.ReadToEnd();
                sr.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                return false;
            }
            return true;
        }
    }
}
