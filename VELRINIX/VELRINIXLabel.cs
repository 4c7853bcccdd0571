/*
 * TextBox made read-only, borderless, transparent and skipped by the Tab key, so it acts as a
 * label whose text can still be selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELRINIX
{
	/// <summary>
	/// フレッツ・あずけ～る テキストボックスクラス
	/// </summary>
	public class VELRINIXLabel : TextBox
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public VELRINIXLabel()
		{
			try
			{
				// Must run before the next line, because assigning Color.Transparent to a control
				// without this style throws.
				this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
                this.BackColor = Color.Transparent;
                this.BorderStyle = BorderStyle.None;
                this.ReadOnly = true;
                this.TabStop = false;
			}
			catch( Exception exp )
			{
				// この位置での例外は不慮の例外なので再throwする
				this.Dispose( true );
				throw exp;
			}
		}
	}
}
