/*
 * Tests the cloud backup download screen against a local S3-compatible object store and a billing
 * service whose paid flag SetPaid switches. The list, the unpaid notice and the charge flow are
 * checked on the tab in the main window; the pass-check error and the paid download use a new
 * screen in its own form, because the screen starts its list and pass check from its constructor
 * and only a new instance sees the changed state. Downloads run the private DownloadStart on the
 * UI thread, so its exceptions fault the awaited task.
 */
using Amazon.S3;
using DMTool.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TalriTia.Global;
using TalriTia.RestAPI;
using Xunit;
using static DMTool.Tests.DMToolFixture;

namespace DMTool.Tests
{
    public class ObjectStorageDownloadTests
    {
        private readonly DMToolFixture dm = DMToolFixture.Instance;

        private static void SetPaid(bool paid)
        {
            // The JSON is built by hand with the bool lower-cased, so the body carries true or
            // false rather than True or False.
            new SoaCall().WebApiCall("http://localhost:9093", RequestType.POST, "/stub/SetPaid", $"{{\"acctID\":\"sample01\",\"paid\":{paid.ToString().ToLower()}}}").Wait();
        }

        /// <summary>
        /// Waits for the screen's list and pass check, which its constructor starts.
        /// </summary>
        private void WaitLoaded(UcObjectStorageDownload screen)
        {
            // The VacsValidityInfo entry in the log is taken as the sign that loading has
            // finished.
            dm.WaitUntil(() => Field<TextBox>(screen, "txtLogViewer").Text.Contains("VacsValidityInfo"));
        }

        private Task Download(UcObjectStorageDownload screen, int row, string folder)
        {
            // Only the given row stays selected and the target folder is set before DownloadStart
            // is awaited, so an exception it throws faults the returned task.
            return dm.Ui(async () =>
            {
                DataGridView grid = Field<DataGridView>(screen, "dgvObjectStorageFileList");
                grid.ClearSelection();
                grid.Rows[row].Selected = true;
                Field<TextBox>(screen, "txtTargetPath").Text = folder;
                await (Task)Call(screen, "DownloadStart", grid.SelectedRows);
                return 0;
            });
        }

        [Fact]
        public void ListsCloudBackupsNewestFirstBehindTheUnpaidNotice()
        {
            UcObjectStorageDownload screen = dm.Open<UcObjectStorageDownload>();
            WaitLoaded(screen);

            string[][] rows = dm.Ui(() => Field<DataGridView>(screen, "dgvObjectStorageFileList").Rows.Cast<DataGridViewRow>()
                .Select(r => new[] { r.Cells["Name"].Value, r.Cells["Type"].Value, r.Cells["CreationDate"].Value, r.Cells["Length"].Value }.Select(Convert.ToString).ToArray()).ToArray());
            // Rows run newest first by the time in the name, with full and log backups mixed.
            Assert.Equal(new[] { "JMD_20261202_030000", "JMD_20261201_150000", "JMD_20261201_090000", "JMD_20261201_030000", "JMD_20261130_210000" }, rows.Select(r => r[0]));
            Assert.Equal(new[] { "FBAK", "LBAK", "LBAK", "FBAK", "LBAK" }, rows.Select(r => r[1]));
            Assert.Equal("2026-12-02 03:00:00", rows[0][2]);
            Assert.Equal("1.53", rows[0][3]);
            Assert.Equal("mirimex/A/JOYMDB/", dm.Ui(() => Field<TextBox>(screen, "txtPath").Text));

            Assert.True(dm.Ui(() => Field<Panel>(screen, "ChargeAuthPanel").Visible));
            Assert.True(dm.Ui(() => Field<Button>(screen, "btnOk").Visible));
            // the started window leaves the screen its designed size: rows show above the notice
            Assert.True(dm.Ui(() => Field<DataGridView>(screen, "dgvObjectStorageFileList").DisplayedRowCount(false)) >= 3);
            string notice = dm.Ui(() => Field<TextBox>(screen, "txtChargeNotice").Text);
            Assert.Contains("보유 충전금 : 30000원", notice);
            Assert.Contains("충전금 계좌번호 : 000-0000-0000", notice);
        }

