/*
 * Loads bitmaps from manifest resources embedded in the assembly that calls LoadBmp or LoadImg;
 * both methods build the same Bitmap and return null for a null or empty resource name.
 */
using System.Drawing;
using System.Reflection;

namespace Bratadex.Drawing
{
    public class Image
    {
        public static Bitmap LoadBmp(string strResourceName)
        {
            if (string.IsNullOrEmpty(strResourceName)) return null;

            Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();

            return new Bitmap(assembly.GetManifestResourceStream(strResourceName));
        }

        public static System.Drawing.Image LoadImg(string strResourceName)
        {
            if (string.IsNullOrEmpty(strResourceName)) return null;
            return new Bitmap(System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(strResourceName));
        }
    }
}
