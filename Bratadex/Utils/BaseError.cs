/*
 * Turns numeric error codes into fixed Japanese user messages, each ending in a parenthesized
 * message identifier. Callers pass an int, one of the named constants in the nested types, or an
 * ErrorType value; an ErrorType value is cast to int and goes through the same lookup. The codes
 * are grouped by their leading digits: general faults, file and directory failures, communication
 * errors, permission failures, path-length notices and confirmation prompts, input checks, and
 * account or capacity problems. No state is kept, so calls can be made in any order.
 */
namespace Bratadex.Utils
{
    /// <summary>
    /// Has no instance data; every member shown is static, so the class only groups the codes and
    /// the lookup.
    /// </summary>
    public class BaseError
    {
        /// <summary>
        /// Codes named for the catch blocks that report them; ALLOC is the out-of-memory code.
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// Casting Error.ALLOC to int gives 1002, which the switch maps to the out-of-memory
            /// message tagged MEPCZ904. A new member needs a code the switch knows, or
            /// GetErrorMessage returns an empty string for it.
            /// </summary>
            ALLOC = 1002
        }

        /// <summary>
        /// Named codes passed to GetErrorMessage as int; a reply that cannot be parsed as XML is
        /// reported as a communication error.
        /// </summary>
        public static class ErrorCode
        {
            /// <summary>
            /// Worked example: GetErrorMessage(Flets_XmlParse) reaches case 1316 and returns the
            /// shared communication-error sentence tagged MEPCZ117, so the parse failure shows only
            /// through that identifier.
            /// </summary>
            public const int Flets_XmlParse = 1316;
        }

        /// <summary>
        /// Casts the enum to its integer value and defers to the int overload, so an ErrorType
        /// member with no matching case yields an empty string rather than an exception.
        /// </summary>
        public static string GetErrorMessage(ErrorType enumErrorType)
        {
            return GetErrorMessage((int)enumErrorType);
        }

