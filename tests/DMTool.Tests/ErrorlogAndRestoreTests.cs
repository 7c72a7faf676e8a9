/*
 * Checks two screens against files written into folders first: the failed-login analysis of SQL
 * Server error logs, and the restore screen's backup list and its stop when the pre-restore check
 * fails. Private loaders run on the UI thread by reflection, and the grids are read back as
 * strings. Each restore test builds its own temporary folder, so the tests share no files.
 */
using DMTool.Tools;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static DMTool.Tests.DMToolFixture;

namespace DMTool.Tests
{
    public class ErrorlogAndRestoreTests
    {
        private readonly DMToolFixture dm = DMToolFixture.Instance;

        /// <summary>
        /// {0} takes the user and {1} the client address; each line is written with a timestamp in
        /// front.
        /// </summary>
        private const string Password = "Logon       Login failed for user '{0}'. Reason: Password did not match that for the login provided. [CLIENT: {1}]";
        private const string Disabled = "Logon       Login failed for user '{0}'. Reason: The account is currently disabled. [CLIENT: {1}]";

        [Fact]
        public async Task CountsFailedLoginsPerAddressAndUserAcrossErrorlogFiles()
        {
            // SQL Server's log folder, read below the working folder under MONO_IOMAP=all.
            string folder = Path.Combine(Environment.CurrentDirectory, "C:/Program Files/Microsoft SQL Server/MSSQL11.MSSQLSERVER/MSSQL/Log");
            Directory.CreateDirectory(folder);
            // The current log is written as UTF-16 and the older one as UTF-8 without a byte order
            // mark, so the expected counts span both encodings; the start-up line holds no failed
            // login.
            File.WriteAllLines(Path.Combine(folder, "ERRORLOG"), new[]
            {
                "2026-12-02 09:00:00.10 spid7s      Starting up database 'master'.",
                "2026-12-02 09:10:00.20 " + string.Format(Password, "sa", "198.51.100.7"),
                "2026-12-02 09:11:00.30 " + string.Format(Disabled, "admin", "198.51.100.8")
            }, Encoding.Unicode);
            File.WriteAllLines(Path.Combine(folder, "ERRORLOG.1"), new[]
            {
                "2026-12-01 10:00:00.12 " + string.Format(Password, "sa", "198.51.100.7"),
                "2026-12-01 10:00:01.12 " + string.Format(Password, "sa", "198.51.100.7"),
                "2026-12-01 10:00:02.34 " + string.Format(Disabled, "admin", "198.51.100.8"),
                "2026-12-01 10:00:03.56 " + string.Format(Password, "sa", "203.0.113.10"),
                "2026-12-01 10:00:04.78 " + string.Format(Password, "sa", "203.0.113.100")
            }, new UTF8Encoding(false));

            UcReadErrorlog screen = dm.Open<UcReadErrorlog>();
            // Listing fills dgvSqlLogFileList, selecting all rows analyses every file, and the
            // result rows are sorted by address because the grid's own order is not asserted.
            string[][] counts = await dm.Ui(async () =>
            {
                DataGridView files = Field<DataGridView>(screen, "dgvSqlLogFileList");
                await (Task)Call(screen, "GetSqlLogFileList");
                files.SelectAll();
                await (Task)Call(screen, "RunAnalysSqlLogFile", files.SelectedRows);
                return Field<DataGridView>(screen, "dgvConnectionFailedLog").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).OrderBy(r => r[0]).ToArray();
            });

            Assert.Equal("비정상 접속시도 로그 분석이 완료되었습니다.", dm.LastMessage);
            // Worked counts: the first address has one password failure in the current file and
            // two in the older one, giving 3; the second has one disabled-account line in each
            // file, giving 2, so both kinds of failure count alike.
            Assert.Equal(3, counts.Length);
            Assert.Equal(new[] { "198.51.100.7", "sa", "3" }, counts[0]);
            Assert.Equal(new[] { "198.51.100.8", "admin", "2" }, counts[1]);
            // only the excluded address itself is left out, not one that begins with it
            Assert.Equal(new[] { "203.0.113.100", "sa", "1" }, counts[2]);
        }

