/*
 * Empty subclass of VELRINIXForm, kept as an extension point; its only override passes disposal to
 * the base form, inside a try/finally so base cleanup still runs if release code is added and
 * throws.
 */
using System.Windows.Forms;

namespace VELRINIX
{
	/// <summary>
	/// フレッツ・あずけ～る 表示フォームクラス（独自定義拡張用）
	/// </summary>
	public class VELRINIXExForm : VELRINIXForm
	{
		/// <summary>
		/// 初期化処理
		/// </summary>
		public VELRINIXExForm()
		{
		}

		#region リソースのクリーンアップ

		/// <summary>
		/// リソースのクリーンアップ
		/// </summary>
		/// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			    try
			    {
			    }
			    finally
			    {
			        base.Dispose( disposing );
			    }
			}
			else
			{
			    base.Dispose( disposing );
			}
		}
		#endregion

	}
}
