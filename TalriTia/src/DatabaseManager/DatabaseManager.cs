/*
 * Runs SQL Server maintenance on connections from Config: a state lookup, a connection check, DBCC
 * CHECKDB, a full backup to disk and a restore of several files in order. Every public method gets
 * its connection from GetConnection and its commands from GetCommand. That way server messages
 * always reach SqlInfoMessageEvent and finished statements always reach StatementCompletedEvent.
 * Each method opens its own connection, disposes it when done and catches nothing, so SqlException
 * and other failures reach the caller. RestoreDatabase also reads the STATS percent messages and
 * reports overall progress through RestoreProgressEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TalriTia.Global;

namespace TalriTia.DatabaseManager
{
    /// <summary>
    /// 매장 PC의 SQL Server 관리 (Config.GetSqlConnection 의 연결 사용)
    /// </summary>
    public class DatabaseManager
    {
        /// <summary>
        /// Fed by the connection's InfoMessage, so it carries CHECKDB output, backup and restore
        /// STATS lines and other server messages, with this manager as sender instead of the
        /// connection.
        /// </summary>
        public event EventHandler<SqlInfoMessageEventArgs> SqlInfoMessageEvent;
        public event EventHandler<StatementCompletedEventArgs> StatementCompletedEvent;
        public event EventHandler<RestoreProgressEventArgs> RestoreProgressEvent;

        // STATS 메시지: "10 percent processed." / "10퍼센트 처리되었습니다."
        private static readonly Regex percentMessage = new Regex(@"^\s*(\d+)\s*(percent|퍼센트)");

        /// <summary>
        /// Backup and restore pass no timeout, so their connection open is limited to the default
        /// 15 seconds.
        /// </summary>
        private SqlConnection GetConnection(string initialCatalog, int timeout = 15)
        {
            SqlConnection connection = Config.Instance.GetSqlConnection(initialCatalog, timeout);
            connection.InfoMessage += (s, e) => SqlInfoMessageEvent?.Invoke(this, e);
            return connection;
        }

        private SqlCommand GetCommand(SqlConnection connection, string sql, int commandTimeout, string databaseName)
        {
            SqlCommand command = new SqlCommand(sql, connection) { CommandTimeout = commandTimeout };
            // Every command gets @name, even when its SQL does not use it, so callers add only
            // their extra parameters.
            command.Parameters.AddWithValue("@name", databaseName);
            command.StatementCompleted += (s, e) => StatementCompletedEvent?.Invoke(this, e);
            return command;
        }

        public async Task<Database> GetDatabaseState(string databaseName, int timeout)
        {
            // Queries master, so the lookup works even when the target database itself cannot be
            // opened.
            using (SqlConnection connection = GetConnection("master", timeout))
            using (SqlCommand command = GetCommand(connection, "SELECT database_id, name, state_desc, user_access_desc FROM sys.databases WHERE name = @name", timeout, databaseName))
            {
                await connection.OpenAsync();
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    // An empty result means sys.databases has no row with that name.
                    if (!await reader.ReadAsync())
                        throw new Exception($"Database State Check Error. ['{databaseName}' does not exist.]");

                    return new Database
                    {
                        Database_id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        State_desc = reader.GetString(2),
                        User_access_desc = reader.GetString(3)
                    };
                }
            }
        }

        public async Task<bool> DatabaseConnectionTest(string databaseName, int timeout)
        {
            // Opens with the target as the initial catalog; DB_NAME() then confirms the session
            // actually landed in that database.
            using (SqlConnection connection = GetConnection(databaseName, timeout))
            using (SqlCommand command = GetCommand(connection, "SELECT CASE WHEN DB_NAME() = @name THEN 1 ELSE 0 END", timeout, databaseName))
            {
                await connection.OpenAsync();
                return Convert.ToInt32(await command.ExecuteScalarAsync()) == 1;
            }
        }

        /// <summary>
        /// DBCC CHECKDB, 검사 결과 메시지는 SqlInfoMessageEvent 로 전달, 오류는 SqlException
        /// </summary>
        public async Task<bool> CheckDb(string databaseName, int timeout)
        {
            using (SqlConnection connection = GetConnection("master", timeout))
            using (SqlCommand command = GetCommand(connection, "DBCC CHECKDB (@name)", 0, databaseName))
            {
                await connection.OpenAsync();
                // Findings arrive as info messages and errors throw, so true only means the
                // command ran to the end.
                await command.ExecuteNonQueryAsync();
                return true;
            }
        }

        /// <param name="fileName">빈 값이면 {접두어}_yyyyMMdd_HHmmss.FBAK (Config.GetSearchPattern 과 같은 접두어)</param>
        /// <param name="stats">진행률 메시지 간격(%)</param>
        /// <param name="timeout">명령 제한 시간(초)</param>
        public async Task BackupDatabase(BackupType backupType, string databaseName, string backupName, string backupPath, string fileName, int stats, int timeout)
        {
            // Example: a search pattern of "JMD*.*BAK" gives the prefix "JMD" and a name like
            // JMD_yyyyMMdd_HHmmss.FBAK. An empty pattern gives a name that starts with "_".
            if (string.IsNullOrEmpty(fileName))
                fileName = $"{Config.Instance.GetSearchPattern().Split('*')[0]}_{DateTime.Now:yyyyMMdd_HHmmss}.FBAK";

            // BackupType.FullOverWirte : WITH INIT
            using (SqlConnection connection = GetConnection("master"))
            using (SqlCommand command = GetCommand(connection, $"BACKUP DATABASE @name TO DISK = @disk WITH INIT, NAME = @backupName, STATS = {stats}", timeout, databaseName))
            {
                // Path.Combine returns fileName alone when it is already a rooted path. STATS
                // above is put into the SQL text as an int, while the other values are bound as
                // parameters.
                command.Parameters.AddWithValue("@disk", Path.Combine(backupPath, fileName));
                command.Parameters.AddWithValue("@backupName", backupName);
                await connection.OpenAsync();
                await command.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// 화면 목록(최신순, 마지막이 .FBAK)을 뒤집어 전체 백업부터 로그 백업을 오래된 순으로 복원한다.
        /// 마지막 파일만 WITH RECOVERY. 실패하면 예외를 그대로 던진다.
        /// </summary>
        public async Task<SqlResult> RestoreDatabase(string databaseName, List<BackupFileInfo> backupFileInfoList, bool withReplace)
        {
            // Enumerable.Reverse gives a new order and leaves the caller's list as it was, unlike
            // List.Reverse, which reorders in place.
            List<BackupFileInfo> files = Enumerable.Reverse(backupFileInfoList).ToList();
            // Captured by the InfoMessage handler below, which reads its current value each time a
            // message arrives.
            int completed = 0;

            using (SqlConnection connection = GetConnection("master"))
            {
                connection.InfoMessage += (s, e) =>
                {
                    Match match = percentMessage.Match(e.Message);
                    // Example: with 3 files, 1 already done and a message of "40 percent", the
                    // total is (1 + 0.4) * 100 / 3 = 46.67.
                    if (match.Success)
                        RestoreProgressEvent?.Invoke(this, new RestoreProgressEventArgs { TotalCommandCompletedPercent = (completed + int.Parse(match.Groups[1].Value) / 100.0) * 100 / files.Count });
                };
                await connection.OpenAsync();

                // 복원 중 다른 연결이 끼어들지 않도록 단일 사용자로 전환
                using (SqlCommand command = GetCommand(connection, "IF DB_ID(@name) IS NOT NULL BEGIN DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@name) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE'; EXEC (@sql); END", 0, databaseName))
                {
                    // ALTER DATABASE needs a literal name, hence the dynamic SQL built with
                    // QUOTENAME. ROLLBACK IMMEDIATE ends other sessions' work, and the step is
                    // skipped when the database does not exist yet.
                    await command.ExecuteNonQueryAsync();
                }

                for (int i = 0; i < files.Count; i++)
                {
                    // Every file but the last uses NORECOVERY, so the next log can still be
                    // applied. REPLACE goes only on the first, full backup. A single file gets
                    // RECOVERY and, if asked, REPLACE together.
                    string sql = (files[i].Type == ".FBAK" ? "RESTORE DATABASE" : "RESTORE LOG") + " @name FROM DISK = @disk WITH "
                        + (i == files.Count - 1 ? "RECOVERY" : "NORECOVERY") + (withReplace && i == 0 ? ", REPLACE" : "") + ", STATS = 5";
                    using (SqlCommand command = GetCommand(connection, sql, 0, databaseName))
                    {
                        command.Parameters.AddWithValue("@disk", files[i].FullName);
                        // No time limit. A failing file throws out of the loop, so later files are
                        // not tried.
                        await command.ExecuteNonQueryAsync();
                    }

                    completed++;
                    // After each file, progress snaps to the exact finished share, for example 2
                    // of 3 gives 66.67.
                    RestoreProgressEvent?.Invoke(this, new RestoreProgressEventArgs { TotalCommandCompletedPercent = completed * 100.0 / files.Count });
                }
            }

            // Reached only after every command has succeeded; a failure throws instead of
            // returning false.
            return new SqlResult { IsSuccess = true };
        }
    }
}