        [Fact]
        public void PassCheckWithoutAnAnswerShowsItsErrorAndKeepsTheNotice()
        {
            // StoreInfo is changed in place on the shared configuration, so the finally block puts
            // the user id back for every later test.
            StoreInfoElement storeInfo = Config.Instance.configSection.StoreInfo;
            string userId = storeInfo.UserId;
            List<Exception> unhandled = new List<Exception>();
            ThreadExceptionEventHandler onUnhandled = (s, e) => unhandled.Add(e.Exception);
            int seen = dm.Ui(() => dm.Messages.Count);
            Form form = null;
            try
            {
                // the billing stand-in answers an unknown account with no body
                storeInfo.UserId = "nobody";
                UcObjectStorageDownload screen = dm.Ui(() =>
                {
                    // Exceptions left unhandled on the UI thread are collected rather than shown,
                    // so the test can assert that the screen handled the empty answer itself.
                    Application.ThreadException += onUnhandled;
                    UcObjectStorageDownload uc = new UcObjectStorageDownload { Dock = DockStyle.Fill };
                    form = new Form();
                    form.Controls.Add(uc);
                    form.Show();
                    return uc;
                });
                dm.WaitUntil(() => dm.Messages.Count > seen || unhandled.Count > 0);

                Assert.Empty(unhandled);
                // The runtime's null reference text is compared without its final period, so text
                // following it in the shown message still matches.
                Assert.StartsWith(new NullReferenceException().Message.TrimEnd('.'), dm.LastMessage);
                Assert.True(dm.Ui(() => Field<Panel>(screen, "ChargeAuthPanel").Visible));
                // The notice panel stays but its OK button is hidden, unlike on the loaded tab
                // where it shows.
                Assert.False(dm.Ui(() => Field<Button>(screen, "btnOk").Visible));
            }
            finally
            {
                storeInfo.UserId = userId;
                dm.Ui(() => { Application.ThreadException -= onUnhandled; form?.Close(); return 0; });
            }
        }

        [Fact]
        public void ChargeIsRefusedAndTheNoticeStays()
        {
            UcObjectStorageDownload screen = dm.Open<UcObjectStorageDownload>();
            WaitLoaded(screen);
            int seen = dm.Ui(() => dm.Messages.Count);
            // Yes lets the charge confirmation proceed; finally puts OK back so later tests keep
            // the default answer.
            dm.Answer = DialogResult.Yes;
            try
            {
                dm.Ui(() => { Field<Button>(screen, "btnOk").PerformClick(); return 0; });
                // Two messages are awaited: the charge confirmation first, then the refusal whose
                // text begins with a negative code.
                dm.WaitUntil(() => dm.Messages.Count > seen + 1);
            }
            finally
            {
                dm.Answer = DialogResult.OK;
            }

            Assert.Contains("10,000원이 차감됩니다", dm.Ui(() => dm.Messages[seen]));
            Assert.StartsWith("-100", dm.LastMessage);
            Assert.True(dm.Ui(() => Field<Panel>(screen, "ChargeAuthPanel").Visible));
        }

        [Fact]
        public async Task PaidDownloadOfALogBackupWritesItsWholeChain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dmtool-download-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SetPaid(true);
            Form form = null;
            try
            {
                UcObjectStorageDownload screen = dm.Ui(() =>
                {
                    UcObjectStorageDownload uc = new UcObjectStorageDownload { Dock = DockStyle.Fill };
                    form = new Form();
                    form.Controls.Add(uc);
                    form.Show();
                    return uc;
                });
                WaitLoaded(screen);
                // With the account paid, the notice panel is hidden.
                Assert.False(dm.Ui(() => Field<Panel>(screen, "ChargeAuthPanel").Visible));

                // a chain download that fails at its second file leaves no totals to the next one
                string failing = Path.Combine(folder, "failing");
                // A directory carrying the name of the chain's second file makes writing that file
                // fail.
                Directory.CreateDirectory(Path.Combine(failing, "JMD_20261201_090000.LBAK"));
                await Assert.ThrowsAnyAsync<Exception>(() => Download(screen, 1, failing));
                Directory.Delete(failing, true);

                // Row 1 is the newest log backup; its chain is the full backup below it and every
                // log backup between them, three files in all.
                await Download(screen, 1, folder);

                Assert.Equal(new[] { "JMD_20261201_030000.FBAK", "JMD_20261201_090000.LBAK", "JMD_20261201_150000.LBAK" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));
                // Each downloaded file is compared byte for byte with the object of the same name
                // in the bucket, read directly with the S3 client.
                using (AmazonS3Client s3 = new AmazonS3Client("test", "test", new AmazonS3Config { ServiceURL = "http://localhost:9000", ForcePathStyle = true }))
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        using (var obj = await s3.GetObjectAsync("mirimex", "A/JOYMDB/" + Path.GetFileName(file)))
                        using (MemoryStream expected = new MemoryStream())
                        {
                            obj.ResponseStream.CopyTo(expected);
                            Assert.Equal(expected.ToArray(), File.ReadAllBytes(file));
                        }
                    }
                }
                // Total progress ending at exactly 100 after the failed attempt shows that
                // attempt's totals were not carried over.
                Assert.Equal(100, dm.Ui(() => Field<ProgressBar>(screen, "TotalProgressBar").Value));
            }
            finally
            {
                SetPaid(false);
                dm.Ui(() => { form?.Close(); return 0; });
            }
        }

        [Fact]
        public async Task LogBackupWithoutAFullBackupBelowIsRefused()
        {
            UcObjectStorageDownload screen = dm.Open<UcObjectStorageDownload>();
            WaitLoaded(screen);
            string folder = Path.Combine(Path.GetTempPath(), "dmtool-download-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            // Row 4 is the oldest entry, a log backup with no full backup older than it in the
            // list, so the download is refused and the folder stays empty.
            Exception refused = await Assert.ThrowsAsync<Exception>(() => Download(screen, 4, folder));

            Assert.Equal("유효하지 않은 백업파일 입니다", refused.Message);
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
