// -*- coding: utf-8-with-signature -*-


using System.Windows.Forms;

namespace VELRINIX
{
    /// <summary>
    /// VELRINIXNoticeForm の概要の説明です。
    /// </summary>
    public partial class VELRINIXNoticeForm : VELRINIXExForm
    {
        public VELRINIXNoticeForm()
        {
            bool bInitialized = false;
            try {
                //
                // Windows フォーム デザイナ サポートに必要です。
                //
                InitializeComponent();

                //
                // InitializeComponent() 呼び出しの後に、コンストラクタ コードを追加します。
                //
                m_dataNoticeData = null;

                // MakeComponent creates this only when the notice has Next set; until then it
                // stays null.
                m_chkNext = null;
                // Set after InitializeComponent so the designer setup cannot overwrite it.
                m_bHideControlBox = true;

                bInitialized = true;
            }
            finally {
                // If InitializeComponent throws, bInitialized stays false and the half-built form
                // is disposed before the exception leaves the constructor.
                if (false == bInitialized) {
                    base.Dispose(true);	// 【再生成のため Dispose する】
                }
            }

            return;
        }

        // End Of Constructor VELRINIXNoticeForm type constructor
    }

}
