using System.IO;
using System.Reflection;

namespace Bratadex.Drawing
{
    public class Icon
    {
        /// <summary>
        /// Loads an icon embedded under its bare file name in the caller's assembly; a missing
        /// resource gives null.
        /// </summary>
        public static System.Drawing.Icon LoadIco(string strResourceName)
        {
            if (string.IsNullOrEmpty(strResourceName)) return null;

            // The icon reads the whole stream when it is built, so the stream can be closed.
            using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(strResourceName))
            {
                if (stream == null) return null;
                return new System.Drawing.Icon(stream);
            }
        }
    }
}
