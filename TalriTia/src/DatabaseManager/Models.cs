using System;

namespace TalriTia.DatabaseManager
{
    public enum BackupType
    {
        FullOverWirte   // 전체 백업, 같은 이름의 파일은 덮어씀 (WITH INIT)
    }

    public enum BackupActionType
    {
        Database
    }

    /// <summary>
    /// sys.databases 한 행
    /// </summary>
    public class Database
    {
        public int Database_id { get; set; }
        public string Name { get; set; }
        public string State_desc { get; set; }
        public string User_access_desc { get; set; }
    }

    /// <summary>
    /// 복원 대상 백업 파일 (화면 목록의 한 행)
    /// </summary>
    public class BackupFileInfo
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public string CreationDate { get; set; }
        public string Type { get; set; }        // ".FBAK" 전체 백업, ".LBAK" 로그 백업
        public string Size { get; set; }
    }

    public class RestoreProgressEventArgs : EventArgs
    {
        /// <summary>
        /// 모든 RESTORE 명령을 합친 진행률 (0 ~ 100)
        /// </summary>
        public double TotalCommandCompletedPercent { get; set; }
    }

    public class SqlResult
    {
        public bool IsSuccess { get; set; }
    }

    public static class Utils
    {
        /// <summary>
        /// 백업 세트 이름 (BACKUP ... WITH NAME)
        /// </summary>
        public static string GetBackupLogicalDeviceName(string databaseName, BackupActionType backupActionType)
        {
            return $"{databaseName}_{backupActionType}";
        }
    }
}
