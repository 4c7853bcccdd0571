/*
 * Keeps the login session usable for both the UI thread and worker threads. Recover and
 * InitializeUserState take the same lock, so a re-login and a logout reset never overlap on
 * VELRINIXGlobal.LoginData. Recover first asks the server about the stored session id. Only when
 * that session is no longer valid does it log in again with the saved user name and password and
 * copy the new session id into the global data.
 */
using Bratadex.Utils;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    /// <summary>
    /// ログインセッションの維持（確認と再ログイン）
    /// </summary>
    public static class SessionKeeper
    {
        /// <summary>
        /// 排他用オブジェクト（ワーカースレッドから同時に呼ばれるため）
        /// </summary>
        private static readonly object s_objLock = new object();

        /// <summary>
        /// ログアウト状態に初期化済み（ログインで false に戻る）
        /// </summary>
        public static bool Initialized { get; internal set; }

        /// <summary>
        /// セッションIDを保持しているか
        /// </summary>
        public static bool HasSessionId()
        {
            LoginData datLoginData = VELRINIXGlobal.LoginData;
            return null != datLoginData && !string.IsNullOrEmpty(datLoginData.SessionId);
        }

        /// <summary>
        /// セッションを回復する：有効ならそのまま、切れていれば保存済みの認証情報で再ログインする
        /// </summary>
        /// <returns>0：成功、1802：未ログイン、その他：エラーコード</returns>
        public static int Recover()
        {
            lock (s_objLock)
            {
                if (!HasSessionId())
                {
                    return (int)EResult.NotLogin;
                }

                bool bLogined = false;
                int nResult = Api.CheckLogin(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginData.SessionId, ref bLogined);
                // Communication and other errors pass through unchanged. A NotLogin reply and a
                // successful check that reports the session invalid both fall through to the
                // re-login.
                if (0 != nResult && (int)EResult.NotLogin != nResult)
                {
                    return nResult;
                }
                if (0 == nResult && bLogined)
                {
                    return 0;
                }

                // セッション切れ：保存済みの認証情報で再ログイン
                Bratadex.TeltaNix.LoginSettings datLoginSettings = VELRINIXGlobal.LoginSettings;
                if (null == datLoginSettings || string.IsNullOrEmpty(datLoginSettings.UserName) || string.IsNullOrEmpty(datLoginSettings.Password))
                {
                    return (int)EResult.NotLogin;
                }
                // The reply goes into a separate LoginData, so a failed login leaves the global
                // one untouched. This one is disposed on both paths.
                LoginData datLoginData = LoginData.Create();
                if (null == datLoginData)
                {
                    return (int)EResult.GeneralResourceError;
                }
                nResult = Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, datLoginSettings.UserName, datLoginSettings.Password, datLoginData);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("SessionKeeper.cpp", "VELRINIX::SessionKeeper::Recover", 1, BaseError.GetErrorMessage(nResult));
                    datLoginData.Dispose();
                    // Communication errors are returned as they are. Any other login failure, such
                    // as rejected credentials, is reported as NotLogin.
                    return Api.IsCommunicationError(nResult) ? nResult : (int)EResult.NotLogin;
                }
                // Only SessionId is copied, and every other field of the global LoginData keeps
                // its earlier value.
                VELRINIXGlobal.LoginData.SessionId = datLoginData.SessionId;
                datLoginData.Dispose();
                return 0;
            }
        }

        /// <summary>
        /// ログアウト状態に初期化し、ログイン画面を開く（UIスレッドから呼ぶ）
        /// </summary>
        public static void InitializeUserState()
        {
            lock (s_objLock)
            {
                if (null != VELRINIXGlobal.LoginData)
                {
                    VELRINIXGlobal.LoginData.Clear();
                }
            }
            // These UI calls run after the lock is released. Initialized becomes true only once
            // the login form has been asked to open.
            VELRINIXGlobal.AppContext.AfterLogout();
            VELRINIXGlobal.AppContext.OpenForm((int)EFormType.LOGIN);
            Initialized = true;
        }
    }
}
