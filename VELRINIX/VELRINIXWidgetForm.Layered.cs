/*
 * Turns a 32-bit bitmap into the widget window's shape. Pixels with alpha of at least 128 become
 * fully opaque; the rest are painted with the key colour and left out of a Region built from
 * horizontal runs of solid pixels. The bitmap then becomes the form's background, the client area
 * takes its size, and the previous image and region are disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace VELRINIX
{
    public partial class VELRINIXWidgetForm
    {
        /// <summary>
        /// 透過色 (画像の透明部分)
        /// </summary>
        private static readonly Color m_clrWidgetTransparent = Color.FromArgb(255, 0, 255);

        /// <summary>
        /// 32bit画像をウィジェットに表示する (透明な画素はウィンドウから抜く)
        /// </summary>
        /// <param name="bmp">表示する画像 (本フォームが引き取る)</param>
        private void SetLayeredWindow(Bitmap bmp)
        {
            Rectangle rcBmp = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // One int per pixel: Format32bppArgb rows have no padding, so the locked buffer holds
            // exactly Width × Height ints, with alpha in bits 24 to 31.
            int[] aryPixel = new int[bmp.Width * bmp.Height];
            int nKey = m_clrWidgetTransparent.ToArgb();
            Region rgnWidget = new Region(Rectangle.Empty);

            // Pixels at least half opaque are shown solid; the others take the key colour and are
            // left out of the window region, one run of solid pixels per rectangle.
            BitmapData bmpData = bmp.LockBits(rcBmp, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            Marshal.Copy(bmpData.Scan0, aryPixel, 0, aryPixel.Length);
            for (int nY = 0; nY < bmp.Height; nY++)
            {
                int nRunStart = -1;
                // nX goes one past the last column so a run still open at the row end gets closed;
                // at nX == Width, bSolid is false without reading the array. For example, alphas
                // [0, 200, 255, 0] start a run at 1 and close it at 3, which adds the rectangle
                // (1, nY, 2, 1).
                for (int nX = 0; nX <= bmp.Width; nX++)
                {
                    int nIndex = nY * bmp.Width + nX;
                    bool bSolid = nX < bmp.Width && 128 <= ((aryPixel[nIndex] >> 24) & 0xFF);
                    if (nX < bmp.Width)
                    {
                        // Solid pixels have their alpha forced to 255; the others take the key
                        // colour, so TransparencyKey also hides them.
                        aryPixel[nIndex] = bSolid ? (aryPixel[nIndex] | unchecked((int)0xFF000000)) : nKey;
                    }
                    if (bSolid && 0 > nRunStart)
                    {
                        nRunStart = nX;
                    }
                    else if (!bSolid && 0 <= nRunStart)
                    {
                        rgnWidget.Union(new Rectangle(nRunStart, nY, nX - nRunStart, 1));
                        nRunStart = -1;
                    }
                }
            }
            Marshal.Copy(aryPixel, 0, bmpData.Scan0, aryPixel.Length);
            bmp.UnlockBits(bmpData);

            // 画像・大きさ・形を入れ替える
            Image imgOld = BackgroundImage;
            Region rgnOld = Region;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            TransparencyKey = m_clrWidgetTransparent;
            // The form now owns bmp, so the caller must not dispose it.
            BackgroundImage = bmp;
            ClientSize = bmp.Size;
            Region = rgnWidget;
            // The old image and region are disposed only after their replacements are set, so the
            // form never points at a disposed object.
            if (null != imgOld)
            {
                imgOld.Dispose();
            }
            if (null != rgnOld)
            {
                rgnOld.Dispose();
            }
        }
    }
}
