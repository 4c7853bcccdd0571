/*
 * Static helpers that show modal message boxes with one fixed caption. The Yes/No variants return
 * true only when the user picks Yes. DisplayError first turns a numeric code into text, and it
 * shows nothing when the code is zero or when no text comes back.
 */
using System.Windows.Forms;

namespace VELRINIX
{
    /// <summary>
    /// フレッツ・あずけ～る 共通関数クラス
    /// </summary>
    public class VELRINIXCommon
    {
        /// <summary>
        /// エラー情報ダイアログを表示
        /// </summary>
        /// <param name="nRC"></param>
        public static void DisplayError(int nRC)
        {
            // エラーが発生している場合
            if (0 != nRC)
            {
                // エラーメッセージ
                string strMessage = Bratadex.Utils.BaseError.GetErrorMessage(nRC);
                // A nonzero code whose lookup returns null or empty text is dropped without a
                // message, so an empty error box never appears.
                if (!string.IsNullOrEmpty(strMessage))
                {
                    MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 情報ダイアログを表示
        /// </summary>
        /// <param name="strMessage"></param>
        public static void DisplayInfo(string strMessage)
        {
            MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 警告ダイアログを表示
        /// </summary>
        /// <param name="strMessage"></param>
        public static void DisplayWarning(string strMessage)
        {
            MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 警告ダイアログを表示して、さらにダイアログで「はい」を押したか判定する
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="mbDefulatButton"></param>
        public static bool DisplayWarningConfirm(string strMessage, MessageBoxDefaultButton mbDefulatButton)
        {
            // Only a Yes click returns true. The caller's default button decides only which button
            // the Enter key picks.
            return (DialogResult.Yes == MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, mbDefulatButton));
        }

        /// <summary>
        /// 警告ダイアログを表示して、さらにダイアログで「はい」を押したか判定する
        /// </summary>
        /// <param name="strMessage"></param>
        public static bool DisplayWarningConfirm(string strMessage)
        {
            // Same as the two-argument overload, with the first button (Yes) preselected.
            return (DialogResult.Yes == MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1));
        }

        /// <summary>
        /// 確認ダイアログを表示して、さらにダイアログで「はい」を押したか判定する
        /// </summary>
        /// <param name="strMessage"></param>
        public static bool DisplayConfirm(string strMessage)
        {
            // Uses the question icon instead of the warning icon, and leaves the default button to
            // MessageBox, which picks the first button (Yes).
            return (DialogResult.Yes == MessageBox.Show(strMessage, "フレッツ・あずけ～る", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
        }
    }
}
