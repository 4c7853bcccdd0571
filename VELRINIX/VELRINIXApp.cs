/*
 * Routes screen changes when a form closes. Each FormClosed handler clears its slot in
 * VELRINIXGlobal, and RouteClosedForm then saves the form's location, disposes it and opens the
 * screen named by its OpenFormId. Nothing opens while m_bOpeningForm or VELRINIXGlobal.ExitDoing
 * is set. The widget keeps a saved location apart from the other screens. The two Close methods
 * shut the setup screens that are held in globals.
 */
using System.Windows.Forms;

namespace VELRINIX
{
    /// <summary>
    /// VELRINIX アプリケーションコンテキスト用（画面遷移）
    /// </summary>
    public partial class VELRINIXApp
    {
        /// <summary>
        /// OpenForm が表示中の画面を閉じている間 true（閉じた画面からの遷移はしない）
        /// </summary>
        private bool m_bOpeningForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VELRINIXApp()
        {
            // Subscribes once, when the app context is built, so each completed backup reaches
            // VELRINIXApp_BackupCompleted.
            BackupCompleted += VELRINIXApp_BackupCompleted;
        }

        /// <summary>
        /// バックアップフォルダ設定画面を閉じる
        /// </summary>
        public void CloseFromFolderInputForm()
        {
            if (VELRINIXGlobal.FromFolderInputForm != null)
            {
                VELRINIXGlobal.FromFolderInputForm.CloseSelf();
                // The global is checked again because closing may already have run
                // FromFolderInputForm_FormClosed, which nulls it, and routing disposes the form;
                // only a form still held after CloseSelf is disposed here.
                if (VELRINIXGlobal.FromFolderInputForm != null)
                {
                    VELRINIXGlobal.FromFolderInputForm.Dispose();
                    VELRINIXGlobal.FromFolderInputForm = null;
                }
            }
        }

        /// <summary>
        /// バックアップタイミング設定画面を閉じる
        /// </summary>
        public void CloseBackupTimingInputForm()
        {
            if (VELRINIXGlobal.BackupTimingInputForm != null)
            {
                VELRINIXGlobal.BackupTimingInputForm.CloseSelf();
                // Same re-check as above: BackupTimingInputForm_FormClosed clears this global if
                // the close reaches it.
                if (VELRINIXGlobal.BackupTimingInputForm != null)
                {
                    VELRINIXGlobal.BackupTimingInputForm.Dispose();
                    VELRINIXGlobal.BackupTimingInputForm = null;
                }
            }
        }

        /// <summary>
        /// Each handler nulls its global before routing, so a disposed form is never left reachable
        /// through VELRINIXGlobal.
        /// </summary>
        private void LoginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.LoginForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void ToFolderInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.ToFolderInputForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void FromFolderInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.FromFolderInputForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void BackupTimingInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.BackupTimingInputForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void TopForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.TopForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void ConnectionSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.ConnectionSettingsForm = null;
            RouteClosedForm(sender as VELRINIXForm, false);
        }

        private void WidgetForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VELRINIXGlobal.WidgetForm = null;
            // Only the widget passes true, so its position goes to WidgetLocation and leaves the
            // location shared by the full screens alone.
            RouteClosedForm(sender as VELRINIXForm, true);
        }

        /// <summary>
        /// 閉じた画面の位置を保存して破棄し、要求された画面へ遷移する
        /// </summary>
        /// <param name="frmClosed">閉じた画面</param>
        /// <param name="bWidget">ウィジェットの場合 true</param>
        private void RouteClosedForm(VELRINIXForm frmClosed, bool bWidget)
        {
            if (bWidget)
            {
                VELRINIXGlobal.WidgetLocation = frmClosed.Location;
            }
            else
            {
                VELRINIXGlobal.Location = frmClosed.Location;
            }
            // ParentClose and OpenFormId are read before Dispose because the form is not used
            // again after it is disposed.
            bool bParentClose = frmClosed.ParentClose;
            int nOpenFormId = frmClosed.OpenFormId;
            frmClosed.Dispose();

            // OpenForm からのクローズ、終了処理中、遷移要求なしの場合は何もしない
            if (m_bOpeningForm || VELRINIXGlobal.ExitDoing || (!bParentClose && FormId.NONE == nOpenFormId))
            {
                // With ParentClose set, a close gets past this check even with FormId.NONE, and
                // the switch decides what opens.
                return;
            }

            switch (nOpenFormId)
            {
            // The menu path checks in order: with no session id login opens, with setup unfinished
            // the destination-folder screen opens, and only otherwise the top screen.
            case FormId.Widget:
                // メインメニュー（ログイン、初期設定の確認つき）
                if (false == SessionKeeper.HasSessionId())
                {
                    OpenForm((int)EFormType.LOGIN);
                }
                else if (false == CheckInitializeCompleted())
                {
                    OpenForm((int)EFormType.TO_FOLDER_INPUT);
                }
                else
                {
                    OpenForm((int)EFormType.TOP);
                }
                break;
            case FormId.ConnectSettings:
                OpenForm((int)EFormType.CONNECT_SETTINGS);
                break;
            case FormId.ToFolderInput:
                OpenForm((int)EFormType.TO_FOLDER_INPUT);
                break;
            case FormId.FromFolderInput:
                // OpenForm is first called with FormId.NONE, and then this screen is shown by its
                // own Open method instead of through an EFormType.
                OpenForm(FormId.NONE);
                OpenFromFolderInputForm();
                break;
            case FormId.BackupTimingInput:
                OpenForm(FormId.NONE);
                OpenBackupTimingInputForm();
                break;
            case FormId.WidgetOpen:
                OpenForm((int)EFormType.WIDGET);
                break;
            case FormId.SessionMgmtError:
                AfterLogout();
                OpenForm((int)EFormType.LOGIN);
                break;
            case FormId.LoginCompleted:
                // No screen is opened here; the result code from AfterLogin goes to DisplayError.
                VELRINIXCommon.DisplayError(AfterLogin());
                break;
            default:
                break;
            }
        }
    }
}
