/*
 * Wraps System.IO and WinForms calls into static path helpers: existence checks, drive roots,
 * special and executable folders, recursive scans, copy, move, delete, rename and folder creation,
 * expansion of 8.3 short names into long paths, waiting for a drive to become ready, and readable
 * file sizes. DeleteFile, CopyFile, MoveFile, MkDir, Rename and GetLongPath check their arguments
 * first, then catch exceptions, log them through BaseLog with BaseError text and the paths
 * involved, and return false instead of throwing. Dir, FileExistsInDir, FindFile and CopyDir let
 * listing and copy exceptions reach the caller. The recursive scans and CopyDir call themselves
 * once per subfolder, and no mutable state is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bratadex.Utils;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bratadex.Api
{
    using File = System.IO.File;
    /// <summary>
    /// パス操作を集めたクラスです。
    /// 個々のアプリケーション内特有な関数はそちらに記述してください。
    /// </summary>
    public class Path
    {
        /// <summary>
        /// パスのバッファのサイズを表すプロパティです
        /// </summary>
        public static int PathBufferLen => 781;

        /// <summary>
        /// リトライ回数
        /// </summary>
        public static int RetryCount => 3;

        /// <summary>
        /// リトライ待ち時間
        /// </summary>
        public static double RetryWait => 10000.0;

        /// <summary>
        /// パス存在チェックメソッドです。
        /// </summary>
        /// <param name="strPath">strPath	ファイルまたはディレクトリへのパスを含む System.String </param>
        /// <returns>戻り値	
        /// strPath がファイルまたはディレクトリとして存在する場合は true。
        /// strPath が null または空の場合、もしくはどちらとしても存在しない場合は false を返します。</returns>
        /// <remarks>処理詳細		
        /// File オブジェクトの Exists メソッドを呼び出して、指定したパスのファイルが存在するかどうかを調べます。		
        /// Directory オブジェクトの Exists メソッドを呼び出して、指定したパスのディレクトリが存在するかどうかを調べます。		
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsExists(string strPath)
        {
            //---<IN　PARAM CHECK>--------------------------
            if (string.IsNullOrEmpty(strPath) == true) return false;
            //-----------------------------------------------

            //---<PATH VALIDATE CHECK>----------------------
            if (File.Exists(strPath) == true) return true;          //ファイルの存在チェック
            // An existing file has already returned true above; this second test catches
            // directories, because File.Exists reports false for a directory path.
            if (Directory.Exists(strPath) == true) return true;     //ディレクトリの存在チェック
            //----<EXIT>-----------------------------------
            return false;
        }

        /// <summary>
        /// パスのドライブを抜き取るメソッドです。
        /// ファイルが存在しているかどうかは関わりません。
        /// 渡したパスの存在性の判定には IsExists を利用してください。
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// パスが null または空の場合は null を返します。		
        /// <see cref="System.IO.Path.GetPathRoot(string)"/> メソッドを呼び出して、指定したパスからルートを取得します。		
        /// ルートが null または空の場合は空文字列を返します。		
        /// ルートの末尾に付加されている"\"を TrimEnd メソッドで取り除いて返します。		
        /// </remarks>
        public static string GetDrive(string strPath)
        {
            // Null or empty input gives null here, while a path with no root gives an empty string
            // below, so a caller can tell the two cases apart.
            if (string.IsNullOrEmpty(strPath) == true) return null;
            // GetPathRoot keeps the trailing separator for a drive path, e.g. C:\data\a.txt gives
            // C:\, a UNC path \\host\share\x gives \\host\share, and a relative path such as
            // data\a.txt gives an empty root.
            string strDrive = System.IO.Path.GetPathRoot(strPath);

            if (string.IsNullOrEmpty(strDrive)) return string.Empty;
            // Only trailing backslashes are removed, so C:\ becomes C: while \\host\share comes
            // back unchanged.
            return strDrive.TrimEnd(new char[] { '\\' });
        }

        /// <summary>
        /// Progra Fileパスを取得するメソッドです。
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) の戻り値を返します。		
        /// </remarks>
        public static string GetProgramFilesPath()
        {
            // The folder is reported as the running process sees it, so a 32-bit process on 64-bit
            // Windows gets the 32-bit Program Files folder.
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
        }
        /// <summary>
        /// ApplicationData ディレクトリ(RoamingAppData)のパスを取得するメソッドです。
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) の戻り値を返します。		
        /// </remarks>
        public static string GetRoamingDirPath()
        {
            // ApplicationData is the per-user roaming folder; GetLocalAppDataDirPath below returns
            // the per-user local one instead.
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// LocalApplicationData ディレクトリのパスを取得するメソッドです。
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) の戻り値を返します。		
        /// </remarks>
        public static string GetLocalAppDataDirPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// 実行ファイルの親ディレクトリのパスを取得するメソッドです。
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// Directory.GetParent(Application.ExecutablePath) を呼び出して、実行ファイルの親ディレクトリを取得します。		
        /// 取得できなかった場合は空文字列を返し、取得できた場合はそのフルパスを返します。		
        /// </remarks>
        public static string GetExecutableDirPath()
        {
            // ExecutablePath includes the executable's file name, so its parent is the folder
            // holding the executable; GetParent returns null only for a root path, which is mapped
            // to an empty string.
            DirectoryInfo di = Directory.GetParent(Application.ExecutablePath);
            if (di == null) return string.Empty;

            return(di.FullName);
        }

        /// <summary>
        /// アプリケーションを起動した実行ファイルが存在するディレクトリパスを取得するメソッドです。
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// Application.StartupPath の値を返します。		
        /// </remarks>
        public static string GetStartupDirPath()
        {
            // StartupPath already excludes the executable's file name, so no parent lookup is
            // needed, unlike GetExecutableDirPath.
            return (Application.StartupPath);
        }

        /// <summary>
        /// 指定したディレクトリに何かファイルが存在するかを確認するメソッドです。
        /// </summary>
        /// <param name="strDir"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 再帰呼び出しでサブディレクトリにもファイルがないかを確認します。		
        /// System.IO.Directory.GetFiles(strDir) を呼び出し、ファイルが 1 つ以上あれば true を返す。		
        /// サブディレクトリごとに自身を再帰的に呼び出し、いずれかが true なら true を返す。		
        /// 上記いずれでもない場合は false を返す		
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FileExistsInDir(string strDir)
        {
            // Files directly in strDir are checked first, so the recursion below is skipped
            // whenever this folder already holds one; GetFiles throws for a null, missing or
            // unreadable folder and nothing here catches it.
            string[] strFileEntries = Directory.GetFiles(strDir);
            if (strFileEntries.Length > 0)
            {
                return true;
            }

            // Subfolders are searched depth first and the first one with any file anywhere beneath
            // it ends the search, so a tree that holds only empty folders returns false.
            string[] subDirs = Directory.GetDirectories(strDir);
            foreach (string subDir in subDirs)
            {
                if (FileExistsInDir(subDir))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ロングパスに対応する為の関数です。
        /// DOS 8.3 名で設定されたファイルパスを区切り文字で分割し、
        /// 各要素について GetFileSystemInfos で検索をかけてロングパスを合成する。
        /// </summary>
        /// <param name="strShortPath"></param>
        /// <param name="strLongPath">作成したロングパス</param>
        /// <param name="bPathTooLong">パスが長すぎるかどうかの値</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// パスが NULL かブランクだったら false を返す。		
        /// パスのルートパス 例) C:\ を取得し、残りの部分を区切り文字で分割する。		
        /// 要素が "~数字" で終わる場合はその名前で、それ以外は "*" で検索する。		
        /// 見つかった要素が 1 件ならそのフルパスを、複数件なら名前が要素で始まるもののフルパスを採用する。		
        /// 合成したパスのルート以外の部分が 256 文字以上の場合は bPathTooLong を true にして false を返す。		
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetLongPath(string strShortPath, ref string strLongPath, ref bool bPathTooLong)
        {
            FileSystemInfo[] arrFileSystemInfo = null;
            PathTooLongException ptle = null;
            Exception ex = null;

            // Empty input returns false without touching either ref argument; from here on
            // bPathTooLong starts as false for every later outcome.
            if (string.IsNullOrEmpty(strShortPath)) return false;
            bPathTooLong = false;

            // The root keeps its trailing separator, e.g. C:\ for C:\PROGRA~1\app.txt, so the
            // remainder split below has no empty leading element.
            string strRoot = System.IO.Path.GetPathRoot(strShortPath);

            // For C:\PROGRA~1\app.txt this gives the elements PROGRA~1 and app.txt, which are
            // resolved one at a time against the path built so far.
            string[] strArr = strShortPath.Substring(strRoot.Length).Split(System.IO.Path.DirectorySeparatorChar);

            // strLongPath grows by one resolved element per pass, starting at the root, and it is
            // the folder searched in the next pass.
            strLongPath = strRoot;
            for (int counter = 0; counter < strArr.Length; counter++)
            {
                string strWildCard = "*";
                string strNodePath = strArr[counter];

                // An element ending in a tilde and digits, e.g. PROGRA~1, becomes the search
                // pattern itself, so Windows finds the entry through its short name; any other
                // element lists every entry with * and is matched by name below.
                if (new Regex(@"~\d+$").IsMatch(strNodePath)) strWildCard = strNodePath;


                // A new DirectoryInfo is needed on each pass because strLongPath now ends with the
                // element resolved in the previous pass.
                DirectoryInfo diCurrent = new DirectoryInfo(strLongPath);
                arrFileSystemInfo = null;
                try
                {
                    // Any failure to list strLongPath, such as an unreadable folder, ends the
                    // method through one of the two catches below.
                    arrFileSystemInfo = diCurrent.GetFileSystemInfos(strWildCard);
                }
                catch (PathTooLongException ptex)
                {
                    ptle = ptex;
                    System.Diagnostics.Debug.WriteLine(ptle);
                    // The log records the caller's original short path, not the partly built long
                    // path.
                    BaseLog.WriteFileErrorLogWithException(
                        "BratadexApi.cpp",
                        "Bratadex::Api::Path::GetLongPath",
                        2139,
                        BaseError.GetErrorMessage(8013),
                        ptle, strShortPath);
                    // A too-long path is reported through bPathTooLong so callers can tell it
                    // apart from other failures, which leave the flag false.
                    bPathTooLong = true;
                    return false;
                }
                catch (Exception tex)
                {
                    ex = tex;
                    System.Diagnostics.Debug.WriteLine(ex);
                    BaseLog.WriteFileErrorLogWithException(
                        "BratadexApi.cpp",
                        "Bratadex::Api::Path::GetLongPath",
                        2146,
                        BaseError.GetErrorMessage(9999),
                        ex, strShortPath);
                    bPathTooLong = false;
                    return false;
                }


                if (arrFileSystemInfo != null)
                {
                    int nCount = arrFileSystemInfo.Length;
                    if (nCount == 0)
                    {
                        bPathTooLong = true;
                        return false;
                    }
                    else if (nCount == 1)
                    {
                        // A single match, the usual result for a short-name pattern, is taken as
                        // is and its full path replaces strLongPath.
                        strLongPath = arrFileSystemInfo[0].FullName;
                    }
                    else if (nCount > 1)
                    {
                        // With several matches the first entry in listing order whose name starts
                        // with the element wins, and the test is case-sensitive; e.g. for element
                        // Data, an entry Database listed before Data is taken, because it also
                        // starts with Data.
                        for (int nIndex = 0; nIndex < nCount; nIndex++)
                        {
                            if (arrFileSystemInfo[nIndex].Name.StartsWith(strNodePath))
                            {
                                strLongPath = arrFileSystemInfo[nIndex].FullName;
                                break;
                            }
                            else if (nIndex == arrFileSystemInfo.Length - 1)
                            {
                                // Reaching the last entry without a name match fails with
                                // bPathTooLong false; a match on the last entry is taken by the
                                // branch above before this test runs.
                                bPathTooLong = false;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        bPathTooLong = false;
                        return false;
                    }
                }

            }
            // The 256-character limit counts only the part after the root; with root C:\ a built
            // path of 3 + 255 characters passes and 3 + 256 fails. strLongPath keeps the built
            // value even when false is returned.
            if (strLongPath.Substring(strRoot.Length).Length >= 256)
            {
                bPathTooLong = true;
                return false;
            }

            return true;
        }


        /// <summary>
        /// パスの確認用のデバグメッソです
        /// ディレクトリ内のすべてのファイルを調べリスト化します。
        /// </summary>
        /// <param name="strSourceDir"></param>
        /// <remarks>処理詳細
        /// 直下のディレクトリを順にデバッグ出力
        /// 直下のファイルを順にデバッグ出力
        /// </remarks>
        public static void Dir(string strSourceDir)
        {
            // get directory data
            string[] saDir = Directory.GetDirectories(strSourceDir);
            // Only the immediate subfolders are written, then the immediate files, without
            // recursion; Debug.WriteLine output is present only in builds that define DEBUG.
            for (int i = 0; i < saDir.Length; i++)
            {
                System.Diagnostics.Debug.WriteLine(saDir[i]);
            }
            string[] saFile = Directory.GetFiles(strSourceDir);
            for (int i = 0; i < saFile.Length; i++)
            {
                System.Diagnostics.Debug.WriteLine(saFile[i]);
            }
        }

        /// <summary>
        /// 引数で渡したパスに対しディレクトリを再起的に辿り Extensions(拡張子)を調べリスト化するメソッドです。
        /// 拡張子は ".txt" のようにピリオド付きで渡してください。
        /// </summary>
        /// <param name="strRootDir"></param>
        /// <param name="strExt"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 引数として渡されたルートパスが NULL か空の場合は NULL を返す。		
        /// 引数として渡されたルートディレクトリが存在しない場合は NULL を返す。		
        /// ルートディレクトリ直下のファイルのうち、拡張子が一致するものをリストに格納する。		
        /// 直下のディレクトリごとに自身を再帰的に呼び出し、結果が NULL でなければリストに追加する。		
        /// </remarks>
        public static List<string> FindFile(string strRootDir, string strExt)
        {
            // A null, empty or missing root gives null, which the recursion below treats as
            // nothing found; an existing folder with no matches gives an empty list instead.
            if (string.IsNullOrEmpty(strRootDir)) return null;
            if (Directory.Exists(strRootDir) == false) return null;

            List<string> lstFound = new List<string>();

            string[] strFileEntries = Directory.GetFiles(strRootDir);
            for (int i = 0; i < strFileEntries.Length; i++)
            {
                string strFile = strFileEntries[i];
                string strFileExt = System.IO.Path.GetExtension(strFile);
                // The comparison is exact and case-sensitive, so with strExt .txt the file a.TXT
                // is skipped, and a file with no extension matches only an empty strExt.
                if (strFileExt == strExt)
                {
                    lstFound.Add(strFile);
                }
            }

            // Each subfolder's results are appended after this folder's own files, so the list is
            // in pre-order: the folder's files first, then each subfolder's matches in listing
            // order.
            string[] directoryEntries = Directory.GetDirectories(strRootDir);
            for (int i = 0; i < directoryEntries.Length; i++)
            {
                List<string> list = FindFile(directoryEntries[i], strExt);
                // A subfolder that no longer exists when it is reached returns null and is
                // skipped.
                if (list != null)
                {
                    lstFound.AddRange(list);
                }
            }

            return lstFound;
        }

        /// <summary>
        /// 指定したパスにあるファイルを削除する関数です。
        /// </summary>
        /// <param name="strFilePath">strFile	存在を確認するファイルの名前を表す System.String。</param>
        /// <returns>存在しないファイルを削除しようとしたとき、または削除処理中にエラーが発生した場合は false。</returns>
        /// <remarks>処理詳細		
        /// 引数で渡されたファイルパスに空か NULL が入っていたら false。		
        /// File クラスを通じて存在チェックしなかったら false。		
        /// File クラスを通じて削除。成功した場合は true。		
        /// ファイルパスが存在しないなどでエラーが発生した場合は false。		
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DeleteFile(string strFilePath)
        {
            if (string.IsNullOrEmpty(strFilePath)) return false;
            // A missing file returns false without logging; only an exception thrown by Delete
            // itself is logged.
            if (System.IO.File.Exists(strFilePath) == false) return false;
            // Delete can still fail after the existence check, e.g. on a read-only file, and that
            // exception is logged with the path and turned into false.
            try { System.IO.File.Delete(strFilePath); }
            catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException(
                    "BratadexApi.cpp",
                    "Bratadex::Api::Path::DeleteFile",
                    2274,
                    BaseError.GetErrorMessage(9999),
                    ex, strFilePath);
                return false; 
            }

            return true;
        }


        /// <summary>
        /// 指定したファイルを別の場所へ新しいファイルとしてコピーする関数です
        /// </summary>
        /// <param name="strSourceFilePath">strSourceFilePath	コピーするファイル。必ず、ファイル名を指定してください。</param>
        /// <param name="strDestFilePath">strDestFilePath	コピー先のパス。既に存在するファイルを指定した場合は失敗します。</param>
        /// <returns>成功した場合は true、失敗した場合は false。</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CopyFile(string strSourceFilePath, string strDestFilePath)
        {
            if (string.IsNullOrEmpty(strSourceFilePath)) return false;
            if (string.IsNullOrEmpty(strDestFilePath)) return false;
            if (System.IO.File.Exists(strSourceFilePath) == false) return false;

            // The two-argument Copy never overwrites, so an existing destination file makes it
            // throw, and the method logs and returns false.
            try { System.IO.File.Copy(strSourceFilePath, strDestFilePath); }
            catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException(
                    "BratadexApi.cpp",
                    "Bratadex::Api::Path::CopyFile",
                    2305,
                    BaseError.GetErrorMessage(9999),
                    ex, "src: " + strSourceFilePath + "dest: " + strDestFilePath);
                return false; 
            }

            return true;
        }




        /// <summary>
        /// 渡したファイルのパスから値を解析し、ディレクトリの存在チェックをしてなかったら
        /// ディレクトリを作成してからファイルムーブするメソッドです。
        /// </summary>
        /// <param name="strSourceFilePath">ファイルのパス</param>
        /// <param name="strDestFilePath">ファイルを移動するパス</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 渡された2つの値が NULL か空の場合は、移動しない。		
        /// File クラスを通じて渡されたファイルの存在チェックをし、存在しない場合 false。		
        /// Path オブジェクトの GetDirectoryName メソッドを呼び出して、移動先のディレクトリを取得する。		
        /// Directory オブジェクトの Exists メソッドを呼び出して、渡されたパスにディレクトリがあるかどうかのチェックをして、			
        /// ディレクトリがなかった場合は、Directory オブジェクトの CreateDirectory メソッドを呼び出して、ディレクトリを追加する。			
        /// File オブジェクトの Move メソッドを呼び出して、渡されたファイルを移動する。			
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool MoveFile(string strSourceFilePath, string strDestFilePath)
        {
            //---< PARAM CHECK >------------------
            if (string.IsNullOrEmpty(strSourceFilePath)) return false;
            if (string.IsNullOrEmpty(strDestFilePath)) return false;
            if (System.IO.File.Exists(strSourceFilePath) == false) return false;
            //------------------------------------
            try
            {
                // Missing parent folders of the destination are created first, at any depth,
                // because File.Move does not create them.
                string strDir = System.IO.Path.GetDirectoryName(strDestFilePath);
                if (System.IO.Directory.Exists(strDir) == false)
                {
                    Directory.CreateDirectory(strDir);
                }
                // Move throws if the destination file already exists, and in that case any folder
                // created above is left in place.
                System.IO.File.Move(strSourceFilePath, strDestFilePath);
            }
            catch (Exception ex) { 
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException(
                    "BratadexApi.cpp",
                    "Bratadex::Api::Path::MoveFile",
                    2342,
                    BaseError.GetErrorMessage(9999),
                    ex, "src: " + strSourceFilePath + "dest: " + strDestFilePath);
                return false; 
            }

            return true;
        }

        /// <summary>
        /// ディレクトリをコピーします。bOverwrite は既存ファイルを上書きするかどうかの是非です。
        /// </summary>
        /// <param name="strSourceDir">コピーするディレクトリ</param>
        /// <param name="strDestinationDir">ディレクトリを貼り付けるための [コピー先] のディレクトリ</param>
        /// <param name="bOverwrite">既存ファイルを上書きするかどうかの是非</param>
        /// <returns></returns>
        /// <remarks>処理詳細
        /// コピー先ディレクトリが存在しない場合は作成し、コピー元の属性を適用して上書きフラグを立てる。
        /// コピー元直下のファイルごとに、コピー先のパスを Path.Combine で合成する。
        /// フラグが立っていたら、上書きでファイルをコピーする。
        /// フラグがたっていなくて、コピー先にファイルがない場合は、ファイルをコピーする。
        /// コピー元直下のディレクトリごとに、コピー先のパスを合成して自身を再帰的に呼び出す。
        /// true を返す。
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CopyDir(string strSourceDir, string strDestinationDir, [MarshalAs(UnmanagedType.U1)] bool bOverwrite)
        {
            //ディレクトリ存在チェックは、存在したら何もしない。存在しなけれそのままディレクトリを作る
            if (Directory.Exists(strDestinationDir) == false)
            {
                // A newly created destination receives the source folder's attributes and
                // overwrite is forced on; that forced flag is also handed to every recursive call
                // below.
                Directory.CreateDirectory(strDestinationDir);
                File.SetAttributes(strDestinationDir, File.GetAttributes(strSourceDir));
                bOverwrite = true;
            }

            // Listing and copy exceptions are not caught, so a failure stops the walk partway and
            // reaches the caller; every path that does not throw returns true.
            string[] files = Directory.GetFiles(strSourceDir);
            for (int i = 0; i < files.Length; i++)
            {
                string strFile = files[i];
                string strTargetFile = System.IO.Path.Combine(strDestinationDir, System.IO.Path.GetFileName(strFile));
                // With bOverwrite false, an existing file in the destination is left unchanged and
                // only missing files are copied; e.g. an existing a.txt keeps its old content.
                if (bOverwrite)
                {
                    File.Copy(strFile, strTargetFile, true);
                }
                else
                {
                    if (File.Exists(strTargetFile) == false)
                    {
                        File.Copy(strFile, strTargetFile);
                    }
                }
            }
            string[] strDirectoryEntries = Directory.GetDirectories(strSourceDir);
            for (int i = 0; i < strDirectoryEntries.Length; i++)
            {
                string strDir = strDirectoryEntries[i];
                // Appending the subfolder's own name, taken with GetFileName, to the destination
                // mirrors the source tree's shape.
                string strTargetDir = System.IO.Path.Combine(strDestinationDir, System.IO.Path.GetFileName(strDir));
                CopyDir(strDir, strTargetDir, bOverwrite);
            }

            return true;
        }


        /// <summary>
        /// 指定したドライブを Explorer で開き、ドライブの準備ができるまで待つメソッドです。
        /// 待機後、このメソッドで起動した Explorer のプロセスは終了させます。
        /// </summary>
        /// <param name="di"></param>
        /// <param name="dRetryWait"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// DriveInfo から指定したドライブのパスを取得し、空の場合は false を返す。
        /// 起動前に存在する Explorer の ProcessID をすべて取得する。
        /// explorer.exe をドライブのパスを引数にして起動する。
        /// 起動前に存在しなかった Explorer の ProcessID を取得する。
        /// WaitForDriveReady メソッドを呼び出して、所定の時間内にドライブの準備ができたかを取得する。
        /// 取得した ProcessID のプロセスをすべて終了させる。
        /// WaitForDriveReady の戻り値を返す。
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WaitForExploringDrive(DriveInfo di, double dRetryWait)
        {
            // A null drive returns false before any process is started.
            if (di == null) return false;

            const string PROCESS_NAME = "EXPLORER";
            string strPath = "explorer.exe";

            //---<ディレクトリパス取得>------------------------------
            string strDrivePath = di.Name;
            // DriveInfo.Name is the drive root, e.g. D:\, and it is passed to explorer.exe as the
            // folder to open.
            if (string.IsNullOrEmpty(strDrivePath)) return false;
            //-------------------------------------------------------

            //起動前の explorer.exe の ProcessID を取得
            List<int> ListID = Process.CollectProcessId(PROCESS_NAME);

            //---<探索プロセスを生成>--------------------------------
            if (Process.StartProcess(strPath, strDrivePath) == false) return false;
            // The two values are put into an object array so the format overload of
            // Debug.WriteLine can fill both placeholders.
            object[] @params = new object[2];
            @params[0] = strPath;
            @params[1] = strDrivePath;
            System.Diagnostics.Debug.WriteLine("explorer.exe started: {0} {1}", @params);
            //-------------------------------------------------------

            //---<target path pull>----------------------------------
            List<int> ListTargetID = Process.CollectProcessId(PROCESS_NAME, ListID);
            //-------------------------------------------------------

            bool bRet = false;

            // The wait runs after the new Explorer ids are gathered and before those processes are
            // ended; its result is kept and returned after the cleanup.
            bRet = WaitForDriveReady(di, dRetryWait);

            //---<起動した探索プロセスを終了>-----
            foreach (int nProcessId in ListTargetID)
            {
                // Only the ids gathered after the launch are ended; a termination that fails is
                // not logged and does not change the returned value.
                if (Process.TerminateProcess((uint)nProcessId) == true)
                {
                    @params = new object[1];
                    @params[0] = nProcessId;
                    System.Diagnostics.Debug.WriteLine("explorer.exe terminated: nProcessId={0}", @params);
                }
            }
            //----------------------------------------------------------

            return bRet;
        }

        /// <summary>
        /// Polls di.IsReady every 500 ms, pumping pending window messages before each sleep, until
        /// the drive is ready or dRetryWait seconds have passed since the start; e.g. dRetryWait 10
        /// allows about 20 polls. IsReady is read once more at the end, so a timeout returns the
        /// drive's state at that moment.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WaitForDriveReady(System.IO.DriveInfo di, double dRetryWait)
        {
            if (di == null) return false;

            //---<目的ディレクトリ検索>------------------------
            DateTime prev = DateTime.Now;
            TimeSpan span = new TimeSpan();
            const int TIME_OUT_SPAN = 500;//待機間隔(ミリ秒)
            // The loop body runs at least once, so even dRetryWait 0 sleeps 500 ms and checks the
            // drive once.
            do
            {
                //サスペンド(無ければ.NET 指定ドライブはアクセス不能であり切り替わっていないと誤認)
                Application.DoEvents();
                // The calling thread is blocked during each sleep; DoEvents between sleeps only
                // processes the messages queued meanwhile.
                System.Threading.Thread.Sleep(TIME_OUT_SPAN);

                if (di.IsReady == true) break;
                // Elapsed time is measured with DateTime.Now, so a change of the system clock
                // during the wait lengthens or shortens it.
                span = DateTime.Now - prev;
            } while (span.TotalSeconds < dRetryWait);
            //-------------------------------------------------

            return di.IsReady;
        }

        /// <summary>
        /// ファイルサイズの文字列化をするメソッドです
        /// </summary>
        /// <param name="nFileSize"></param>
        /// <param name="strFileSize"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// strFileSize が null だったら false を返す		
        /// ファイルサイズが負の値だったら false を返す		
        /// ファイルサイズが 1 GB 以上だったら、GB 単位で小数点以下 1 桁の文字列にする		
        /// ファイルサイズが 1 MB 以上だったら、MB 単位で小数点以下 1 桁の文字列にする		
        /// ファイルサイズが 1 KB 以上だったら、KB 単位で小数点以下 1 桁の文字列にする		
        /// 上記該当しなかったら、バイト数をそのまま文字列化して代入する。		
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ComposeFileSizeText(long nFileSize, ref string strFileSize)
        {
            // strFileSize must be non-null on input, e.g. string.Empty, or the method returns
            // false without writing to it; a negative size also returns false and leaves it
            // unchanged.
            if (strFileSize == null) return false;
            if (nFileSize < 0) return false;


            strFileSize = string.Empty;

            // The thresholds are powers of 1024, so units are binary: 1536 bytes gives 1.5KB and
            // 1048576 gives 1.0MB.
            if (nFileSize >= 1073741824L)
            {
                // The 0.0 format rounds to one decimal and uses the current culture's decimal
                // separator; e.g. 1610612736 bytes gives 1.5GB.
                strFileSize = string.Format("{0:0.0}GB", ((double)nFileSize) / 1073741824.0);
                return true;
            }

            if (nFileSize >= 1048576L)
            {
                strFileSize = string.Format("{0:0.0}MB", ((double)nFileSize) / 1048576.0);
                return true;
            }


            if (nFileSize >= 1024L)
            {
                // Rounding can show the next unit's threshold: 1048575 bytes is below 1 MB and
                // prints as 1024.0KB.
                strFileSize = string.Format("{0:0.0}KB", ((double)nFileSize) / 1024.0);
                return true;
            }

            // Sizes under 1024 print as a whole byte count, e.g. 0 gives 0B.
            strFileSize = string.Format("{0}B", nFileSize);
            return true;
        }

        /// <summary>
        /// ファイルまたはディレクトリの存在チェック (C の _access 相当) です。IsExists と同じです。
        /// </summary>
        public static bool FileExist(string strPath) => IsExists(strPath);

        /// <summary>
        /// ファイルを 1 つ削除します (C の _unlink 相当)。DeleteFile と同じです。
        /// </summary>
        public static bool Unlink(string strFilePath) => DeleteFile(strFilePath);

        /// <summary>
        /// ディレクトリを作成します。失敗した場合は false を返します。
        /// </summary>
        public static bool MkDir(string strDir)
        {
            if (string.IsNullOrEmpty(strDir)) return false;
            // CreateDirectory builds every missing level and does not fail when the folder already
            // exists, so an existing folder returns true.
            try { Directory.CreateDirectory(strDir); }
            catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Path::MkDir", 2390, BaseError.GetErrorMessage(9999), ex, strDir);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ファイルまたはディレクトリの名前を変更 (移動) します (C の rename 相当)。失敗した場合は false を返します。
        /// </summary>
        public static bool Rename(string strFrom, string strTo)
        {
            if (string.IsNullOrEmpty(strFrom) || string.IsNullOrEmpty(strTo)) return false;
            try {
                // A path that names an existing folder is moved as a folder; anything else,
                // including a missing path, goes to File.Move, whose exception is logged and
                // returns false.
                if (Directory.Exists(strFrom)) Directory.Move(strFrom, strTo);
                else File.Move(strFrom, strTo);
            }
            catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Path::Rename", 2410, BaseError.GetErrorMessage(9999), ex, "src: " + strFrom + " dest: " + strTo);
                return false;
            }
            return true;
        }
    }
}
