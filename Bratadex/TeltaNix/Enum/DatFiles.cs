using System;

namespace Bratadex.TeltaNix.Enum
{
    /// <summary>
    /// 바이너리 데이터[*.Dat] 파일 종류 (Dat.GetDatFileName 순서)
    /// </summary>
    [Flags]
    public enum DatFiles
    {
        None = 0,
        ConnectSettings = 1 << 0,
        LoginSettings = 1 << 1,
        AutobackupNextSchedule = 1 << 2,
        BackupHistoryList = 1 << 3,
        BackupSettings = 1 << 4,
        NoticeSettings = 1 << 5,
        ReadNotice = 1 << 6,
        RestoreHistoryList = 1 << 7,
        WidgetSettings = 1 << 8,
        BackupHistoryFileList = 1 << 9,
        BackupHistoryFileListError = 1 << 10,
        RestoreHistoryFileList = 1 << 11,
        ApplicationLog = 1 << 12,

        /// <summary>
        /// 이전 설정 파일이 없어 이동하지 않음
        /// </summary>
        NoMoveToOldSettingsForm = 1 << 13,
    }
}
