/*
 * Each public method wraps one or more server requests for this service. It checks its arguments,
 * builds a Transmission from the connect settings and client data, connects, sends its request or
 * requests, and disconnects, returning an int code where 0 means success. A missing argument gives
 * 1001 and a null from Transmission.Create gives 1002. Codes that IsCommunicationError accepts are
 * retried after Module1.Sleep(5000), with one counter covering both the connect and the request,
 * up to 11 passes for Login and three for the other loops. Upload and AutobackupUpload walk a
 * local path: a folder is created remotely and its children are recursed under the new folder's
 * id, while a file is sent in 0x200000-byte chunks by UploadFile or AutobackupUploadFile. The
 * Upload family returns 1803 when the BackgroundWorker has a cancellation pending or
 * VELRINIXGlobal.ExitDoing is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using Bratadex.Utils;
using System.Diagnostics;

namespace VELRINIX
{
    //
    // Api
    //
    public class Api
    {
        //
        // 通信エラーチェック
        //
        //
        //   nRC -> Int32 (I/-) リターンコード
        //
        //   (戻り値) -> Boolean (-/-) True:通信エラー False:通信エラーなし
        //
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public static bool IsCommunicationError(int nRC)
        {
        	// bRet is assigned in every branch of the switch, so the single return always has a
        	// value.
        	bool bRet;
    
            // The codes 1301 through 1324, all 24 of them, count as communication errors. Every
            // retry loop in this class uses this test, together with its counter, to choose
            // between sleeping and reconnecting or giving up with the code. Any other value
            // returns false, including 0, 1001, 1002 and 1803, so argument, allocation and cancel
            // results are never retried. Example: 1303 gives true and the caller retries; 1325 or
            // 8008 gives false and the code is returned at once.
            switch (nRC) {
            	case 1301: // グローバル通信エラー
            	// 1302 is also one of IsNot200OK's codes, so a non-200 HTTP response is both
            	// retried by the loops here and reported as not-200 to a caller that asks.
            	case 1302: // 200以外のHTTPレスポンス（HTTP_STATUS_TABLEにない場合）
            	case 1303: // TCP受信タイムアウト
            	case 1304: // TCP送信タイムアウト
            	case 1305: // 受信失敗
            	case 1306: // 送信失敗
            	case 1307: // ソケット生成失敗
            	case 1308: // バインド失敗
            	case 1309: // 接続失敗
            	case 1310: // レスポンスのPOST末尾のバウンダリ文字列がない
            	case 1311: // JSONにステータスが含まれていない
            	case 1312: // JSONにセッションIDが含まれていない
            	case 1313: // JSONにセッション状態が含まれていない
            	case 1314: // JSONにお知らせ情報が含まれていない
            	case 1315: // JSON解析失敗（JSONの形式不正）
            	case 1316: // JSONにRECORDSが含まれていない
            	case 1317: // JSONにエラーコードが含まれていない
            	case 1318: // JSONにエラーメッセージが含まれていない
            	case 1319: // JSONにブラウザURLが含まれていない
            	case 1320: // ZIP解析失敗（ZIPの形式不正）
            	case 1321: // Gzip解析失敗（Gzipの形式不正）
            	case 1322: // JSONのSizeがContent-Lengthと一致しない
            	case 1323: // JSONのResponseBodyが無い
            	case 1324: // JSONのServerError.HttpStatusCodeが無い
            		// The case labels fall through to this one assignment, so adding a code means
            		// adding one more label above it.
            		bRet = true;
            		break;
            	// Unlisted codes, including success and server-side errors outside 1301–1324, end
            	// up here.
            	default:
            		bRet = false;
            		break;
            }
    
    		return bRet;
    		
        }
    
        //
        // 200 OKチェック
        //
        //
        //   nRC -> Int32 (I/-) リターンコード
        //
        //   (戻り値) -> Boolean (-/-) True:200 OKレスポンス以外 False:200 OKレスポンス
        //
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public static bool IsNot200OK(int nRC)
        {
            // Only three codes mean "not a 200 OK response": 1302, 8008 and 9999. Of these, only
            // 1302 is also a communication error, so the retry loops return 8008 and 9999 at once,
            // while 1302 is first retried and then returned once the attempts run out.
            switch (nRC) {
            	case 1302: // 200以外のHTTPレスポンス（HTTP_STATUS_TABLEにない場合）
            	case 8008: // ダウンロードするファイルが見つかりません（HTTPレスポンス404）
            	case 9999: // 処理対象のレコードはありません
            	
            		// The three case labels share this return, so the method answers true for any
            		// one of them.
            		return true;
            }
            
        	// Every other code gives false here, including 0 and the other communication errors
        	// such as 1303.
        	return false;
    
        }

        //
        // ログイン
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strLoginId -> String (I/-) ログインID
        //   strPassword -> String (I/-) ログインパスワード
        //   dataLoginData -> LoginData (I/O) ログイン情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ)
        //
        public static int Login(ConnectSettings datConnectSettings, ClientData dataClientData, String strLoginId, String strPassword, LoginData dataLoginData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	// The arguments are checked in order, and the first missing one returns 1001
            	// without logging. Strings count as missing when null or empty, and objects when
            	// null.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	// Client data is needed alongside the settings because both go to
            	// Transmission.Create.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strLoginId == null || strLoginId.Length == 0) {
            	// Both credentials must be non-empty; whitespace-only strings pass because only
            	// the length is tested.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strPassword == null || strPassword.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataLoginData == null) {
            	// dataLoginData receives the result of Transmission.Login, so it must exist before
            	// anything is sent.
            	return 1001;
            }
    
            // nRC holds the last code from Connect or Transmission.Login and is what the method
            // finally returns.
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            // A null Transmission becomes 1002 and is logged with BaseError's message for that
            // code. No connection exists yet, so there is nothing to close.
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::Login", 100, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Each pass connects and then logs in. A communication error from either step sleeps
            // and starts the next pass from Connect, and any other non-zero code is returned
            // unchanged. One counter covers both steps, and retry < 10 allows a sleep only while
            // it is 0 through 9, so there are at most 11 passes and 10 sleeps. Example: passes 0–9
            // each fail with 1303 and sleep; pass 10 fails with 1303, 10 < 10 is false, and 1303
            // is returned.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                // A failed Connect skips the login for this pass; the same error test and counter
                // then decide whether to try again.
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 10) {
                        // Each retry in this class waits through the same Module1.Sleep(5000) call
                        // before the next attempt, so a Login that uses all 11 passes makes that
                        // call 10 times.
                        Module1.Sleep(5000);
                    } else {
                        // Codes outside 1301–1324, or a communication error on the last allowed
                        // pass, leave the method here with that code.
                        return nRC;
                    }
                } else {
                    //
                    // ログイン
                    //
                    nRC = objTransmission.Login(strLoginId, strPassword, dataLoginData);
                    // Only a 0 from Transmission.Login reaches this break, so the Disconnect below
                    // runs after a successful login.
                    if (nRC == 0) {
                        break;
                    }
                    // A login that fails with a communication error is retried from Connect, not
                    // by repeating only the login request.
                    if (IsCommunicationError(nRC) && retry < 10) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                // The counter rises after every retried pass, whichever of the two steps failed.
                retry = retry + 1;
                if (retry > 10) {
                    break;
                }
            }
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached after the break on a successful login, so the value returned
            // here is 0.
            return nRC;
        }
    
        //
        // ログアウト
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int Logout(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	// Logout needs only the settings, the client data and a non-empty session id.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	// An empty session id is refused before any Transmission is created.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            // Same creation check as Login, logged under this method's name.
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::Logout", 178, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Logout allows fewer attempts than Login. retry < 2 permits a sleep only while the
            // counter is 0 or 1, so there are at most three passes. Example: Connect fails with
            // 1309, sleep, retry=1; Logout fails with 1305, sleep, retry=2; Logout fails with 1305
            // again, 2 < 2 is false, and 1305 is returned.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ログアウト
                    //
                    nRC = objTransmission.Logout(strSessionId);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                // One counter serves both the connect and the logout step, as in Login.
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // ログインセッション状態チェック
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   bResult -> Boolean (I/O) 結果（セッション状態の判定結果、True:有効 False:無効）
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int CheckLogin(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, ref bool bResult)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	// A session id is required; the settings and client data are checked first, in the
            	// same order as the other methods.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::CheckLogin", 253, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Same three-pass loop as Logout, with the session check as the request step.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ログインセッション状態チェック
                    //
                    nRC = objTransmission.CheckLogin(strSessionId, ref bResult);
                    if (nRC == 0) {
                        break;
                    }
                    // A communication error during the check is retried from Connect, using the
                    // same counter as connect failures.
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }

            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // The code only says whether the check ran. Whether the session is valid is reported
            // only through bResult.
            return nRC;
        }
    
        //
        // お知らせ取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   bGetUsageFlg -> Boolean (I/-) true : 使用量情報を取得する false : 使用量情報を取得しない
        //   dataNoticeList -> NoticeList (I/O) お知らせ情報の結果
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetNoticeList(ConnectSettings datConnectSettings, ClientData dataClientData, string strSessionId, [MarshalAsAttribute(UnmanagedType.U1)] bool bGetUsageFlg, NoticeList dataNoticeList)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataNoticeList == null) {
            	// dataNoticeList must exist because both requests below write into it.
            	return 1001;
            }
    
            // nRC carries whichever of the three calls ran last in the final pass.
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetNoticeList", 333, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Each pass makes two requests on one connection: usage first, then messages. A
            // communication error from either uses up an attempt, and the next pass repeats both,
            // starting from Connect. So if GetUsage succeeded but GetMessage failed, the usage
            // request is sent again.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 使用量情報取得
                    //
                    nRC = objTransmission.GetUsage(strSessionId, bGetUsageFlg, dataNoticeList);
                    // A usage failure skips the message request for this pass.
                    if (nRC != 0) {
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                    } else {
                        //
                        // インフォメーション取得
                        //
                        nRC = objTransmission.GetMessage(strSessionId, dataNoticeList);
                        // Both requests must succeed on the same pass to reach the break.
                        if (nRC == 0) {
                            break;
                        }
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only when both requests returned 0 on one pass, so the value
            // returned here is 0.
            return nRC;
        }
    
        //
        // Binary取得(INET専用API)
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strUrl -> String (I/-) URL (絶対URL or 相対URL)
        //   dataBinaryData -> BinaryData (I/O) バイナリ情報の結果
        //   strFilePath -> String (I/O) ファイルに出力する場合の、出力ファイルのフルパス
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetBinary(ConnectSettings datConnectSettings, ClientData dataClientData, string strUrl, BinaryData dataBinaryData, string strFilePath)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	// The checks follow the same order and return code as the other methods, but the
            	// output arguments are handled together further down.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strUrl == null || strUrl.Length == 0) {
            	// The URL must be non-empty; its form is checked by the branches below.
            	return 1001;
            }
    
            // 引数をnullチェック
            if ((strFilePath == null || strFilePath.Length == 0) && dataBinaryData == null) {
            	// Either output target is enough: a non-empty file path, a BinaryData, or both.
            	// The call fails with 1001 only when the path is missing and the BinaryData is
            	// null. Each of the two short overloads below passes null for one of the two.
            	return 1001;
            }
    
            // Host, path and port are filled by the URL branches below and then used for Connect
            // and Transmission.GetBinary. Each branch that carries on sets all three.
            string strHostName = string.Empty;
            string strPath = string.Empty;
            int nRC;
            int nPort;
            string tempUrl;
            int nSlashPos;
            int nHostEnd;

            int nHttpPos = strUrl.IndexOf("http");
            if (nHttpPos == -1) {
                // A relative URL, such as "/img/a.png", goes to the service's host and port (the
                // ServiceBaseUrl setting), and the string is used unchanged as the path.
                Uri objBaseUrl;
                // If the base URL is not an absolute URI, a relative URL has no host to attach to,
                // and the call fails with 1001 before any Transmission is made.
                if (!Uri.TryCreate(Transmission.BaseUrl, UriKind.Absolute, out objBaseUrl)) {
                    BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetBinary", 432, BaseError.GetErrorMessage(1001));
                    return 1001;
                }
                strHostName = objBaseUrl.Host;
                // Uri.Port gives the scheme's default, 80 for http or 443 for https, when the base
                // URL names no port.
                nPort = objBaseUrl.Port;
                // No slash is added, so "img/a.png" is requested without a leading slash.
                strPath = strUrl;
            } else if (nHttpPos == 0) {
                //
                // UrlをHost,Path,Portに分解する
                //    - ドメイン取得のため。
                //
                // URLの先頭がhttpsか
                if (strUrl.StartsWith("https")) {
                    // 先頭文字列を削除
                    tempUrl = strUrl.Substring(8);
                    // SSL用Portを設定
                    nPort = 443;
                } else {
                    // 先頭文字列を削除
                    tempUrl = strUrl.Substring(7);
                    // Portを設定
                    nPort = 80;
                }

                //
                // 「/」取得
                //
                nSlashPos = tempUrl.IndexOf("/");
                if (nSlashPos == -1) {
                    // 見つからない場合は終端文字を登録
                    nHostEnd = tempUrl.Length;

                    //
                    // pathにセット
                    //
                    strPath = "/";
                } else {
                    // 見つかった場合は
                    nHostEnd = nSlashPos;

                    //
                    // pathにセット
                    //
                    strPath = tempUrl.Substring(nSlashPos);
                }

                //
                // Hostにセット
                //
                strHostName = tempUrl.Substring(0, nHostEnd);
                // A port written in the URL ("http://h:8080/x") replaces the scheme's default.
                int nColon = strHostName.LastIndexOf(':');
                int nUrlPort;
                if (nColon != -1 && int.TryParse(strHostName.Substring(nColon + 1), out nUrlPort)) {
                    nPort = nUrlPort;
                    strHostName = strHostName.Substring(0, nColon);
                }
            } else {
                //
                // URLが不正
                //
                nRC = 1001; // "引数の値が不正"
                // Reached when "http" appears somewhere after the start of the URL; nothing has
                // been created yet.
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetBinary", 477, BaseError.GetErrorMessage(nRC));
                return nRC;
            }
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            // The Transmission is created only after the URL has been split, so a bad URL never
            // opens anything.
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetBinary", 502, BaseError.GetErrorMessage(nRC));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Same three-pass loop as the other methods. The difference is that Connect is given
            // the host and port taken from the URL instead of the null-only overload.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(strHostName, nPort, null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // バイナリ取得
                    //
                    nRC = objTransmission.GetBinary(strPath, dataBinaryData, strFilePath);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after a successful fetch, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // Binary取得(INET専用API)
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strUrl -> String (I/-) URL (絶対URL or 相対URL)
        //   strFilePath -> String (I/O) ファイルに出力する場合の、出力ファイルのフルパス
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetBinary(ConnectSettings datConnectSettings, ClientData dataClientData, string strUrl, string strFilePath)
        {
        
        	// Sends the result only to a file. BinaryData is null, so strFilePath must be
        	// non-empty or the main overload returns 1001.
        	return GetBinary(datConnectSettings, dataClientData, strUrl, null, strFilePath);
    
        }
    
        //
        // Binary取得(INET専用API)
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strUrl -> String (I/-) URL (絶対URL or 相対URL)
        //   dataBinaryData -> BinaryData (I/O) バイナリ情報の結果
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetBinary(ConnectSettings datConnectSettings, ClientData dataClientData, string strUrl, BinaryData dataBinaryData)
        {
        
        	// Keeps the result only in memory. The file path is null, so dataBinaryData must be
        	// non-null.
        	return GetBinary(datConnectSettings, dataClientData, strUrl, dataBinaryData, null);
    
      }
      
    
        //
        // ファイル詳細取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strFileId -> String (I/-) ファイルID
        //   dataFileData -> FileData (I/O) ファイル情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetFileDetail(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strFileId, FileData dataFileData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null || strFileId.Length == 0) {
            	// Both the session id and the file id must be non-empty; the result object is
            	// checked next.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataFileData == null) {
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetFileDetail", 764, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop; the file id is sent again on every pass after a fresh Connect.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ファイル詳細取得
                    //
                    nRC = objTransmission.GetFileDetail(strSessionId, strFileId, dataFileData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // フォルダ作成（アップロードフォルダ取得API）
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strFolderName -> String (I/-) フォルダ名
        //   cType -> Char (I/-) タイプ
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int CreateToFolder(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strFolderName, [MarshalAsAttribute(UnmanagedType.U2)] Char cType, ref String strFileId, ErrorInfo ei)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFolderName == null || strFolderName.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	// ei is required because it goes to Connect, the folder request and Disconnect,
            	// unlike the methods that pass null.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                // Failures here are recorded in ei through SetErrorInfo instead of being written
                // with BaseLog.
                ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::CreateToFolder", 852, null);
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Same three-pass loop; both the connect and the folder request report into ei.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(ei);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // アップロードフォルダ取得API
                    //
                    nRC = objTransmission.SetUploadFolder(strSessionId, strFolderName, "backup", ref strFileId, ei);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(ei);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // ファイル一覧取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strFileId -> String (I/-) ファイルID
        //   strOrderBy -> String (I/-) ソート対象カラム名
        //   strSortBy -> String (I/-) ソート順
        //   nLimit -> Int32 (I/-) 一覧取得件数
        //   nOffset -> Int64 (I/-) 一覧取得位置
        //   strKind -> String (I/-) ファイル種別
        //   strFromDateTime -> String (I/-) 開始日時
        //   strToDateTime -> String (I/-) 終了日時
        //   aryFileType -> Char[] (I/-) ファイルタイプ-配列（[1] - ファイルタイプがこの中に含まれるものだけが出力される）
        //   lstFileData -> List of FileData (I/O) ファイル情報(複数)
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetFileList(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strFileId, String strOrderBy, String strSortBy, int nLimit, long nOffset, String strKind, String strFromDateTime, String strToDateTime, Char[] aryFileType, FileDataList lstFileData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstFileData == null) {
            	// Only the session id and the result list are required. The file id, sort fields,
            	// kind, date range, limit, offset and type array go through as given, nulls
            	// included.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetFileList", 956, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around one listing request.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ファイル一覧取得
                    //
                    nRC = objTransmission.GetFileList(strSessionId, strFileId, strOrderBy, strSortBy, nLimit, nOffset, strKind, strFromDateTime, strToDateTime, aryFileType, lstFileData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // アカウント直下のマイフォルダ情報取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   dataFileData -> FileData (I/O) ファイル情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetMyFolder(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, FileData dataFileData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataFileData == null) {
            	return 1001;
            }
    
            int nRC;
    
            // The list is created here because the caller gets back only the single matching
            // entry. A null from FileDataList.Create is reported as 1001, not 1002.
            FileDataList lstFileData = FileDataList.Create();
            if (lstFileData == null) {
                nRC = 1001; // "引数の値が不正"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetMyFolder", 1052, BaseError.GetErrorMessage(1001));
                return nRC;
            }
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetMyFolder", 1059, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around an unfiltered listing.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ファイル一覧取得
                    //
                    nRC = objTransmission.GetFileList(strSessionId, null, null, null, -1, -1, null, null, null, null, lstFileData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
            // After the loop nRC is 0 here, because every failure above has already returned.
            if (nRC == 0) {
                //
                // マイフォルダ検索
                //
                int i;
                // The scan takes the first entry whose Type is '1' and whose FileType is '1', and
                // later matches are ignored. Example: entries with (Type, FileType) of ('1','3'),
                // ('1','1'), ('1','1') stop at index 1, and that entry is the one handed over.
                for (i = 0; i < lstFileData.Count; ++i) {
                	FileData dataFile;
                    dataFile = lstFileData[i];
                    if (dataFile.Type == '1') {
                        if (dataFile.FileType == '1') {
                            // The match goes to dataFileData.op_Assign, so the caller's own object
                            // receives it; the reference the caller holds is not replaced.
                            dataFileData.op_Assign(dataFile);
                            break;
                        }
                    }
                }
                // i reaches Count only when nothing matched, which includes an empty listing. That
                // case gives 1004, which is logged and returned.
                if (i >= lstFileData.Count) {
                    nRC = 1004; // "項目がありません"
                    BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetMyFolder", 1119, BaseError.GetErrorMessage(1004));
                    return nRC;
                }
            }

            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // Reached only when a match was found, so the value returned here is 0.
            return nRC;
        }
    
        //
        // 検索リソースタグ情報一覧取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strOrderBy -> String (I/-) ソート対象カラム名
        //   strSortBy -> String (I/-) ソート順
        //   lstTagData -> TagDataList (I/O) 検索リソースタグ情報(複数)
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetTagList(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strOrderBy, String strSortBy, TagDataList lstTagData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstTagData == null) {
            	// The sort column and sort order are not checked and go to Transmission as given,
            	// including null.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetTagList", 1176, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around one tag-listing request.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 検索リソースタグ情報一覧取得
                    //
                    nRC = objTransmission.GetTagList(strSessionId, strOrderBy, strSortBy, lstTagData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // 復元ポイント一覧取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strFileId -> String (I/-) ファイルID
        //   lstRestorePointData -> RestorePointDataList (I/O) ファイル情報(複数)
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetRestorePointList(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strFileId, RestorePointDataList lstRestorePointData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null || strFileId.Length == 0) {
            	// A restore-point listing needs a non-empty file id as well as the session.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstRestorePointData == null) {
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetRestorePointList", 1269, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around one restore-point request.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 復元ポイント一覧取得
                    //
                    nRC = objTransmission.GetRestorePointList(strSessionId, strFileId, lstRestorePointData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // 自動バックアップ用フォルダ取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   dataFileData -> FileData (I/O) ファイル情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetAutobackupFolder(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, FileData dataFileData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataFileData == null) {
            	return 1001;
            }
    
            int nRC;
    
            // As in GetMyFolder, a private list gathers the listing, and a null from Create is
            // reported as 1001.
            FileDataList lstFileData = FileDataList.Create();
            if (lstFileData == null) {
                nRC = 1001; // "引数の値が不正"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetAutobackupFolder", 1352, BaseError.GetErrorMessage(1001));
                return nRC;
            }
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetAutobackupFolder", 1360, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop; the listing request is the same unfiltered one GetMyFolder sends.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // ファイル一覧取得
                    //
                    nRC = objTransmission.GetFileList(strSessionId, null, null, null, -1, -1, null, null, null, null, lstFileData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
            if (nRC == 0) {
                //
                // バックアップフォルダ検索
                //
                int i;
                // Same first-match scan as GetMyFolder, but for Type '1' with FileType '3'.
                // Example: entries ('1','1'), ('1','3') stop at index 1.
                for (i = 0; i < lstFileData.Count; ++i) {
                	FileData dataFile;
                    dataFile = lstFileData[i];
                    if (dataFile.Type == '1') {
                        if (dataFile.FileType == '3') {
                            dataFileData.op_Assign(dataFile);
                            break;
                        }
                    }
                }
                // No matching entry, including an empty listing, gives 1004.
                if (i >= lstFileData.Count) {
                    nRC = 1004; // "項目がありません"
                    BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetAutobackupFolder", 1420, BaseError.GetErrorMessage(1004));
                    return nRC;
                }
            }

            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // Reached only when a matching entry was found, so the value returned here is 0.
            return nRC;
        }

        //
        // 自動バックアップ用復元対象情報取得
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strFileId -> String (I/-) ファイルID
        //   strTargetDate -> String (I/-) 指定日時
        //   nLimit -> Int32 (I/-) 一覧取得件数
        //   nOffset -> Int64 (I/-) 一覧取得位置
        //   strLocalDirPath -> String (I/-) ローカルフォルダ
        //   datRestoreHistoryFileList -> RestoreHistoryFileList (I/O) 自動バックアップ復元対象情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int GetRestoreFileList(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strFileId, String strTargetDate, int nLimit, long nOffset, String strLocalDirPath, RestoreHistoryFileList datRestoreHistoryFileList)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null || strFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strTargetDate == null || strTargetDate.Length == 0) {
            	// The target date must be non-empty. nLimit, nOffset and strLocalDirPath are not
            	// checked and go through as given.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (datRestoreHistoryFileList == null) {
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::GetRestoreFileList", 1489, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around one request.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 自動バックアップ用復元対象情報取得
                    //
                    nRC = objTransmission.GetRestoreFileList(strSessionId, strFileId, strTargetDate, nLimit, nOffset, strLocalDirPath, datRestoreHistoryFileList);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // 自動バックアップ用復元用ダウンロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   nOffset -> Int64 (I/-) ファイルオフセット
        //   nFilePartSize -> Int64 (I/-) ファイルのパートサイズ
        //   strFileId -> String (I/-) ファイルID
        //   strTargetDate -> String (I/-) 指定日時
        //   dataBinaryData -> BinaryData (I/O) バイナリ情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupDownload(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, long nOffset, long nFilePartSize, String strFileId, String strTargetDate, BinaryData dataBinaryData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nOffset < 0) {
            	// Offset and part size are checked only for sign, so 0 passes for both.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nFilePartSize < 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null || strFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strTargetDate == null || strTargetDate.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataBinaryData == null) {
            	// The downloaded bytes go into dataBinaryData, so it must exist.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::AutobackupDownload", 1600, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop. A retried pass asks again for the same offset and part size.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 自動バックアップ用復元用ダウンロード
                    //
                    nRC = objTransmission.AutobackupDownload(strSessionId, nOffset, nFilePartSize, strFileId, strTargetDate, dataBinaryData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }

        //
        // アップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strParentFileId -> String (I/-) ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   lstTagData -> TagDataList (I/-) 検索リソースタグ情報(複数)
        //   strFileId -> String (I/O) ファイルID
        //   bFolderNameProhibitedCharactersFlag -> Boolean (I/O) フォルダ名禁則文字チェックフラグ
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //   bw -> BackgroundWorker (I/-) スレッド管理情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int Upload(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strParentFileId, String strFilePath, TagDataList lstTagData, ref String strFileId, ref bool bFolderNameProhibitedCharactersFlag, ErrorInfo ei, BackgroundWorker bw)
        {
            // nRC starts at 0, but every path through the try assigns it before the final return.
            int nRC = 0;
            // lstFileData lives outside the try so the finally block can dispose it on any exit,
            // including the returns inside the child loop.
            FileDataList lstFileData = null;
            string strWork = null;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstTagData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	// strFileId may be empty but not null. For a folder it receives the new remote
            	// folder's id, which then becomes the parent id for every child.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (bw == null) {
            	// The worker is required because its CancellationPending flag is read between
            	// steps.
            	return 1001;
            }
    
            lstFileData = null;
            // strWork is the ref slot for each child's id. It starts empty and is shared by every
            // child at this level, so after the loop it holds what the last child's upload wrote.
            strWork = string.Empty;
    
            try {
                //
                // ファイル属性取得
                //
                FileAttribute objFileAttr = FileAttribute.Create();
                // A failed attribute lookup records the path and parent in ei with file size -1,
                // since no size is known, and that code is returned.
                nRC = Common.GetFileAttribute(strFilePath, objFileAttr, ei);
                if (nRC != 0) {
                    ei.FilePath = strFilePath;
                    ei.FileSize = -1;
                    ei.ParentId = strParentFileId;
                } else {
                    // The cancel test, repeated throughout, treats a pending worker cancellation
                    // and the global exit flag the same way: either one gives 1803.
                    if (!(bw.CancellationPending) && !(VELRINIXGlobal.ExitDoing))
                    {
                        if (objFileAttr.Dir) {
                            //
                            // フォルダアップロードの場合
                            //
                            nRC = UploadFolder(datConnectSettings, dataClientData, strSessionId, strParentFileId, strFilePath, lstTagData, ref strFileId, ei);
                            if (nRC != 0) {
                                // 8011 (a forbidden character in the folder name) is not passed
                                // up. The flag is raised for the caller, nRC is reset to 0, and
                                // the folder's contents are skipped because the child listing runs
                                // only on success. Example: such a folder returns 0 with
                                // bFolderNameProhibitedCharactersFlag true, and nothing is
                                // uploaded beneath it.
                                if (nRC == 8011) {
                                    //
                                    // フォルダ名禁則文字
                                    //
                                    ei.FilePath = strFilePath;
                                    ei.FileSize = objFileAttr.FileSize;
                                    ei.ParentId = strParentFileId;
                                    bFolderNameProhibitedCharactersFlag = true;
                                    nRC = 0;
                                } else {
                                    // Any other folder error keeps its code and records the
                                    // folder's path, size and parent in ei.
                                    ei.FilePath = strFilePath;
                                    ei.FileSize = objFileAttr.FileSize;
                                    ei.ParentId = strParentFileId;
                                }
                            } else {
                                if (!(bw.CancellationPending) && !(VELRINIXGlobal.ExitDoing))
                                {
                                    //
                                    // ファイル一覧取得
                                    //
                                    lstFileData = FileDataList.Create();
                                    // An allocation failure here returns at once; the finally
                                    // block has nothing to dispose because the list is null.
                                    if (lstFileData == null) {
                                        nRC = 1002; // "メモリ確保エラー"
                                        ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::Upload", 1934, null);
                                        ei.FilePath = strFilePath;
                                        ei.FileSize = -1;
                                        ei.ParentId = strParentFileId;
                                        return nRC;
                                    }

                                    // The second argument sits where AutobackupUpload passes its
                                    // bGetHideFile and is fixed at true here. Only this folder's
                                    // direct entries are listed; deeper levels come from the
                                    // recursion below.
                                    nRC = Common.GetFileList(strFilePath, true, false, lstFileData, ei);
                                    if (nRC != 0) {
                                        ei.FilePath = strFilePath;
                                        ei.FileSize = -1;
                                        ei.ParentId = strParentFileId;
                                        return nRC;
                                    }

                                    // フォルダ内を再帰処理
                                    int i;
                                    // Each child goes back through Upload with the new folder's id
                                    // as parent, so the tree is copied depth first: a subfolder's
                                    // whole contents finish before the next sibling starts. The
                                    // first non-zero code stops the whole walk and is returned as
                                    // is, without this level adding path details to ei.
                                    for (i = 0; i < lstFileData.Count; ++i) {
                                        // Cancellation is checked before each child, so a cancel
                                        // between two children stops the walk with 1803.
                                        if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                                        {
                                            nRC = 1803; // "ユーザによるキャンセル"
                                            return nRC;
                                        }

                                        nRC = Upload(datConnectSettings, dataClientData, strSessionId, strFileId, lstFileData[i].FilePath, lstTagData, ref strWork, ref bFolderNameProhibitedCharactersFlag, ei, bw);
                                        if (nRC != 0) {
                                            return nRC;
                                        }
                                    }

                                    // 解放
                                    lstFileData.Dispose();
                                    // Nulling after the dispose keeps the finally block from
                                    // disposing the list a second time.
                                    lstFileData = null;
                                }
                                else
                                {
                                    // A cancel that arrives after the folder was created but
                                    // before listing leaves the empty remote folder and returns
                                    // 1803.
                                    nRC = 1803; // "ユーザによるキャンセル"
                                }
                            }
                        } else {
                            if (!(bw.CancellationPending) && !(VELRINIXGlobal.ExitDoing))
                            {
                                //
                                // ファイルアップロードの場合
                                //
                                nRC = UploadFile(datConnectSettings, dataClientData, strSessionId, strParentFileId, strFilePath, lstTagData, ref strFileId, ei, bw);
                                // A cancel inside UploadFile returns 1803 without path details.
                                // Any other error records the file's path, size and parent in ei
                                // first.
                                if (nRC == 1803) {
                                    //
                                    // ユーザによるキャンセル
                                    //
                                    return nRC;
                                } else if (nRC != 0) {
                                    ei.FilePath = strFilePath;
                                    ei.FileSize = objFileAttr.FileSize;
                                    ei.ParentId = strParentFileId;
                                    return nRC;
                                } else {
                                    nRC = 0;
                                }
                            }
                            else
                            {
                                // Cancelled before the file upload began, so nothing was sent for
                                // this file.
                                nRC = 1803; // "ユーザによるキャンセル"
                            }
                        }
                    }
                    else
                    {
                        // Cancelled after the attributes were read but before any folder or file
                        // work started.
                        nRC = 1803; // "ユーザによるキャンセル"
                    }
                }
            } finally {
                //
                // 解放
                //
                if (lstFileData != null) {
                    // This dispose covers the returns from inside the child loop. On the normal
                    // path the list has already been disposed and nulled.
                    lstFileData.Dispose();
                }
            }
    
            // Example: uploading folder D that holds files a and b and an empty subfolder S
            // creates D remotely, then a, b and S under D's id, in listing order. If S's name
            // triggers 8011, the flag is set and the result is still 0.
            return nRC;
        }
    
        //
        // フォルダアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   lstTagData -> TagDataList (I/-) 検索リソースタグ情報(複数)
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int UploadFolder(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strParentFileId, String strFilePath, TagDataList lstTagData, ref String strFileId, ErrorInfo ei)
        {
            int nRC;
            FileAttribute objFileAttribute;
            int retry;
            Transmission objTransmission;
            string strFileName = null;
            string strDirPath = null;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstTagData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            strFileName = null;
            strDirPath = null;
    
            //
            // ファイル属性取得
            //
            objFileAttribute = FileAttribute.Create();
            // The path must be an existing directory. Attribute errors are returned as they are,
            // and a plain file gives 9999 recorded in ei.
            nRC = Common.GetFileAttribute(strFilePath, objFileAttribute, ei);
            if (nRC == 0) {
                //
                // ファイル属性判定
                //
                if (!(objFileAttribute.Dir)) {
                    nRC = 9999; // "処理対象のレコードはありません"
                    ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::UploadFolder", 2099, null);
                } else {
                    //
                    // 通信クラスの生成
                    //
                    objTransmission = Transmission.Create(datConnectSettings, dataClientData);
                    // The Transmission is created only after the directory check, so a file path
                    // never connects.
                    if (objTransmission == null) {
                        nRC = 1002; // "メモリ確保エラー"
                        ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::UploadFolder", 2105, null);
                        return nRC;
                    }
    
                    //
                    // HTTP Post
                    //
                    retry = 0;
                    // Connect has its own three-attempt loop, and the folder request below has a
                    // separate counter, so up to three connects and three requests can occur.
                    for (;;) {
                        //
                        // HTTP接続
                        //
                        nRC = objTransmission.Connect(ei);
                        if (nRC == 0) {
                            break;
                        }
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                        retry = retry + 1;
                        if (retry > 2) {
                            break;
                        }
                    }
    
                    //
                    // 親フォルダを取得
                    //
                    strFileName = string.Empty;
                    strDirPath = string.Empty;
                    //
                    // 親フォルダの有無によって、フォルダ作成
                    // フォルダ名が正しくない場合はチェックエラー
                    //
                    nRC = Common.GetNameFromPath(strFilePath, "\\", ref strDirPath, ref strFileName);
                    // The name sent to the server is the name part GetNameFromPath returns for the
                    // path split on backslashes. A failure here is returned before any folder is
                    // requested.
                    if (nRC != 0) {
                        return nRC;
                    }
    
                    retry = 0;
                    for (;;) {
                        // CreateFolder gets type '9', the caller's tags, the local folder's two
                        // time stamps and hidden flag, and writes the new id into strFileId. There
                        // is no reconnect between these attempts: up to three requests go over the
                        // connection made above.
                        nRC = objTransmission.CreateFolder(strSessionId, strParentFileId, // 親グループID
                        strFileName, // フォルダ名
                        '9', // タイプ（9 固定)
                        lstTagData, objFileAttribute.Atime, // 作成日時
                        objFileAttribute.Mtime, // 更新日時
                        objFileAttribute.Hidden, ref strFileId, ei);
                        if (nRC == 0) {
                            break;
                        }
                        // A non-communication error, such as a rejected folder name, is returned
                        // at once; Upload treats 8011 from here specially.
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                        retry = retry + 1;
                        if (retry > 2) {
                            break;
                        }
                    }
    
                    //
                    // HTTP切断
                    //
                    objTransmission.Disconnect(ei);
                }
            }
    
            // Holds the attribute error, 9999 for a non-directory, or the folder request's result
            // after Disconnect.
            return nRC;
        }
    
        //
        // ファイルアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   lstTagData -> TagDataList (I/-) 検索リソースタグ情報(複数)
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //   bw -> BackgroundWorker (I/-) スレッド管理情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int UploadFile(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strParentFileId, String strFilePath, TagDataList lstTagData, ref String strFileId, ErrorInfo ei, BackgroundWorker bw)
        {
            int nRC;
            // dataBinaryData starts null and is nulled after each chunk's dispose, so the finally
            // block disposes only a chunk left behind by an early exit.
            BinaryData dataBinaryData = null;
            FileStream fileStream = null;
            long nFileSize;
            // objTransmission starts null, so the finally block disconnects only when a
            // Transmission was actually created.
            Transmission objTransmission = null;
            long nLoop;
            int i, retry;
            Exception Ex = null, exRead = null;
            byte[] aryBuff;
            int nSize;
            FileAttribute objFileAttribute;
            string strFileName = null; // ファイル名を保存
            string strDirPath = null; // ディレクトリパスを保存
            long nFileOffset;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (lstTagData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (bw == null) {
            	return 1001;
            }
    
            dataBinaryData = null;
            fileStream = null;
    
            try {
                //
                // ファイル属性取得
                //
                objFileAttribute = FileAttribute.Create();
                // An attribute failure skips everything, and its code reaches the final return
                // through the finally block.
                nRC = Common.GetFileAttribute(strFilePath, objFileAttribute, ei);
                if (nRC == 0) {
                    //
                    // ファイル属性判定
                    //
                    if (!(bw.CancellationPending) && !(VELRINIXGlobal.ExitDoing))
                    {
                        //
                        // 誤ってディレクトリを指定しないために引数が正しいか確認
                        //
                        if (objFileAttribute.Dir) {
                            // A directory is refused with 9999; this method sends only file
                            // content.
                            nRC = 9999; // "処理対象のレコードはありません"
                            ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2451, null);
                        } else {
                            //
                            // ファイルサイズ取得
                            //
                            nFileSize = 0;
                            // The size read here fixes the chunk count before any upload starts,
                            // and the same value is sent with every chunk.
                            nRC = Common.GetSize(strFilePath, ref nFileSize, ei);
                            if (nRC == 0) {
                                //
                                // ループ（2MB単位に分割する）
                                // 複数回に分けて転送
                                //      一回でアップロード可能な上限サイズは２MB
                                //
        
                                //
                                // 通信クラスの生成
                                //
                                if (!(bw.CancellationPending) && !(VELRINIXGlobal.ExitDoing))
                                {
                                    // The Transmission exists from here on, so every later return
                                    // passes through the finally block, which disconnects.
                                    objTransmission = Transmission.Create(datConnectSettings, dataClientData);
                                    if (objTransmission == null) {
                                        nRC = 1002; // "メモリ確保エラー"
                                        ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2472, null);
                                        return nRC;
                                    }
        
                                    //
                                    // HTTP Post
                                    //
                                    retry = 0;
                                    // Cancellation is checked before each connect attempt as well
                                    // as between chunks.
                                    for (;;) {
                                        if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                                        {
                                            // ユーザによるキャンセル
                                            nRC = 1803;
                                            return nRC;
                                        }

                                        //
                                        // HTTP接続
                                        //
                                        nRC = objTransmission.Connect(ei);
                                        if (nRC == 0) {
                                            break;
                                        }
                                        if (IsCommunicationError(nRC) && retry < 2) {
                                            Module1.Sleep(5000);
                                        } else {
                                            return nRC;
                                        }
                                        retry = retry + 1;
                                        if (retry > 2) {
                                            break;
                                        }
                                    }

                                    //
                                    // ファイルパス分解
                                    //
                                    strFileName = string.Empty;
                                    strDirPath = string.Empty;
                                    // Only the name part of the path is sent with each chunk; the
                                    // directory part is dropped.
                                    nRC = Common.GetNameFromPath(strFilePath, "\\", ref strDirPath, ref strFileName);
                                    if (nRC != 0) {
                                        return nRC;
                                    }

                                    //
                                    // 繰り返し数を取得
                                    //    - オフセット位置を求めるため。
                                    //
                                    nLoop = nFileSize / 0x200000;
                                    if ((nLoop == 0) && (nFileSize == 0)) { // ファイルサイズが0の場合は、Fileが開けないのでfileStreamを初期化しない
                                        // Without this an empty file would give 0 passes. Forcing
                                        // one means an empty file still makes one upload request,
                                        // at offset 0 with 0 bytes read.
                                        nLoop = 1;
                                    } else if (0 != (nFileSize % 0x200000)) {
                                        nLoop = nLoop + 1;
                                    }

                                    //
                                    // アップロード
                                    //
                                    for (i = 0; i < nLoop; ++i)
                                    {
                                        //
                                        // オフセット位置を取得
                                        //
                                        nFileOffset = (long)i * 0x200000;

                                        //
                                        // バイナリクラス生成
                                        //
                                        dataBinaryData = BinaryData.Create();
                                        // A new BinaryData is made for each chunk and disposed
                                        // once that chunk is sent; a null is 1002.
                                        if (dataBinaryData == null) {
                                            nRC = 1002; // "メモリ確保エラー"
                                            ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2526, null);
                                            return nRC;
                                        }

                                        //
                                        // 送信データをファイルから読込む & 任意セクションだけ抜き出す
                                        //    - ループごとにファイルを開いて、シーク位置を変更する。
                                        //
                                        try {
                                            // The file is reopened for each chunk and closed in
                                            // the finally below, so no handle stays open across
                                            // the upload requests. An open failure logs the
                                            // exception with the path and size and returns 1101.
                                            fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                                        } catch (Exception Ex1) {
                                            Ex = Ex1;
                                            Debug.WriteLine(Ex);
                                            nRC = 1101; // "ファイル読込失敗"
                                            ei.SetErrorInfo(1101, "Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2537, null);
                                            BaseLog.WriteFileErrorLogWithException("Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2540, BaseError.GetErrorMessage(1101), Ex, strFilePath, nFileSize);
                                            return nRC;
                                        }

                                        // A fresh buffer one byte longer than the 0x200000 bytes
                                        // read into it is allocated for each chunk. Data gets the
                                        // whole array, while Size records only the bytes this read
                                        // returned.
                                        aryBuff = new byte[0x200001];
                                        try {
                                            // The offset is i × 0x200000, computed in long. For a
                                            // 5,000,000-byte file the chunks start at 0, 2,097,152
                                            // and 4,194,304, and the last read returns 805,696.
                                            fileStream.Position = nFileOffset;
                                            nSize = fileStream.Read(aryBuff, 0, 0x200000); // FileRead関数で読み込み
                                            dataBinaryData.Data = aryBuff;
                                            dataBinaryData.Size = (uint)nSize;
                                        } catch (Exception Ex1) {
                                            // A seek or read failure closes the stream, logs with
                                            // the path and size, and returns 1102. The finally
                                            // below then finds the stream already null.
                                            exRead = Ex1;
                                            if (fileStream != null) {
                                                fileStream.Close();
                                                fileStream = null;
                                            }
                                            Debug.WriteLine(exRead);
                                            nRC = 1102; // "ファイル配置失敗"
                                            ei.SetErrorInfo(1102, "Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2557, null);
                                            BaseLog.WriteFileErrorLogWithException("Utils\\Api.cpp", "VELRINIX::Api::UploadFile", 2560, BaseError.GetErrorMessage(1102), exRead, strFilePath, nFileSize);
                                            return nRC;
                                        } finally {
                                            //
                                            // 初期化
                                            //
                                            if (fileStream != null) {
                                                fileStream.Close();
                                                fileStream = null;
                                            }
                                        }

                                        // A cancel seen after reading breaks out of the chunk loop
                                        // with 1803 instead of returning. This chunk's BinaryData
                                        // is still set, and the outer finally disposes it and
                                        // disconnects.
                                        if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                                        {
                                            // ユーザによるキャンセル
                                            nRC = 1803;
                                            break;
                                        }

                                        retry = 0;
                                        for (;;)
                                        {

                                            // Each chunk sends its own offset but the whole file
                                            // size, the name and the tags. strFileId is passed by
                                            // ref on every chunk, so whatever one call writes is
                                            // what the next call receives.
                                            nRC = objTransmission.Upload(strSessionId,       // セッションID
strParentFileId,     // 親グループID
nFileOffset,         // ファイルオフセット
nFileSize,           // ファイルのパートサイズ
strFileName,         // ファイル名
dataBinaryData,      // バイナリの値
lstTagData,          // 検索リソースタグ情報
ref strFileId,       // ファイルID
ei);

                                            // Cancellation is checked after every request whatever
                                            // its result, so a cancel seen here returns 1803 even
                                            // when that chunk was accepted.
                                            if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                                            {
                                                // ユーザによるキャンセル
                                                nRC = 1803;
                                                return nRC;
                                            }

                                            if (nRC == 0) {
                                                break;
                                            }
                                            // A chunk is retried up to three times on the same
                                            // connection with the same BinaryData. Any other error
                                            // ends the whole upload with that code.
                                            if (IsCommunicationError(nRC) && retry < 2) {
                                                Module1.Sleep(5000);
                                            } else {
                                                return nRC;
                                            }
                                            retry = retry + 1;
                                            if (retry > 2) {
                                                break;
                                            }
                                        }

                                        //
                                        // 解放
                                        //
                                        if (dataBinaryData != null) {
                                            // Nulled after the dispose so the finally block does
                                            // not dispose the same chunk again.
                                            dataBinaryData.Dispose();
                                            dataBinaryData = null;
                                        }
                                    }
                                }
                                else
                                {
                                    nRC = 1803; // "ユーザによるキャンセル"
                                }
                            }
                        }
                    }
                    else
                    {
                        nRC = 1803; // "ユーザによるキャンセル"
                    }
                }
            } finally {
                //
                // 解放
                //
                if (objTransmission != null)
                {
                    // Disconnect runs on every exit once a Transmission exists, including cancels,
                    // errors and early returns.
                    objTransmission.Disconnect(ei);
                }
                if (dataBinaryData != null)
                {
                    dataBinaryData.Dispose();
                }
            }
    
            // Example: a 5,000,000-byte file with no errors makes one Connect, three Upload calls
            // at offsets 0, 2,097,152 and 4,194,304, and one Disconnect, and returns 0.
            return nRC;
        }

        //
        // 自動バックアップ開始要求
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strClientAutobackupId -> String (I/-) クライアント自動バックアップID
        //   strFromFolder -> String (I/-) バックアップ元フォルダ名
        //   strToFolderId -> String (I/-) バックアップ先フォルダ名ID
        //   nBackupFileCount -> Int32 (I/-) バックアップ対象ファイル数
        //   nBackupFileSize -> Int64 (I/-) バックアップ対象ファイルサイズ
        //   strAutobackupId -> String (I/O) 自動バックアップID
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupStart(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strClientAutobackupId, String strFromFolder, String strToFolderId, int nBackupFileCount, long nBackupFileSize, ref String strAutobackupId)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strClientAutobackupId == null || strClientAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFromFolder == null || strFromFolder.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strToFolderId == null || strToFolderId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nBackupFileCount < 0) {
            	// Counts and sizes only need to be non-negative, so zero files and zero bytes
            	// pass.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nBackupFileSize < 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null) {
            	// strAutobackupId must be non-null on entry (empty is allowed) and is passed by
            	// ref to receive the server's id. AutobackupUpload and AutobackupEnd refuse an
            	// empty id.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::AutobackupStart", 2698, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop; a retried pass sends the same start request again.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 自動バックアップ開始要求
                    //
                    nRC = objTransmission.AutobackupStart(strSessionId, strClientAutobackupId, strFromFolder, strToFolderId, nBackupFileCount, nBackupFileSize, ref strAutobackupId);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }

        //
        // 自動バックアップ用単体ファイルアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strAutobackupId -> String (I/-) 自動バックアップID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   nOffset -> Int64 (I/-) ファイルオフセット
        //   nFileSize -> Int64 (I/-) ファイルサイズ
        //   strFileName -> String (I/-) ファイル名
        //   strFileRelativePath -> String (I/-) ファイル相対パス（ファイル名含む）
        //   t32Atime -> Int32 (I/-) 最終アクセス日時
        //   t32Mtime -> Int32 (I/-) 最終更新日時
        //   bHiddenFlag -> Boolean (I/-) 隠しファイル属性
        //   dataBinaryData -> BinaryData (I/-) バイナリの値
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupUpload(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strAutobackupId, String strParentFileId, long nOffset, long nFileSize, String strFileName, String strFileRelativePath, int t32Atime, int t32Mtime, [MarshalAsAttribute(UnmanagedType.U1)] bool bHiddenFlag, BinaryData dataBinaryData, ref String strFileId, ErrorInfo ei)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null || strAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nOffset < 0) {
            	// The offset and file size must be non-negative, so a zero-length chunk at offset
            	// 0 passes.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (nFileSize < 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileName == null || strFileName.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileRelativePath == null || strFileRelativePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (t32Atime < 0) {
            	// Both time stamps are ints and must be non-negative; 0 passes.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (t32Mtime < 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataBinaryData == null) {
            	// This overload takes a chunk that is already filled and does no file reading of
            	// its own.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	// strFileId must be non-null, but empty is allowed, so a first chunk can start
            	// with an empty id.
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUpload", 3376, null);
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop, reporting into ei.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(ei);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 自動バックアップ用ファイルアップロード
                    //
                    nRC = objTransmission.AutobackupUpload(strSessionId, strAutobackupId, strParentFileId, nOffset, nFileSize, strFileName, strFileRelativePath, t32Atime, t32Mtime, bHiddenFlag, dataBinaryData, ref strFileId, ei);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(ei);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    
        //
        // 自動バックアップ用ファイルアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strAutobackupId -> String (I/-) 自動バックアップID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   strBasePath -> String (I/-) ベースパス
        //   bGetHideFile -> Boolean (I/-) true : 隠しファイルも含めて返却
        //   bRecursive -> Boolean (I/-) true : 再帰的にフォルダ配下を全て追加
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupUpload(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strAutobackupId, String strParentFileId, String strFilePath, String strBasePath, [MarshalAsAttribute(UnmanagedType.U1)] bool bGetHideFile, [MarshalAsAttribute(UnmanagedType.U1)] bool bRecursive, ref String strFileId, ErrorInfo ei)
        {
            int nRC;
            FileDataList lstFileData;
            int i;
            FileAttribute objFileAttr;
            string strWork = null;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null || strAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strBasePath == null || strBasePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            //
            // ファイル属性取得
            //
            objFileAttr = FileAttribute.Create();
            // An attribute failure is the result; nothing is created.
            nRC = Common.GetFileAttribute(strFilePath, objFileAttr, ei);
            if (nRC == 0) {
                // strWork is the ref slot shared by every child at this level, as in Upload.
                strWork = string.Empty;
                //
                // ファイル情報判定
                //
                if (objFileAttr.Dir) {
                    //
                    // フォルダアップロードの場合
                    //
                    nRC = AutobackupUploadFolder(datConnectSettings, dataClientData, strSessionId, strAutobackupId, strParentFileId, strFilePath, ref strFileId, ei);
                    // Children follow only when the folder was created and bRecursive is true.
                    // With bRecursive false, only the folder itself is made remotely.
                    if ((nRC == 0) && (bRecursive)) {
                        //
                        // ファイル一覧取得
                        //
                        lstFileData = FileDataList.Create();
                        if (lstFileData == null) {
                            // A null list gives 1002 in ei, and that code is returned without
                            // touching the children.
                            nRC = 1002; // "メモリ確保エラー"
                            ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUpload", 2837, null);
                        } else {
                            // bGetHideFile goes to the listing and on to every recursive call, so
                            // every level lists its entries with the same setting.
                            nRC = Common.GetFileList(strFilePath, bGetHideFile, false, lstFileData, ei);
                            if (nRC == 0) {
                                //
                                // フォルダ内を再帰処理
                                //
                                for (i = 0; i < lstFileData.Count; ++i) {
                                    // Each child is uploaded under the new folder's id with the
                                    // same base path, so relative paths stay measured from the top
                                    // folder the first caller gave. The first error stops the
                                    // walk.
                                    nRC = AutobackupUpload(datConnectSettings, dataClientData, strSessionId, strAutobackupId, strFileId, lstFileData[i].FilePath, strBasePath, bGetHideFile, bRecursive, ref strWork, ei);
                                    if (nRC != 0) {
                                        return nRC;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    //
                    // ファイルアップロードの場合
                    //
                    nRC = AutobackupUploadFile(datConnectSettings, dataClientData, strSessionId, strAutobackupId, strParentFileId, strFilePath, strBasePath, ref strFileId, ei);
                }
            }
    
            // For a file, this is AutobackupUploadFile's result; for a folder, the folder or
            // listing result, or the last child's 0.
            return nRC;
        }
    
        //
        // 自動バックアップ用フォルダアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strAutobackupId -> String (I/-) 自動バックアップID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupUploadFolder(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strAutobackupId, String strParentFileId, String strFilePath, ref String strFileId, ErrorInfo ei)
        {
            int nRC;
            FileAttribute objFileAttribute;
            int retry;
            Transmission objTransmission;
            string strFileName = null;
            string strDirPath = null;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null || strAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            //
            // ファイル属性取得
            //
            objFileAttribute = FileAttribute.Create();
            nRC = Common.GetFileAttribute(strFilePath, objFileAttribute, ei);
            if (nRC == 0) {
                //
                // ファイル属性判定
                //
                if (!(objFileAttribute.Dir)) {
                    // A plain file is refused with 9999, so this creates folders only.
                    nRC = 9999; // "処理対象のレコードはありません"
                    ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFolder", 2959, null);
                } else {
                    //
                    // 通信クラスの生成
                    //
                    objTransmission = Transmission.Create(datConnectSettings, dataClientData);
                    if (objTransmission == null) {
                        nRC = 1002; // "メモリ確保エラー"
                        ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFolder", 2969, null);
                        return nRC;
                    }
    
                    //
                    // HTTP Post
                    //
                    retry = 0;
                    // Connect has its own three-attempt loop, separate from the folder request's.
                    for (;;) {
                        //
                        // HTTP接続
                        //
                        nRC = objTransmission.Connect(ei);
                        if (nRC == 0) {
                            break;
                        }
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                        retry = retry + 1;
                        if (retry > 2) {
                            break;
                        }
                    }
    
                    //
                    // 親フォルダを取得
                    //
                    strFileName = string.Empty;
                    strDirPath = string.Empty;
                    //
                    // 親フォルダの有無によって、フォルダ作成
                    // フォルダ名が正しくない場合はチェックエラー
                    //
                    nRC = Common.GetNameFromPath(strFilePath, "\\", ref strDirPath, ref strFileName);
                    // A failure to split the path is returned before any folder is requested.
                    if (nRC != 0) {
                        return nRC;
                    }
    
                    //
                    // フォルダ作成
                    //
                    retry = 0;
                    for (;;) {
                        // The same request as UploadFolder's, with type '9', the folder's time
                        // stamps and hidden flag, but no tags (null).
                        nRC = objTransmission.CreateFolder(strSessionId, strParentFileId, // 親グループID
                        strFileName, // フォルダ名
                        '9', // タイプ（9 固定)
                        null, objFileAttribute.Atime, // 作成日時
                        objFileAttribute.Mtime, // 更新日時
                        objFileAttribute.Hidden, ref strFileId, ei);
                        if (nRC == 0) {
                            break;
                        }
                        if (IsCommunicationError(nRC) && retry < 2) {
                            Module1.Sleep(5000);
                        } else {
                            return nRC;
                        }
                        retry = retry + 1;
                        if (retry > 2) {
                            break;
                        }
                    }
    
                    //
                    // HTTP切断
                    //
                    objTransmission.Disconnect(ei);
                }
            }
    
            // Holds the attribute error, 9999, or the folder request's result after Disconnect.
            return nRC;
        }
    
        //
        // 自動バックアップ用単体ファイルアップロード
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strAutobackupId -> String (I/-) 自動バックアップID
        //   strParentFileId -> String (I/-) 親ファイルID
        //   strFilePath -> String (I/-) ファイルパス
        //   strBasePath -> String (I/-) ベースパス
        //   strFileId -> String (I/O) ファイルID
        //   ei -> ErrorInfo (I/O) 処理失敗時にセットする情報
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupUploadFile(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strAutobackupId, String strParentFileId, String strFilePath, String strBasePath, ref String strFileId, ErrorInfo ei)
        {
            int nRC;
            FileStream fileStream = null;
            BinaryData dataBinaryData;
            long nFileSize;
            int nLoop;
            int i, retry;
            FileAttribute objFileAttribute;
            Transmission objTransmission;
            Exception Ex = null, exRead = null;
            long nFileOffset;
            byte[] aryBuff;
            int nSize;
            string strFileName = null; // ファイル名を保存
            string strDirPath = null; // ディレクトリパスを保存
            string strFileRelativePath;
    
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null || strAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strParentFileId == null || strParentFileId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFilePath == null || strFilePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strBasePath == null || strBasePath.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strFileId == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (ei == null) {
            	return 1001;
            }
    
            fileStream = null;
    
            //
            // ファイル属性取得
            //
            objFileAttribute = FileAttribute.Create();
            nRC = Common.GetFileAttribute(strFilePath, objFileAttribute, ei);
            if (nRC == 0) {
                //
                // ファイル属性判定
                //
                if (objFileAttribute.Dir) {
                    // A directory is refused with 9999, matching UploadFile.
                    nRC = 9999; // "処理対象のレコードはありません"
                    ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3114, null);
                } else {
                    //
                    // ファイルサイズ取得
                    //
                    nFileSize = 0;
                    nRC = Common.GetSize(strFilePath, ref nFileSize, ei);
                    if (nRC == 0) {
                        //
                        // ファイル相対パス取得
                        //   - ベースパス配下のファイルであること
                        //
                        if (strBasePath.Length + 1 >= strFilePath.Length) {
                            nRC = 9999; // "処理対象のレコードはありません"
                            ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3130, null);
                            return nRC;
                        }
                        // The path must begin with the base text; otherwise it gets 9999 before
                        // any connection.
                        if (!strFilePath.StartsWith(strBasePath)) {
                            nRC = 9999; // "処理対象のレコードはありません"
                            ei.SetErrorInfo(9999, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3135, null);
                            return nRC;
                        }
                        // The extra 1 skips the separator after the base. Example: base "C:\B"
                        // with file "C:\B\x.txt" gives Substring(5) = "x.txt"; "C:\B\sub\y.txt"
                        // gives "sub\y.txt".
                        strFileRelativePath = strFilePath.Substring(strBasePath.Length+1);
    
                        //
                        // ループ（2MB単位に分割する）
                        // 複数回に分けて転送
                        //      一回でアップロード可能な上限サイズは２MB
                        //
                        
                        //
                        // 通信クラスの生成
                        //
                        objTransmission = Transmission.Create(datConnectSettings, dataClientData);
                        // Created only after the path checks pass, so a file outside the base is
                        // refused without connecting.
                        if (objTransmission == null) {
                            nRC = 1002; // "メモリ確保エラー"
                            ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3145, null);
                            return nRC;
                        }
    
                        //
                        // HTTP Post
                        //
                        retry = 0;
                        // Three-attempt connect loop; the chunk requests below reuse this one
                        // connection.
                        for (;;) {
                            //
                            // HTTP接続
                            //
                            nRC = objTransmission.Connect(ei);
                            if (nRC == 0) {
                                break;
                            }
                            if (IsCommunicationError(nRC) && retry < 2) {
                                Module1.Sleep(5000);
                            } else {
                                return nRC;
                            }
                            retry = retry + 1;
                            if (retry > 2) {
                                break;
                            }
                        }
    
                        //
                        // ファイルパス分解
                        //
                        strFileName = string.Empty;
                        strDirPath = string.Empty;
                        nRC = Common.GetNameFromPath(strFilePath, "\\", ref strDirPath, ref strFileName);
                        if (nRC != 0) {
                            return nRC;
                        }
    
                        //
                        // 繰り返し数を取得
                        //    - オフセット位置を求めるため。
                        //
                        nLoop = (int)(nFileSize / 0x200000);
                        if ((nLoop == 0) && (nFileSize == 0)) { // ファイルサイズが0の場合は、Fileが開けないのでfileStreamを初期化しない
                            nLoop = 1;
                        } else if (0 != (nFileSize % 0x200000)) {
                            nLoop = nLoop + 1;
                        }
    
                        for (i = 0; i < nLoop; ++i) {
                            //
                            // オフセット位置を取得
                            //
                            nFileOffset = (long)i * 0x200000;
    
                            //
                            // バイナリクラス生成
                            //
                            dataBinaryData = BinaryData.Create();
                            // Each chunk gets its own BinaryData, which is disposed after it is
                            // sent.
                            if (dataBinaryData == null) {
                                nRC = 1002; // "メモリ確保エラー"
                                ei.SetErrorInfo(1002, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3200, null);
                                return nRC;
                            }
    
                            //
                            // 送信データをファイルから読込む & 任意セクションだけ抜き出す
                            //    - ループごとにファイルを開いて、シーク位置を変更する。
                            //
                            try {
                                // Opened per chunk and closed in the finally below; an open
                                // failure logs and returns 1101.
                                fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                            } catch (Exception Ex1) {
                                Ex = Ex1;
                                Debug.WriteLine(Ex);
                                nRC = 1101; // "ファイル読込失敗"
                                ei.SetErrorInfo(1101, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3214, null);
                                BaseLog.WriteFileErrorLogWithException("Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3217, BaseError.GetErrorMessage(1101), Ex, strFilePath, nFileSize);
                                return nRC;
                            }
                            // The buffer is one byte longer than the read size. Size records the
                            // bytes actually read, for example 805,696 for the last chunk of a
                            // 5,000,000-byte file.
                            aryBuff = new byte[0x200001];
                            try {
                                fileStream.Position = nFileOffset;
                                nSize = fileStream.Read(aryBuff, 0, 0x200000); // FileRead関数で読み込み
                                dataBinaryData.Data = aryBuff;
                                dataBinaryData.Size = (uint)nSize;
                            } catch (Exception Ex1) {
                                exRead = Ex1;
                                if (fileStream != null) {
                                    fileStream.Close();
                                    fileStream = null;
                                }
                                Debug.WriteLine(exRead);
                                nRC = 1102; // "ファイル配置失敗"
                                ei.SetErrorInfo(1102, "Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3234, null);
                                BaseLog.WriteFileErrorLogWithException("Utils\\Api.cpp", "VELRINIX::Api::AutobackupUploadFile", 3237, BaseError.GetErrorMessage(1102), exRead, strFilePath, nFileSize);
                                return nRC;
                            } finally {
                                //
                                // 初期化
                                //
                                if (fileStream != null) {
                                    fileStream.Close();
                                    fileStream = null;
                                }
                            }
    
                            //
                            // アップロード
                            //
                            retry = 0;
                            // Each chunk is retried up to three times on the same connection.
                            for (;;) {
                                // Each chunk sends the autobackup id, the parent, its own offset,
                                // the whole file size, the name, the relative path, both times and
                                // the hidden flag. strFileId is passed by ref, so a value written
                                // by one chunk is what the next receives.
                                nRC = objTransmission.AutobackupUpload(strSessionId, strAutobackupId, strParentFileId, nFileOffset, nFileSize, strFileName, strFileRelativePath, objFileAttribute.Atime, objFileAttribute.Mtime, objFileAttribute.Hidden, dataBinaryData, ref strFileId, ei);
                                if (nRC == 0) {
                                    break;
                                }
                                if (IsCommunicationError(nRC) && retry < 2) {
                                    Module1.Sleep(5000);
                                } else {
                                    return nRC;
                                }
                                retry = retry + 1;
                                if (retry > 2) {
                                    break;
                                }
                            }
    
                            //
                            // 解放
                            //
                            if (dataBinaryData != null) {
                                // Nulled after the dispose so the next chunk starts from a fresh
                                // BinaryData.
                                dataBinaryData.Dispose();
                                dataBinaryData = null;
                            }
                        }
    
                        //
                        // HTTP切断
                        //
                        objTransmission.Disconnect(ei);
                    }
                }
            }
    
            // 0 after every chunk was sent, or the attribute, size or type code that stopped the
            // upload earlier.
            return nRC;
        }

        //
        // 自動バックアップ終了要求
        //
        //
        //   datConnectSettings -> ConnectSettings (I/-) 接続先設定情報
        //   dataClientData -> ClientData (I/-) クライアント情報
        //   strSessionId -> String (I/-) セッションID
        //   strAutobackupId -> String (I/-) 自動バックアップID
        //   cErrorStatus -> Char (I/-) 終了ステータス
        //   datHistoryData -> HistoryData (I/O) バックアップ履歴構造体
        //
        //   (戻り値) -> Int32 (-/-) エラーコード（0の場合は成功、0以外の場合は失敗（ｴﾗｰ原因またはｼｽﾃﾑｴﾗｰ））
        //
        public static int AutobackupEnd(ConnectSettings datConnectSettings, ClientData dataClientData, String strSessionId, String strAutobackupId, [MarshalAsAttribute(UnmanagedType.U2)] char cErrorStatus, HistoryData datHistoryData)
        {
            // 引数をnullチェック
            if (datConnectSettings == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (dataClientData == null) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strSessionId == null || strSessionId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (strAutobackupId == null || strAutobackupId.Length == 0) {
            	return 1001;
            }
    
            // 引数をnullチェック
            if (datHistoryData == null) {
            	// History data must exist; cErrorStatus is passed on without any check.
            	return 1001;
            }
    
            int nRC;
    
            //
            // 通信クラスの生成
            //
            Transmission objTransmission = Transmission.Create(datConnectSettings, dataClientData);
            if (objTransmission == null) {
                nRC = 1002; // "メモリ確保エラー"
                BaseLog.WriteErrorLog("Utils\\Api.cpp", "VELRINIX::Api::AutobackupEnd", 3479, BaseError.GetErrorMessage(1002));
                return nRC;
            }
    
            //
            // HTTP Post
            //
            int retry = 0;
            // Three-pass loop around the end request.
            for (;;) {
                //
                // HTTP接続
                //
                nRC = objTransmission.Connect(null);
                if (nRC != 0) {
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                } else {
                    //
                    // 自動バックアップ終了要求
                    //
                    nRC = objTransmission.AutobackupEnd(strSessionId, strAutobackupId, cErrorStatus, datHistoryData);
                    if (nRC == 0) {
                        break;
                    }
                    if (IsCommunicationError(nRC) && retry < 2) {
                        Module1.Sleep(5000);
                    } else {
                        return nRC;
                    }
                }
                retry = retry + 1;
                if (retry > 2) {
                    break;
                }
            }
    
            //
            // HTTP切断
            //
            objTransmission.Disconnect(null);
    
            // This point is reached only after the break on success, so the value returned here is
            // 0.
            return nRC;
        }
    }
}