        /// <summary>
        /// Looks the code up in one switch and returns the matching literal, so the result depends
        /// only on the argument. Unknown codes fall to default and return string.Empty; these
        /// include gaps such as 1006, 1224 and 8024 to 8026, and anything outside the listed
        /// ranges. Callers should test for an empty result before showing it.
        /// </summary>
        public static string GetErrorMessage(int nErrorCode)
        {
            // Because the result starts as string.Empty, the method never returns null, and the
            // default branch leaves this value as it is.
            string strErrMsg = string.Empty;
            switch(nErrorCode)
            {
                // Codes 1001 to 1005 cover general faults: bad argument, out of memory, bad index,
                // a bad or missing path, and a path longer than 256 characters. Case 1005 carries
                // the same text and identifier as case 1702.
                case 1001:
                    strErrMsg = "不正な引数です。(MEPCZ905)";
                    break;
                case 1002:
                    strErrMsg = "メモリ不足です。(MEPCZ904)";
                    break;
                case 1003:
                    strErrMsg = "不正なインデックスです。(MEPCZ201)";
                    break;
                case 1004:
                    strErrMsg = "不正、もしくは存在しないフォルダ・ファイルが指定されています。(MEPCZ217)";
                    break;
                case 1005:
                    // The embedded \n splits the message onto two lines when it is shown, and
                    // several messages below use the same break.
                    strErrMsg = "ファイルパス長が256文字を超えるファイル・フォルダを検出しました。\nファイルパス長が256文字を超えるファイル・フォルダはバックアップされておりませんので、バックアップ状況画面の詳細ボタンからご確認ください。(MEPCZ010)";
                    break;
                // Codes 1101 to 1106 report failed file operations in this order: open, read,
                // write, delete, move and setting the file name.
                case 1101:
                    strErrMsg = "ファイルのオープンに失敗しました。(MEPCZ202)";
                    break;
                case 1102:
                    strErrMsg = "ファイルの読み込みに失敗しました。(MEPCZ203)";
                    break;
                case 1103:
                    strErrMsg = "ファイルの書き込みに失敗しました。(MEPCZ204)";
                    break;
                case 1104:
                    strErrMsg = "ファイルの削除に失敗しました。(MEPCZ205)";
                    break;
                case 1105:
                    strErrMsg = "ファイルの移動に失敗しました。(MEPCZ206)";
                    break;
                case 1106:
                    strErrMsg = "ファイル名の設定に失敗しました。(MEPCZ207)";
                    break;
                // Codes 1201 to 1203 are directory open, delete and create failures. Codes 1220 to
                // 1225 report backup items that were skipped, or a backup destination that is
                // invalid or was deleted.
                case 1201:
                    strErrMsg = "ディレクトリのオープンに失敗しました。(MEPCZ208)";
                    break;
                case 1202:
                    strErrMsg = "ディレクトリの削除に失敗しました。(MEPCZ209)";
                    break;
                case 1203:
                    strErrMsg = "ディレクトリの作成に失敗しました。(MEPCZ210)";
                    break;
                case 1220:
                    strErrMsg = "バックアップできなかったフォルダまたはファイルがあります。\nバックアップ状況詳細画面にてご確認ください。(MWPCZ010)";
                    break;
                case 1221:
                    strErrMsg = "バックアップ先のフォルダの指定が不正、もしくは削除されている可能性があります。\n再度ご確認ください。(MEPCZ014)";
                    break;
                // 1222 repeats 1221 without the line break, and 1223 and 1225 repeat 1220 without
                // it. These codes differ only in layout, not in identifier.
                case 1222:
                    strErrMsg = "バックアップ先のフォルダの指定が不正、もしくは削除されている可能性があります。再度ご確認ください。(MEPCZ014)";
                    break;
                case 1223:
                    strErrMsg = "バックアップできなかったフォルダまたはファイルがあります。バックアップ状況詳細画面にてご確認ください。(MWPCZ010)";
                    break;
                case 1225:
                    strErrMsg = "バックアップできなかったフォルダまたはファイルがあります。バックアップ状況詳細画面にてご確認ください。(MWPCZ010)";
                    break;
                // Codes 1301 to 1324 all show the same communication-error sentence, and only the
                // identifier changes. The identifier number is the code minus 1199, so 1301 gives
                // MEPCZ102 and 1324 gives MEPCZ125.
                case 1301:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ102)";
                    break;
                case 1302:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ103)";
                    break;
                case 1303:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ104)";
                    break;
                case 1304:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ105)";
                    break;
                case 1305:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ106)";
                    break;
                case 1306:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ107)";
                    break;
                case 1307:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ108)";
                    break;
                case 1308:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ109)";
                    break;
                case 1309:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ110)";
                    break;
                case 1310:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ111)";
                    break;
                case 1311:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ112)";
                    break;
                case 1312:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ113)";
                    break;
                case 1313:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ114)";
                    break;
                case 1314:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ115)";
                    break;
                case 1315:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ116)";
                    break;
                case 1316:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ117)";
                    break;
                case 1317:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ118)";
                    break;
                case 1318:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ119)";
                    break;
                case 1319:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ120)";
                    break;
                case 1320:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ121)";
                    break;
                case 1321:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ122)";
                    break;
                case 1322:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ123)";
                    break;
                case 1323:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ124)";
                    break;
                case 1324:
                    strErrMsg = "通信エラーが発生しました。(MEPCZ125)";
                    break;
                // Codes 1401 to 1404 cover changing permissions, denied access, and reading or
                // setting file attributes. Codes 1501 and 1601 are failures to get a date and to
                // replace a string.
                case 1401:
                    strErrMsg = "パーミッションの変更に失敗しました。(MEPCZ211)";
                    break;
                case 1402:
                    strErrMsg = "ファイルまたはフォルダにアクセスする権限がありません。(MEPCZ218)";
                    break;
                case 1403:
                    strErrMsg = "ファイル属性の取得に失敗しました。(MEPCZ213)";
                    break;
                case 1404:
                    strErrMsg = "ファイル属性の設定に失敗しました。(MEPCZ214)";
                    break;
                case 1501:
                    strErrMsg = "日付の取得に失敗しました。(MEPCZ215)";
                    break;
                case 1601:
                    strErrMsg = "文字列の置換に失敗しました。(MEPCZ216)";
                    break;
                // Codes 1701 to 1703 reject or report paths longer than 256 characters, and 1704
                // reports settings that failed to update.
                case 1701:
                    strErrMsg = "ファイルパス長が256文字を超えるフォルダは指定できません。(MEPCB016)";
                    break;
                case 1702:
                    strErrMsg = "ファイルパス長が256文字を超えるファイル・フォルダを検出しました。\nファイルパス長が256文字を超えるファイル・フォルダはバックアップされておりませんので、バックアップ状況画面の詳細ボタンからご確認ください。(MEPCZ010)";
                    break;
                case 1703:
                    strErrMsg = "ファイルパス長が256文字を超えるファイル・フォルダはアップロードできません。(MEPCZ027)";
                    break;
                case 1704:
                    strErrMsg = "設定情報の更新に失敗した設定があります。下記の設定についてご確認ください。(MWPCA006)";
                    break;
                // Codes 1705 to 1708, like 9008 and 9009 below, are yes/no questions asking
                // whether to quit or log out while a backup, restore or upload is running. They
                // therefore fit a confirmation dialog rather than an error notice.
                case 1705:
                    strErrMsg = "現在バックアップ処理中です。\nツールを終了した場合、バックアップ処理は中断されますがよろしいですか？(MWPCZ009)";
                    break;
                case 1706:
                    strErrMsg = "現在復元処理中です。\nツールを終了した場合、復元処理は中断されますがよろしいですか？(MWPCZ012)";
                    break;
                case 1707:
                    strErrMsg = "現在アップロード処理中です。\nログアウトした場合、アップロード処理は中断されますがよろしいですか？(MWPCZ025)";
                    break;
                case 1708:
                    strErrMsg = "現在アップロード処理中です。\nツールを終了した場合、アップロード処理は中断されますがよろしいですか？(MWPCZ026)";
                    break;
                // 3111 repeats the refusal in 8014 with an added hint about mapping a network
                // drive, under its own identifier MEPCB017.
                case 3111:
                    strErrMsg = "選択したフォルダはバックアップするフォルダに指定できません。\nネットワークドライブの割り当てを設定していただくか、もしくは他のフォルダを指定してください。(MEPCB017)";
                    break;
                // Codes 8001 to 8023 and 8027 to 8030 are input-validation and status messages.
                // The limits they quote exist only as text here and nothing in this class enforces
                // them: a port range of 0 to 65535, folder names up to 255 characters, tag names
                // up to 16 characters and at most 10 tags per item.
                case 8001:
                    strErrMsg = "フォルダ名は必ず入力してください。(MEPCB001)";
                    break;
                case 8002:
                    strErrMsg = "ログインIDまたはパスワードが間違えています。\nログインIDとパスワードを再度ご確認のうえ、入力してください。(MEPCA003)";
                    break;
                case 8003:
                    strErrMsg = "お客様がご利用中のログインIDとパスワードは仮登録状態です。\n次の画面で設定を行ってください。(MIPCA005)";
                    break;
                case 8004:
                    strErrMsg = "現在、自動バックアップを実行中です。(MEPCD002)";
                    break;
                case 8005:
                    strErrMsg = "現在、自動バックアップを実行中のため設定変更できません。\n自動バックアップ終了後に再度設定を行ってください。(MEPCZ004)";
                    break;
                case 8006:
                    strErrMsg = "自動バックアップをキャンセル処理中です。キャンセル処理が終わるまでしばらくお待ちください。(MIPCD003)";
                    break;
                case 8007:
                    strErrMsg = "このフォルダ・ファイルには復元できる世代がありませんでした。(MEPCE002)";
                    break;
                case 8008:
                    strErrMsg = "入力されたログインIDでの利用は現在停止中です。(MEPCA004)";
                    break;
                case 8009:
                    strErrMsg = "ポートは半角数字で入力してください。(MEPCI001)";
                    break;
                case 8010:
                    strErrMsg = "ポートは0～65535の間で入力してください。(MEPCI002)";
                    break;
                case 8011:
                    // The \\ and \" escapes make the shown list read \ / : , ; * ? " < > |, which
                    // are the same forbidden characters quoted in 8027 to 8030.
                    strErrMsg = "フォルダ名に使用できない文字列「\\ / : , ; * ? \" < > |」が含まれているため入力できません。(MEPCB002)";
                    break;
                case 8012:
                    strErrMsg = "フォルダ名の先頭にピリオドがあるため入力できません。(MEPCB003)";
                    break;
                case 8013:
                    strErrMsg = "フォルダ名は255文字以内で入力してください。(MEPCB004)";
                    break;
                case 8014:
                    strErrMsg = "選択したフォルダはバックアップするフォルダに指定できません。(MEPCB010)";
                    break;
                // 8015 and 8016 are also confirmation questions that ask the user to accept a
                // warning before the folder is set.
                case 8015:
                    strErrMsg = "指定されたフォルダはプログラムが含まれるため他のパソコンに復元されると正常に動作しなくなる恐れがあります。よろしいですか？(MWPCB011)";
                    break;
                case 8016:
                    strErrMsg = "指定されたフォルダ内でアクセス可能なフォルダのみバックアップされます。よろしいですか？(MWPCB012)";
                    break;
                case 8017:
                    strErrMsg = "保存先のフォルダは必ず選択してください。(MEPCF011)";
                    break;
                case 8018:
                    strErrMsg = "タグ名は16文字以内で入力してください。(MEPCF012)";
                    break;
                case 8019:
                    strErrMsg = "ひとつのフォルダ／ファイルにつけられるタグは10個までとなります。(MEPCF013)";
                    break;
                case 8020:
                    strErrMsg = "当フォルダを含む上位階層のフォルダが既にバックアップ設定されているため指定できません。(MEPCB013)";
                    break;
                case 8021:
                    strErrMsg = "当フォルダは既にバックアップ設定されています。(MEPCB014)";
                    break;
                case 8022:
                    strErrMsg = "フレッツ・あずけ～るの自動バックアップが未実行、または実行中に中断されました。\n自動バックアップ状況の画面にて確認してください。(MEPCZ301)";
                    break;
                case 8023:
                    strErrMsg = "バックアップ先のフォルダを指定してください。(MEPCD004)";
                    break;
                case 8027:
                    strErrMsg = "フォルダ名に禁止文字（\\ / : , ; * ? \" < > | ）が含まれているか、フォルダ名の先頭に「.」が付いております。\nフォルダ名から禁止文字を省いて、再度フォルダ指定をお願いいたします。(MEPCZ006)";
                    break;
                case 8028:
                    strErrMsg = "バックアップ元のフォルダ名に禁止文字（\\ / : , ; * ? \" < > | ）を検出しました。\n禁止文字を名称に含んだフォルダはバックアップされておりませんので、バックアップ状況画面の詳細ボタンからご確認ください。（MEPCZ007）";
                    break;
                case 8029:
                    strErrMsg = "フォルダ名に禁止文字（\\ / : , ; * ? \" < > | ）が含まれているか、フォルダ名の先頭に「.」が付いております。\nフォルダ名から禁止文字を省いて、再度アップロードしてください。(MEPCZ008)";
                    break;
                case 8030:
                    strErrMsg = "バックアップ対象のフォルダ名に禁止文字（\\ / : , ; * ? \" < > | ）を検出しました。\n禁止文字を名称に含んだフォルダはバックアップされておりませんので、禁止文字を省いて再度アップロードしてください。(MEPCZ024)";
                    break;
                // Codes 9001 to 9003 and 9004 to 9006 form two sets with the same texts for low
                // capacity, failed backup and no contract. The sets differ only in identifier,
                // MEPCZ001 to 003 versus MEPCZ021 to 023.
                case 9001:
                    strErrMsg = "バックアップに必要な空き容量がありません。\nプランを変更するか、ファイルのダウンロードや削除を実行して、空き容量を確保してください。(MEPCZ001)";
                    break;
                case 9002:
                    strErrMsg = "フォルダ・ファイルのバックアップに失敗しました。\n大変申し訳ございませんが、時間をおいて再度お試しください。(MEPCZ002)";
                    break;
                case 9003:
                    strErrMsg = "フレッツ・あずけ～るの契約が無いため、この操作は行えません。(MEPCZ003)";
                    break;
                case 9004:
                    strErrMsg = "バックアップに必要な空き容量がありません。\nプランを変更するか、ファイルのダウンロードや削除を実行して、空き容量を確保してください。(MEPCZ021)";
                    break;
                case 9005:
                    strErrMsg = "フォルダ・ファイルのバックアップに失敗しました。\n大変申し訳ございませんが、時間をおいて再度お試しください。(MEPCZ022)";
                    break;
                case 9006:
                    strErrMsg = "フレッツ・あずけ～るの契約が無いため、この操作は行えません。(MEPCZ023)";
                    break;
                // 9007 reports that another copy is already running and points the user to the
                // tray icon.
                case 9007:
                    strErrMsg = "既に起動されています。\nタスクトレイのアイコンを右クリックして操作してください。(MEPCZ031)";
                    break;
                case 9008:
                    strErrMsg = "現在バックアップ処理中です。\nログアウトした場合、バックアップ処理は中断されますがよろしいですか？(MWPCZ005)";
                    break;
                case 9009:
                    strErrMsg = "現在復元処理中です。\nログアウトした場合、復元処理は中断されますがよろしいですか？(MWPCZ011)";
                    break;
                // 9998 and 9999 return identical system-error text with the identifier MEPCZ903.
                case 9998:
                    strErrMsg = "システムエラーが発生しました。\n大変申し訳ございませんが、時間をおいて再度お試しください。(MEPCZ903)";
                    break;
                case 9999:
                    strErrMsg = "システムエラーが発生しました。\n大変申し訳ございませんが、時間をおいて再度お試しください。(MEPCZ903)";
                    break;
                default :
                    break;
            }
            return strErrMsg;
        }
    }
}
