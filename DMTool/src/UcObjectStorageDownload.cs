/*
 * Lets the user browse backup files in an object storage bucket and download a selected one to a
 * chosen folder, behind a paid-access check. At construction the grid's backing DataTable is built
 * and the bucket listing is loaded newest first. A web API call then decides whether the charge
 * panel over the lower part of the control stays up, and the Ok button can pay through a second
 * call. Downloading an LBAK row also fetches every following row up to the next FBAK row. Each
 * object's progress events drive a per-file bar and a total bar through two shared byte counters,
 * which DownloadStart resets when it ends.
 */
using System.Windows.Forms;
using DMTool.Helpers;
using TalriTia.Global;
using TalriTia.Utils;
using TalriTia.ObjectStorage;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using TalriTia.Logger;
using TalriTia.RestAPI;
using Newtonsoft.Json;
using System.Drawing;

namespace DMTool.Tools
{
    public partial class UcObjectStorageDownload : UserControl
    {
        /// <summary>
        /// Backs Instance with one shared control, created on first access of Instance; Lazy's
        /// default mode runs the factory once even under concurrent first access. The public
        /// constructor can still create further, separate instances.
        /// </summary>
        private static readonly Lazy<UcObjectStorageDownload> lazy = new Lazy<UcObjectStorageDownload>(() => new UcObjectStorageDownload());
        /// <summary>
        /// Per-file bar, created in the Load handler rather than in InitializeComponent, so
        /// SetProgressBar relies on Load having run first.
        /// </summary>
        private ProgressBar progressBar;
        /// <summary>
        /// Grid data source; GetObjectStorageFileList refills it and DownloadStart reads it back
        /// through the grid's cells.
        /// </summary>
        private DataTable dtObjectStorageFileList;
        private static Logger logger = Logger.Instance;
        /// <summary>
        /// Bytes of the current run's files that have finished, added by the progress callback when
        /// a file's transferred count reaches its total.
        /// </summary>
        private long TotalDownloadedSize;
        /// <summary>
        /// Bytes expected for the current run and the denominator of the total bar, taken from the
        /// hidden Size column in DownloadStart.
        /// </summary>
        private long TotalDownloadSize;
        /// <summary>
        /// Sum of the two balances from the auth reply, in whole units, which btnOk_Click compares
        /// with the 10,000 charge. It stays 0 if the validity check passed or the call failed.
        /// </summary>
        private int RemainAmt;
        private Config config = Config.Instance;
        private ProgressBar TotalProgressBar;

        /// <summary>
        /// One object to fetch: Name and Type build the local file name, and FullName is the
        /// storage key.
        /// </summary>
        public class DownloadItems
        {
            public string Name { get; set; }
            public string FullName { get; set; }
            public string Type { get; set; }
        }

        public static UcObjectStorageDownload Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        public UcObjectStorageDownload()
        {
            InitializeComponent();
            // InitControls is async void, so it runs only up to its first await that does not
            // complete at once and then returns; txtPath is set while the listing and auth check
            // may still be running.
            InitControls();
            var bucketNm = config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketName;
            var bucketPx = config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketPreFix;
            // For this one bucket name, compared case-insensitively, the displayed prefix gets the
            // upper-cased database name and a slash, e.g. prefix "bak/" and database "shop" show
            // as "<bucket>/bak/SHOP/".
            if ( bucketNm.Equals("mirimex", StringComparison.OrdinalIgnoreCase))
            {
                bucketPx = bucketPx + config.databaseInfo.DbName.ToUpper() + "/";
            }
            this.txtPath.Text = bucketNm + "/" + bucketPx;
        }

        /// <summary>
        /// Both bars are docked to fill their panels, and everything belonging to a running
        /// download is hidden until DownloadStart shows it. txtChargeNotice is made visible here
        /// although the designer hides it, so the notice shows whenever ChargeAuthPanel is up.
        /// </summary>
        private void UcObjectStorageDownload_Load(object sender, EventArgs e)
        {
            progressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Minimum = 0,
                Maximum = 100
            };

            progressBar.BringToFront();
            this.panelProgress.Controls.Add(progressBar);
            this.panelProgress.Visible = false;


            TotalProgressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Minimum = 0,
                Maximum = 100
            };

