/*
 * Drives three database screens of the running main window through their private click handlers
 * and checks how each finishes when its work fails: the message shown, the log box text and which
 * buttons are enabled again. Each step opens a tab through the shared fixture, calls the handler
 * by reflection on the UI thread, then polls until a new message has been kept and the screen's
 * own finished condition holds. The last step puts the backup screen by hand into the state a
 * passed check leaves before starting the backup.
 */
using DMTool.Tools;
using System;
using System.Windows.Forms;
using Xunit;
using static DMTool.Tests.DMToolFixture;

namespace DMTool.Tests
{
    /// <summary>
    /// Mono has no Windows service control and the DB login stays hidden, so each check ends in
    /// its screen's own error path: message shown, controls back on.
    /// </summary>
    public class DatabaseScreensTests
    {
        private readonly DMToolFixture dm = DMToolFixture.Instance;

        /// <summary>
        /// The message count is read before the handler runs, so a message from an earlier step
        /// cannot end the wait; LastMessage is read only once the count has grown and done reports
        /// true.
        /// </summary>
        private string Click(UserControl screen, string handler, Func<bool> done)
        {
            int seen = dm.Ui(() => dm.Messages.Count);
            dm.Ui(() => Call(screen, handler, null, EventArgs.Empty));
            dm.WaitUntil(() => dm.Messages.Count > seen && done());
            return dm.LastMessage;
        }

        [Fact]
        public void DatabaseChecksEndInTheirScreensErrorPath()
        {
            UcConnectionTest connectionTest = dm.Open<UcConnectionTest>();
            Button run = dm.Ui(() => Field<Button>(connectionTest, "btnServiceCheck"));
            Assert.Equal(new NotImplementedException().Message, Click(connectionTest, "btnServiceCheck_Click", () => run.Enabled));
            Assert.Equal("실행", dm.Ui(() => run.Text));
            Assert.Contains("Service Check to Status Start.", dm.Ui(() => Field<TextBox>(connectionTest, "txtLogViewer").Text));

            UcCheckDb checkDb = dm.Open<UcCheckDb>();
            Button check = dm.Ui(() => Field<Button>(checkDb, "btnCheckDb"));
            Assert.StartsWith("DB 로그인 정보는 암호화되어", Click(checkDb, "btnCheckDb_Click", () => check.Enabled));
            Assert.Contains("[joymdb] Database Check DB Error.", dm.Ui(() => Field<TextBox>(checkDb, "txtLogViewer").Text));

            UcBackupDatabase backup = dm.Open<UcBackupDatabase>();
            Button backupCheck = dm.Ui(() => Field<Button>(backup, "btnConnectionCheck"));
            Assert.Equal("데이터베이스 검사 도중 오류가 발생했습니다.", Click(backup, "btnCheckConnectionAndDb_Click", () => backupCheck.Enabled));
            Assert.Equal("백업가능 여부 : 불가능", dm.Ui(() => Field<Label>(backup, "lblBackupAvailable").Text));
            Assert.False(dm.Ui(() => Field<Button>(backup, "btnBackupStart").Enabled));

            // a backup that fails after a passed check (check button off) gives back check and folder
            dm.Ui(() => { backupCheck.Enabled = false; Field<TextBox>(backup, "txtBackupTargetPath").Text = System.IO.Path.GetTempPath(); return 0; });
            // Passing () => true leaves the wait to the message count alone, because the check
            // button was turned off above and the next assertion tests that it came back.
            Assert.StartsWith("DB 로그인 정보는 암호화되어", Click(backup, "btnBackupStart_Click", () => true));
            Assert.True(dm.Ui(() => backupCheck.Enabled && Field<Button>(backup, "btnDir").Enabled));
        }
    }
}