        private string BackupFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dmtool-restore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Full backups end in FBAK and log backups in LBAK; the text file is there to be left
            // out of the list.
            foreach (string name in new[] { "JMD_20261130_210000.LBAK", "JMD_20261201_030000.FBAK", "JMD_20261201_090000.LBAK", "JMD_20261202_030000.FBAK", "JMD_20261202_090000.LBAK", "notes.txt" })
                File.WriteAllBytes(Path.Combine(folder, name), new byte[1024]);
            return folder;
        }

        private async Task<UcRestoreDatabase> OpenFolder(string folder)
        {
            UcRestoreDatabase screen = dm.Open<UcRestoreDatabase>();
            await dm.Ui(async () =>
            {
                Field<TextBox>(screen, "txtBackupTargetPath").Text = folder;
                // Awaiting ReloadDatatable inside the UI call makes the grid filled before the
                // screen is returned.
                await (Task)Call(screen, "ReloadDatatable");
                return 0;
            });
            return screen;
        }

        [Fact]
        public async Task RestoreListStartsAtTheFirstFullBackupNewestFirst()
        {
            UcRestoreDatabase screen = await OpenFolder(BackupFolder());

            string[][] rows = dm.Ui(() => Field<DataGridView>(screen, "dgvBackupFileList").Rows.Cast<DataGridViewRow>()
                .Select(r => new[] { r.Cells["Name"].Value, r.Cells["CreationDate"].Value, r.Cells["Type"].Value, r.Cells["Size"].Value }.Select(Convert.ToString).ToArray()).ToArray());

            // The log backup older than the earliest full backup and the text file are not listed;
            // the remaining four run newest first.
            Assert.Equal(new[] { "JMD_20261202_090000.LBAK", "JMD_20261202_030000.FBAK", "JMD_20261201_090000.LBAK", "JMD_20261201_030000.FBAK" }, rows.Select(r => r[0]));
            Assert.Equal("2026-12-02 09:00:00", rows[0][1]);
            Assert.Equal(".LBAK", rows[0][2]);
            Assert.Equal("0", rows[0][3]);
        }

        [Fact]
        public async Task RestoreStopsWhenThePreRestoreCheckFailsWithItsMessage()
        {
            UcRestoreDatabase screen = await OpenFolder(BackupFolder());
            // Two new messages are expected: the confirmation question, answered with the
            // fixture's default OK, and then the error.
            int seen = dm.Ui(() => dm.Messages.Count);

            dm.Ui(() =>
            {
                DataGridView grid = Field<DataGridView>(screen, "dgvBackupFileList");
                // The first row, the newest log backup, is the target whose time the confirmation
                // question quotes.
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                Call(screen, "btnRestoreStart_Click", null, EventArgs.Empty);
                return 0;
            });
            dm.WaitUntil(() => dm.Messages.Count > seen + 1 && Field<Button>(screen, "btnRestoreStart").Enabled);

            Assert.Equal("2026-12-02 09:00:00 으로 복원합니다. 계속 하시겠습니까?", dm.Ui(() => dm.Messages[seen]));
            Assert.Equal("[joymdb] 데이터베이스 복원 도중 오류가 발생했습니다.", dm.LastMessage);
            string log = dm.Ui(() => Field<TextBox>(screen, "txtLogViewer").Text);
            Assert.Contains("데이터베이스 복구전 검사 도중 오류가 발생했습니다.", log);
            // The start-of-restore entry being absent shows the restore stopped at the pre-restore
            // check.
            Assert.DoesNotContain("[joymdb] 데이터베이스 복원 시작", log);
            Assert.True(dm.Ui(() => Field<Button>(screen, "btnDir").Enabled));
        }
    }
}