            TotalProgressBar.BringToFront();
            this.panelTotalProgress.Controls.Add(TotalProgressBar);
            this.panelTotalProgress.Visible = false;

            this.txtLogViewer.Multiline = true;
            this.txtLogViewer.ScrollBars = ScrollBars.Both;
            this.txtLogViewer.AcceptsReturn = true;
            this.txtLogViewer.AcceptsTab = true;
            this.txtLogViewer.WordWrap = true;

            this.txtLogViewer.Visible = false;
            this.txtLogViewer.ReadOnly = true;
            this.btnShowDetail.Visible = false;
            this.btnOk.Visible = false;
            this.txtChargeNotice.Visible = true;

            this.lblFileListTitle.Text = Config.Instance.configSection.StoreInfo.StoreName + " 백업파일 리스트";
        }

        /// <summary>
        /// This is async void and runs from the constructor. An exception from the pass check's web
        /// call or reply is shown in a message box, and the charge panel stays up.
        /// </summary>
        private async void InitControls()
        {
            // Size holds the raw byte count and Length the size in MB to two places, both as
            // strings; they share a caption, and Size is hidden below so only the MB value shows.
            dtObjectStorageFileList = new DataTable();
            dtObjectStorageFileList.Columns.AddRange(new DataColumn[] {
                new DataColumn{ ColumnName = "Name" , DataType = typeof(string) , Caption = "이름"},
                new DataColumn{ ColumnName = "FullName" , DataType = typeof(string) , Caption = "전체 이름"},
                new DataColumn{ ColumnName = "CreationDate" , DataType = typeof(string) , Caption = "만든 날짜"},
                new DataColumn{ ColumnName = "Type" , DataType = typeof(string) , Caption = "유형"},
                new DataColumn{ ColumnName = "Size" , DataType = typeof(string) , Caption = "크기(MB)"},
                new DataColumn{ ColumnName = "Length" , DataType = typeof(string) , Caption = "크기(MB)"},
                new DataColumn{ ColumnName = "LastWriteTime" , DataType = typeof(string) , Caption = "업로드 날짜"},
            });

            dgvObjectStorageFileList.DataSource = dtObjectStorageFileList;

            foreach (DataGridViewColumn dc in dgvObjectStorageFileList.Columns)
            {
                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                dc.ReadOnly = true;
                dc.HeaderText = dtObjectStorageFileList.Columns[dc.HeaderText].Caption;

                // Contains matches by substring, so any column whose name includes FullName or
                // Size is hidden; with these columns that hides FullName and Size and leaves
                // Length visible.
                if (dc.Name.Contains("FullName"))
                {
                    dc.Visible = false;
                }

                if (dc.Name.Contains("Size"))
                {
                    dc.Visible = false;
                }
            }

            dgvObjectStorageFileList.AllowUserToAddRows = false;
            dgvObjectStorageFileList.RowHeadersVisible = false;
            dgvObjectStorageFileList.BackgroundColor = Color.White;
            dgvObjectStorageFileList.AutoResizeColumns();
            dgvObjectStorageFileList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvObjectStorageFileList.AllowUserToResizeRows = false;
            dgvObjectStorageFileList.Visible = true;
            dgvObjectStorageFileList.MultiSelect = false;

            // The listing finishes before the panel is shown and the auth call made; its own
            // errors are caught inside it and do not stop the check.
            await GetObjectStorageFileList();

            // Shown by default; only a still-valid period or a successful charge hides it.
            ChargeAuthPanel.Visible = true;

            try
            {
                var resText = await new SoaCall().WebApiCall(Config.Instance.AlimtalkUrl, RequestType.POST, $"/AdditionalService/v1/CloudBakFileDownloadAuth", Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    acctID = config.configSection.StoreInfo.UserId,
                    pwd = config.configSection.StoreInfo.UserPw
                }), "application/json");

                VacsAuthResponse response = JsonConvert.DeserializeObject<VacsAuthResponse>(resText);
                // A validity date later than the local clock means an earlier charge is still in
                // force, so the panel is dropped and no balance is read.
                if (DateTime.Now < response.body.VacsValidityInfo.VALIDITY_DATE)
                {
                    ChargeAuthPanel.Visible = false;
                }
                else
                {
                    // Convert.ToInt32 rounds the decimal sum to the nearest integer with halves to
                    // even, e.g. 12,345.5 gives 12,346 and 10,000.5 gives 10,000; a sum beyond int
                    // range throws into the catch below.
                    RemainAmt = Convert.ToInt32(response.body.VacsInfo.IN_ACCT_REMAIN_AMT + response.body.VacsInfo.VCASH_ACCT_REMAIN_AMT);

                    btnOk.Visible = true;
                    this.txtChargeNotice.Text = "*클라우드 다운로드(유료) 서비스 안내 \r\n" +
                        "클라우드 서버에 업로드 / 다운로드 시 실제 과금이 발생되는 서비스로 \r\n" +
                        "현재 엔조이소프트에서 비용을 부담하고 있습니다. \r\n" +
                        "따라서 매장 서비스 이용 시 유료로 진행됨을 양해부탁드립니다.\r\n" +
                        "비용이 차감된 이후 24시간 동안은 마음껏 이용하실 수 있습니다.\r\n" +
                        "\r\n" +
                        "차감 계좌 : evrora 충전금계좌\r\n" +
                        "차감 비용 : 건당 10,000원 \r\n" +
                        "\r\n" +
                        $"보유 충전금 : {RemainAmt.ToString()}원\r\n" +
                        $"충전금 계좌번호 : {response.body.VacsInfo.IN_ACCT_NO}";
                }


                // The whole reply, indented, goes to the logger and the hidden log box, and only
                // when the call and parsing above succeeded.
                SetLogViewer(LogLevel.INFO, JsonConvert.SerializeObject(response, Formatting.Indented));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.Message}", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// txtTargetPath receives the chosen folder, and DownloadStart reads it for every target
        /// path. The completion box shows only when DownloadStart returns without throwing;
        /// otherwise the exception and its stack trace are shown.
        /// </summary>
        private async void btnDownloadStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvObjectStorageFileList.SelectedRows.Count < 1)
                {
                    MessageBox.Show("파일을 선택하세요.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                using (var dialog = new FolderBrowserDialog())
                {
                    dialog.ShowNewFolderButton = true;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        txtTargetPath.Text = dialog.SelectedPath;
                        await DownloadStart(dgvObjectStorageFileList.SelectedRows);
                        MessageBox.Show("파일 다운로드가 완료되었습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        TotalDownloadedSize = 0;
                        TotalDownloadSize = 0;
                    }
                }

                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            
        }

        /// <summary>
        /// Charges only when the balance is strictly above 10,000; below it the shortage message
        /// shows, and exactly 10,000 reaches the generic error branch. A successful charge reply
        /// hides the panel, and otherwise the result code and message are shown with the panel left
        /// up.
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            if ( RemainAmt > 10_000)
            {
                if (MessageBox.Show("충전금계좌에서 10,000원이 차감됩니다. \r\n이용하시겠습니까?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    var resText = await new SoaCall().WebApiCall(Config.Instance.AlimtalkUrl, RequestType.POST, $"/AdditionalService/v1/CloudBakFileDownloadCharge", Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        acctID = config.configSection.StoreInfo.UserId,
                        pwd = config.configSection.StoreInfo.UserPw
                    }), "application/json");
                    VacsAuthResponse response = JsonConvert.DeserializeObject<VacsAuthResponse>(resText);
                    if (response.header.IsSuccessful )
                    {
                        this.ChargeAuthPanel.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show($"{response.header.ResultCode.ToString()}\r\n{response.header.ResultMsg}", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else if ( RemainAmt < 10_000)
            {
                MessageBox.Show("충전금계좌의 잔액이 부족합니다.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("오류가 발생했습니다.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Shows the progress area and locks the grid and both buttons for the run; the finally
        /// block unlocks them and clears the byte counters even when an object fails.
        /// </summary>
        private async Task DownloadStart(DataGridViewSelectedRowCollection selectedRow)
        {
            if (!this.txtLogViewer.Visible)
            {
                this.txtLogViewer.Visible = true;
            }
            if (!this.panelProgress.Visible)
            {
                this.panelProgress.Visible = true;
            }
            if ( !this.panelTotalProgress.Visible )
            {
                this.panelTotalProgress.Visible = true;
            }
            if (!this.btnShowDetail.Visible)
            {
                this.btnShowDetail.Visible = true;
            }

            btnDownloadStart.Enabled = false;
            btnRefresh.Enabled = false;
            dgvObjectStorageFileList.Enabled = false;

            try
            {
                List<DownloadItems> downloadItems = new List<DownloadItems>();

                foreach (DataGridViewRow dgvrow in selectedRow)
                {
                    // Rows are sorted newest first, so an LBAK selection expands to itself and
                    // every later row up to and including the first FBAK below it. E.g. with rows
                    // 0 LBAK, 1 LBAK, 2 FBAK, 3 LBAK, selecting row 1 fetches rows 1 and 2, while
                    // row 3 has no FBAK after it.
                    if (dgvrow.Cells["Type"].Value.ToString() == "LBAK")
                    {
                        int toIndex = 0;
                        foreach (DataGridViewRow dgvrows in dgvObjectStorageFileList.Rows)
                        {
                            if (dgvrows.Cells["Type"].Value.ToString() == "FBAK" && dgvrows.Index > dgvrow.Index)
                            {
                                toIndex = dgvrows.Index;
                                break;
                            }
                        }

                        // 0 works as "not found" because a match needs an index above the selected
                        // row's, so any match is at least 1.
                        if (toIndex == 0)
                        {
                            throw new Exception("유효하지 않은 백업파일 입니다");
                        }

                        for (int i = dgvrow.Index; i <= toIndex; i++)
                        {
                            downloadItems.Add(new DownloadItems
                            {
                                Name = dgvObjectStorageFileList.Rows[i].Cells["Name"].Value.ToString(),
                                FullName = dgvObjectStorageFileList.Rows[i].Cells["FullName"].Value.ToString(),
                                Type = dgvObjectStorageFileList.Rows[i].Cells["Type"].Value.ToString()
                            });

                            // Adds each chain row's hidden byte count, so the total bar spans the
                            // whole chain.
                            TotalDownloadSize += Convert.ToInt64(dgvObjectStorageFileList.Rows[i].Cells["Size"].Value.ToString());
                        }
                    }
                    else
                    {
                        downloadItems.Add(new DownloadItems
                        {
                            Name = dgvrow.Cells["Name"].Value.ToString(),
                            FullName = dgvrow.Cells["FullName"].Value.ToString(),
                            Type = dgvrow.Cells["Type"].Value.ToString()
                        });

                        // A single file sets the total to its own size.
                        TotalDownloadSize = Convert.ToInt64(dgvrow.Cells["Size"].Value.ToString());
                    }

                    // Each item gets its own client and progress subscription, and each await
                    // finishes before the next item starts.
                    foreach (DownloadItems items in downloadItems)
                    {
                        SetLogViewer(LogLevel.INFO, $"Download Start ... {config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketName}/{items.FullName} ===> {Path.Combine(txtTargetPath.Text + @"/" + items.Name + "." + items.Type)}");
                        var s3Client = config.GetObjectStorageInstance();
                        s3Client.UploadProgressEvent += ObjectStorageProgressEventCallBack;
                        CancellationTokenSource cts = new CancellationTokenSource();
                        // Path.Combine receives one already-joined string, so the target is folder
                        // + "/" + Name + "." + Type; because Name stops at the first dot and Type
                        // starts after the last, a key ending in X.tar.gz is saved as X.gz.
                        await s3Client.DownloadObjectAsync(config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketName, Path.Combine(txtTargetPath.Text + @"/" + items.Name + "." + items.Type), items.FullName, cts.Token, 0);
                    }
                }
            }
            finally
            {
                btnDownloadStart.Enabled = true;
                btnRefresh.Enabled = true;
                dgvObjectStorageFileList.Enabled = true;
                // 실패한 다운로드의 합계가 다음 다운로드로 넘어가지 않도록
                TotalDownloadedSize = 0;
                TotalDownloadSize = 0;
            }
        }

        /// <summary>
        /// The per-file bar takes the library's percent, and the total bar uses the bytes of
        /// earlier files plus this file's transferred bytes. With files of 100 and 200 bytes, 50
        /// bytes into the second gives (100 + 50) / 300 * 100 = 50. A finished file is added only
        /// after the percentage is computed, so it is counted once.
        /// </summary>
        private void ObjectStorageProgressEventCallBack(object sender, S3ProgressArgs e)
        {
            SetLogViewer(LogLevel.INFO, $@"{e.PercentDone.ToString()} % Completed ({e.TransferredBytes.ToString()} / {e.TotalBytes.ToString()} Bytes)");
            SetProgressBar(e.PercentDone);

            var totalProgress = (int)Math.Round((Convert.ToDouble((TotalDownloadedSize + e.TransferredBytes)) / TotalDownloadSize) * 100);

            if (e.TransferredBytes == e.TotalBytes)
            {
                // TotalDownloadedSize and TotalDownloadSize are set back to 0 when DownloadStart
                // ends, whether or not the run succeeded.
                TotalDownloadedSize = TotalDownloadedSize + e.TotalBytes;
            }
            SetTotalProgressBar(totalProgress);
        }

        private void btnShowDetail_Click(object sender, EventArgs e)
        {
            this.txtLogViewer.Visible = !this.txtLogViewer.Visible;
        }

        /// <summary>
        /// Takes the key's last segment, drops everything from its first dot, splits on underscores
        /// and parses the last two parts joined as yyyyMMddHHmmss, so X_yyyyMMdd_HHmmss.bak yields
        /// "yyyy-MM-dd HH:mm:ss". A segment with no dot, fewer than two parts or other digits gives
        /// an empty string.
        /// </summary>
        private string GetCreationDate(string fileFullName)
        {
            string result = string.Empty;
            try
            {
                string[] temp = fileFullName.Split(new string[] { "/" }, StringSplitOptions.None);
                string[] strArray = temp[temp.Length - 1].Substring(0, temp[temp.Length - 1].IndexOf(".")).Split(new string[] { "_" }, StringSplitOptions.None);
                result = DateTime.ParseExact(strArray[strArray.Length - 2] + strArray[strArray.Length - 1], "yyyyMMddHHmmss", null).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// Last path segment up to its first dot, e.g. a/b/X_1.bak gives X_1; a segment without a
        /// dot makes Substring throw, so the result is empty.
        /// </summary>
        private string GetName(string fileFullName)
        {
            string result = string.Empty;
            try
            {
                string[] temp = fileFullName.Split(new string[] { "/" }, StringSplitOptions.None);

                result = temp[temp.Length - 1].Substring(0, temp[temp.Length - 1].IndexOf("."));
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Splits the whole key, so the result is the text after its last dot, and a key with no
        /// dot returns itself. This overload takes a string, so the parameterless this.GetType() in
        /// SetLogViewer still means object.GetType.
        /// </summary>
        private string GetType(string fileFullName)
        {
            string result = string.Empty;
            try
            {
                string[] temp = fileFullName.Split(new string[] { "." }, StringSplitOptions.None);
                result = temp[temp.Length - 1];
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Logs at the matching level with the runtime type name as prefix, and appends the bare
        /// message to the log box at any level through InvokeIfRequired, since the progress
        /// callback also calls this.
        /// </summary>
        private void SetLogViewer(LogLevel logLevel, string message)
        {
            if (logLevel == LogLevel.INFO)
            {
                logger.Info($"[{this.GetType().Name}] : {message}");
            }
            if (logLevel == LogLevel.WARN)
            {
                logger.Warn($"[{this.GetType().Name}] : {message}");
            }
            if (logLevel == LogLevel.ERROR)
            {
                logger.Error($"[{this.GetType().Name}] : {message}");
            }
            txtLogViewer.InvokeIfRequired(s => { s.AppendText(message + Environment.NewLine); });
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, so the
        /// value must stay between 0 and 100.
        /// </summary>
        private void SetProgressBar(int percent)
        {
            logger.Info(percent.ToString());
            progressBar.InvokeIfRequired(s => { s.Value = percent; });
        }
        /// <summary>
        /// The percentage comes from this control's byte counters, not from the library.
        /// </summary>
        private void SetTotalProgressBar(int percent)
        {
            logger.Info(percent.ToString());
            TotalProgressBar.InvokeIfRequired(s => { s.Value = percent; });
        }

        private async void btnRefresh_Click(object sender, EventArgs e)
        {
            await GetObjectStorageFileList();
        }


        /// <summary>
        /// The bucket check runs synchronously through AsyncHelpers.RunSync. Objects are then
        /// listed under the configured prefix as stored, without the database name the constructor
        /// adds to the displayed path, and sorted newest LastWriteTime first, the order
        /// DownloadStart's LBAK/FBAK scan relies on.
        /// </summary>
        private async Task GetObjectStorageFileList()
        {
            try
            {
                var s3Client = config.GetObjectStorageInstance();
                if (AsyncHelpers.RunSync(() => s3Client.IsExistsBucket(Config.Instance.databaseInfo.ObjectStorageConfig.ObjectStorageBucketName)))
                {
                    // A failed bucket check keeps the old rows, but an exception from the listing
                    // comes after this clear.
                    dtObjectStorageFileList.Clear();
                    var items = (await s3Client.ListObjectsAsync(config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketName, config.databaseInfo.ObjectStorageConfig.ObjectStorageBucketPreFix)).OrderByDescending(x => x.LastWriteTime).ToList();
                    foreach (var item in items)
                    {
                        // Zero-length objects never reach the grid.
                        if (item.Length > 0)
                        {
                            // Values follow the column order; Size gets the raw length and Length
                            // the MB figure, e.g. 5,242,880 bytes gives "5".
                            dtObjectStorageFileList.Rows.Add(GetName(item.Name), item.Name, GetCreationDate(item.Name), GetType(item.Name), item.Length, Math.Round(Convert.ToDouble(item.Length) / 1024 / 1024, 2).ToString(), item.LastWriteTime);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Bucket Connection Result : Failed", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetLogViewer(LogLevel.INFO, " Bucket Connection Result : Failed");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.Message}", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }


        /// <summary>
        /// Account record in the auth reply; only IN_ACCT_NO and the two remaining-amount fields
        /// are read.
        /// </summary>
        public class TBL_VACS_MATCH
        {
            public string STORE_KIND { get; set; }
            public string STORE_TYPE { get; set; }
            public long STORE_ID { get; set; }
            public string STORE_NAME { get; set; }
            public string IN_BANK_CD { get; set; }
            public string IN_ACCT_NO { get; set; }
            public string IN_ACCT_NAME { get; set; }
            public decimal IN_ACCT_REMAIN_AMT { get; set; }
            public string OUT_BANK_CD { get; set; }
            public string OUT_ACCT_NO { get; set; }
            public string OUT_ACCT_NAME { get; set; }
            public decimal OUT_ACCT_TOTAL_AMT { get; set; }
            public long VCASH_ACCT_NO { get; set; }
            public decimal VCASH_ACCT_REMAIN_AMT { get; set; }
        }

        /// <summary>
        /// Only VALIDITY_DATE is read, compared by InitControls with the local clock.
        /// </summary>
        public class TBL_VACS_VCASH_ACCOUNT_VALIDITY_DATE
        {
            public string ACCT_NO { get; set; }
            public string STORE_KIND { get; set; }
            public string STORE_TYPE { get; set; }
            public long STORE_ID { get; set; }
            public long TRAN_SEQ { get; set; }
            public DateTime VALIDITY_DATE { get; set; }
        }

        /// <summary>
        /// IsSuccessful decides whether btnOk_Click hides the panel; ResultCode and ResultMsg are
        /// shown on failure.
        /// </summary>
        public class VacsAuthHeader
        {
            public bool IsSuccessful { get; set; }
            public int ResultCode { get; set; }
            public string ResultMsg { get; set; }
        }

        public class VacsAuthBody
        {
            public TBL_VACS_MATCH VacsInfo { get; set; }
            public TBL_VACS_VCASH_ACCOUNT_VALIDITY_DATE VacsValidityInfo { get; set; }
        }

        /// <summary>
        /// Shape of both API replies; Json.NET maps reply keys to these names, falling back to a
        /// case-insensitive match, and a missing header or body stays null.
        /// </summary>
        public class VacsAuthResponse
        {
            public VacsAuthHeader header { get; set; }
            public VacsAuthBody body { get; set; }
           
        }
        

    }
}
