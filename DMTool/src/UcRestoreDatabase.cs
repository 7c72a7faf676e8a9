/*
 * Lists database backup files from a chosen folder and restores the configured database from the
 * selected file, reporting progress in a log box and a progress bar. Picking a folder fills a
 * DataTable bound to the grid, keeping files from the first full backup onward in name order and
 * showing them newest first. Starting a restore gathers the selected row plus the older rows down
 * to the nearest full backup, asks the user to confirm, runs ConnectionCheck, and only then calls
 * RestoreDatabase. The progressBar field is shared: ConnectionCheck swaps it for a marquee bar and
 * then for a fresh 0–100 bar that the manager's progress events fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using TalriTia.RestAPI;
using DMTool.Helpers;
using Newtonsoft.Json;

namespace DMTool.Tools
{
    public partial class UcRestoreDatabase : UserControl
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode builds the control once, on the first read
        /// of Instance; the constructor is still public, so other instances can also be created.
        /// </summary>
        private static readonly Lazy<UcRestoreDatabase> lazy = new Lazy<UcRestoreDatabase>(() => new UcRestoreDatabase());
        public static UcRestoreDatabase Instance => lazy.Value;

        /// <summary>
        /// One logger shared by all instances; SetLogViewer writes every message here as well as to
        /// the on-screen log.
        /// </summary>
        private static TalriTia.Logger.Logger logger = TalriTia.Logger.Logger.Instance;
        /// <summary>
        /// The database name is read from this config at each restore and check, so a later change
        /// to the config is picked up by the next click.
        /// </summary>
        TalriTia.Global.Config config;

        /// <summary>
        /// Replaced by ConnectionCheck, first with a marquee bar and then with a 0–100 bar;
        /// SetProgressBar writes to whichever instance is current.
        /// </summary>
        ProgressBar progressBar;

        /// <summary>
        /// Bound to dgvBackupFileList in InitControls; ReloadDatatable clears and refills it, and
        /// the grid follows through the binding.
        /// </summary>
        DataTable dtBackupFileList = null;

        /// <summary>
        /// InitializeComponent must run before InitControls, because InitControls binds and styles
        /// the designer-created grid.
        /// </summary>
        public UcRestoreDatabase()
        {
            config = TalriTia.Global.Config.Instance;

            this.InitializeComponent();
            this.InitControls();
        }

        /// <summary>
        /// Builds the first 0–100 progress bar inside the hidden panel, sets up the read-only log
        /// box, and loads the grid for whatever path the path box already holds.
        /// </summary>
        private async void UcRestoreDatabase_Load(object sender, EventArgs e)
        {
            // Create Progress Bar
            progressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Minimum = 0,
                Maximum = 100
            };

            progressBar.BringToFront();
            panelProgress.Controls.Add(progressBar);
            panelProgress.Visible = false;

            // Log Viewer
            txtLogViewer.Multiline = true;
            // The log box and the grid share the same location and size, so only one of them is
            // shown at a time; btnShowDetail_Click swaps them.
            txtLogViewer.ScrollBars = ScrollBars.Both;
            txtLogViewer.AcceptsReturn = true;
            txtLogViewer.AcceptsTab = true;
            txtLogViewer.WordWrap = true;
            txtLogViewer.Visible = false;
            txtLogViewer.ReadOnly = true;

            // Log Detail Show Button
            btnShowDetail.Visible = false;

            // If the path box is still empty, the reload leaves the grid unchanged.
            await ReloadDatatable();
        }

        private void InitControls()
        {
            // Every column holds a string, Size included, so sorting on it would compare text, not
            // numbers.
            dtBackupFileList = new DataTable();
            dtBackupFileList.Columns.AddRange
                (
                    new[]
                    {
                        new DataColumn()
                        {
                            ColumnName = "Name",
                            DataType = typeof(string),
                            Caption = "이름"
                        },
                        new DataColumn()
                        {
                            ColumnName = "FullName",
                            DataType = typeof(string),
                            Caption = "전체 이름"
                        },
                        new DataColumn()
                        {
                            ColumnName = "CreationDate",
                            DataType = typeof(string),
                            Caption = "만든 날자"
                        },
                        new DataColumn()
                        {
                            ColumnName = "Type",
                            DataType = typeof(string),
                            Caption = "유형"
                        },
                        new DataColumn()
                        {
                            ColumnName = "Size",
                            DataType = typeof(string),
                            Caption = "크기(GB)"
                        }
                    }
                );

            // Binding generates one grid column per DataColumn, and each is named after its
            // ColumnName, which the loop below and the restore code use for cell lookup.
            dgvBackupFileList.DataSource = dtBackupFileList;

            foreach (DataGridViewColumn column in dgvBackupFileList.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ReadOnly = true;
                // The generated header text starts out as the DataColumn name; it is used to find
                // that column and replaced with its Korean caption.
                column.HeaderText = dtBackupFileList.Columns[column.HeaderText].Caption;

                // FullName is hidden but stays bound, so the restore can still read the full path
                // from the row's cells.
                if (column.Name.Contains("FullName"))
                    column.Visible = false;
            }

            dgvBackupFileList.AllowUserToAddRows = false;
            dgvBackupFileList.RowHeadersVisible = false;
            dgvBackupFileList.BackgroundColor = System.Drawing.Color.White;
            dgvBackupFileList.AutoResizeColumns();
            // Columns are sized once to current content, then kept sized to all cells as rows
            // change.
            dgvBackupFileList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvBackupFileList.AllowUserToResizeRows = false;

            dgvBackupFileList.Visible = true;
        }

        /// <summary>
        /// Runs the whole restore on the UI thread with awaits; any exception thrown here or
        /// rethrown by ConnectionCheck lands in the catch below, which re-enables the buttons.
        /// </summary>
        private async void btnRestoreStart_Click(object sender, EventArgs e)
        {
            string DatabaseName = config.databaseInfo.DbName;

            try
            {

                // With MultiSelect off and full-row selection, at most one row can be selected, so
                // CurrentRow being null means nothing is picked.
                if (dgvBackupFileList.CurrentRow == null)
                {
                    MessageBox.Show("파일을 선택하세요.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (string.IsNullOrEmpty(DatabaseName))
                {
                    MessageBox.Show($"대상 데이터베이스{ DatabaseName }을(를) 찾을 수 없습니다. 관리자에게 문의하세요.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetLogViewer(TalriTia.Logger.LogLevel.Error, $"대상 데이터베이스 { DatabaseName }을(를) 찾을 수 없습니다. 관리자에게 문의하세요.");
                    return;
                }

                List<TalriTia.DatabaseManager.BackupFileInfo> backupFileInfoList = new List<TalriTia.DatabaseManager.BackupFileInfo>();

                // Walks the rows in display order, which ReloadDatatable sorts newest first, so
                // the rows after the selection are older files. Until something is collected, only
                // the selected row is taken; after that every row is added, and the walk stops
                // right after the first row of type .FBAK. Example: rows C.LOG (selected), B.DIFF,
                // A.FBAK give the list [C, B, A]; if the selected row is itself a .FBAK, the list
                // holds that row alone.
                foreach (DataGridViewRow row in dgvBackupFileList.Rows)
                {
                    if (backupFileInfoList.Count <= 0)
                    {
                        if (row.Selected)
                        {
                            backupFileInfoList.Add(new TalriTia.DatabaseManager.BackupFileInfo
                            {
                                Name = row.Cells["Name"].Value.ToString(),
                                FullName = row.Cells["FullName"].Value.ToString(),
                                CreationDate = row.Cells["CreationDate"].Value.ToString(),
                                Type = row.Cells["Type"].Value.ToString(),
                                Size = row.Cells["Size"].Value.ToString()
                            });
                        }
                    }
                    else
                    {
                        backupFileInfoList.Add(new TalriTia.DatabaseManager.BackupFileInfo
                        {
                            Name = row.Cells["Name"].Value.ToString(),
                            FullName = row.Cells["FullName"].Value.ToString(),
                            CreationDate = row.Cells["CreationDate"].Value.ToString(),
                            Type = row.Cells["Type"].Value.ToString(),
                            Size = row.Cells["Size"].Value.ToString()
                        });
                    }

                    if (backupFileInfoList.Count > 0)
                    {
                        if (row.Cells["Type"].Value.ToString() == ".FBAK")
                            break;
                    }
                }

                // Item 0 is always the selected row, so the confirmation shows the creation date
                // of the file the user picked.
                if (DialogResult.OK == MessageBox.Show(backupFileInfoList[0].CreationDate + " 으로 복원합니다. 계속 하시겠습니까?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
                {
                    // Locks the folder and start buttons so a second restore or a folder change
                    // cannot begin while this one runs.
                    btnRestoreStart.Enabled = false;
                    btnDir.Enabled = false;
                    panelProgress.Visible = true;
                    btnShowDetail.Visible = true;
                    // Calling the toggle directly hides the grid and shows the log box when the
                    // grid was visible.
                    btnShowDetail_Click(null, null);
                    txtLogViewer.Clear();

                    // Throws if any pre-check fails, which skips the restore and goes to the catch
                    // below.
                    await ConnectionCheck();

                    TalriTia.DatabaseManager.DatabaseManager dbm = new TalriTia.DatabaseManager.DatabaseManager();
                    // Server info messages, statement completions and restore progress are
                    // forwarded to the log box and progress bar while RestoreDatabase runs.
                    dbm.SqlInfoMessageEvent += new EventHandler<SqlInfoMessageEventArgs>(SqlInfoMessageEventCallBack);
                    dbm.StatementCompletedEvent += new EventHandler<StatementCompletedEventArgs>(StatementCompletedEventCallBack);
                    dbm.RestoreProgressEvent += new EventHandler<TalriTia.DatabaseManager.RestoreProgressEventArgs>(RestoreProgressEventCallBack);

                    SetLogViewer(TalriTia.Logger.LogLevel.Information, $"[{DatabaseName}] 데이터베이스 복원 시작");

                    // The list goes to the manager newest first, with the full backup last.
                    var sqlRes = await dbm.RestoreDatabase(DatabaseName, backupFileInfoList, true);

                    // The controls are reset here only when the restore succeeds.
                    if (sqlRes.IsSuccess)
                    {
                        MessageBox.Show($"[{DatabaseName}] 데이터베이스 복원 완료", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"[{DatabaseName}] 데이터베이스 복원 완료");

                        btnRestoreStart.Enabled = true;
                        btnDir.Enabled = true;
                        panelProgress.Visible = false;
                        btnShowDetail.Visible = false;
                    }
                }
            }
            catch (Exception)
            {
                // btnShowDetail is left visible, so the log box can still be shown after an error.
                btnRestoreStart.Enabled = true;
                btnDir.Enabled = true;
                panelProgress.Visible = false;

                MessageBox.Show($"[{DatabaseName}] 데이터베이스 복원 도중 오류가 발생했습니다.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);

                SetLogViewer(TalriTia.Logger.LogLevel.Error, $"[{DatabaseName}] 데이터베이스 복원 도중 오류가 발생했습니다.");
            }
        }

        /// <summary>
        /// Order of checks: SQL Server service running, target database state, local connection,
        /// remote connection through the web API. Any failure is logged, re-enables the buttons
        /// and is rethrown, so the restore does not start.
        /// </summary>
        private async Task ConnectionCheck()
        {
            // Read again here from config, independent of the caller's copy.
            string TargetDbName = config.databaseInfo.DbName;
            ServiceController svc = null;

            try
            {
                // Disposes the Load-time bar and installs an indeterminate marquee bar, because
                // the checks report no percentage.
                progressBar?.Dispose();
                progressBar = new ProgressBar
                {
                    Dock = DockStyle.Fill,
                    Style = ProgressBarStyle.Marquee,
                    MarqueeAnimationSpeed = 10
                };

                panelProgress.Controls.Clear();
                panelProgress.Controls.Add(progressBar);
                panelProgress.Visible = true;
                btnShowDetail.Visible = true;

                txtLogViewer.Visible = true;
                txtLogViewer.Clear();

                /*############################################ Check List ############################################*/
                /*1. SQL Server 서비스 실행 여부*/
                string serviceName = "MSSQLSERVER";
                // Seconds to wait for the service to reach Running.
                int waitingTime = 10;

                /*2. DB 생성 여부*/

                /*3. Database Connection Test*/
                int DbLocalTimeout = 15;
                // Connection timeouts in seconds: 15 for the local checks, 30 sent with the remote
                // check request.
                int DbRemoteTimeout = 30;
                /*############################################ Check List ############################################*/


                if (string.IsNullOrEmpty(TargetDbName))
                    throw new Exception("Database Name is Null or Empty.");


                /*############################################ Check List ############################################*/
                /*1. SQL Server 서비스 실행 여부*/
                svc = new ServiceController(serviceName);
                SetLogViewer(TalriTia.Logger.LogLevel.Information, "데이터베이스 복구전 검사를 시작합니다.");

                SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Service Check to Status Start. [Service Name : '{serviceName}']");

                ServiceControllerStatus currentStatus = svc.Status;

                SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Service Check to Status Success. [Service Name : '{serviceName}', Current Status : '{currentStatus.ToString()}']");

                // The status is read a second time before it is compared.
                currentStatus = svc.Status;
                if (currentStatus != ServiceControllerStatus.Running)
                {
                    SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Service status change Start.");

                    // Start only issues the start request; the wait below is what makes sure the
                    // service is really up.
                    svc.Start();

                    SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Service status change Success. ['{currentStatus.ToString()}' => '{ServiceControllerStatus.Running.ToString()}']");
                }

                // Waits up to waitingTime seconds; if the service is still not Running afterwards,
                // the check fails with an exception.
                svc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, waitingTime));
                if (svc.Status != ServiceControllerStatus.Running)
                    throw new Exception($"Service status change Error. [Waiting for the service state to change to '{ServiceControllerStatus.Running.ToString()}' timed out.]");

                /*2. DB 생성 여부*/
                await Task.Run(
                    async () =>
                    {
                        // Task.Run with an async lambda returns a task that finishes when the
                        // inner work does, so the await below waits for the query and surfaces its
                        // exceptions here. The state is only logged; only an exception from
                        // GetDatabaseState stops the sequence.
                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database State Check Start. [Connection DbName : master, Connection Timeout : {DbLocalTimeout.ToString()}]");

                        var dbInfo = await new TalriTia.DatabaseManager.DatabaseManager().GetDatabaseState(TargetDbName, DbLocalTimeout);

                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database State Check Success. [Id : {dbInfo.Database_id}, TargetDbName : '{dbInfo.Name}' state_desc : '{dbInfo.State_desc}', access_desc : '{dbInfo.User_access_desc}']");
                    });

                /*3. Database Connection Test*/
                await Task.Run(
                    async () =>
                    {
                        // The boolean result is written to the log; only an exception from the
                        // test stops the sequence.
                        var IsDbConnCheck = false;

                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database Connection Test (Local) start. [DbName : '{TargetDbName}', Connection Timeout : {DbLocalTimeout.ToString()}]");

                        IsDbConnCheck = await new TalriTia.DatabaseManager.DatabaseManager().DatabaseConnectionTest(TargetDbName, DbLocalTimeout);

                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database Connection Test (Local) Success. [result : {IsDbConnCheck.ToString()}]");
                    });

                await Task.Run(
                    async () =>
                    {
                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database Connection Test (Remote) start. [DbName : '{TargetDbName}', Connection Timeout : {DbRemoteTimeout.ToString()}]");

                        SoaCall soaCall = new SoaCall();
                        // Posts the external IP, port and remote timeout from config as JSON to
                        // the web API and reads the reply into a RemoteConnectionResponse.
                        RemoteConnectionResponse remoteConnectionResponse = JsonConvert.DeserializeObject<RemoteConnectionResponse>(
                            await soaCall.WebApiCall(
                                    "http://api-comm.example:8081",
                                    RequestType.POST,
                                    "/api/Center/CheckConnection",
                                     JsonConvert.SerializeObject(
                                         new RemoteConnectionRequest
                                         {
                                             IP = config.databaseInfo.ExternalIp,
                                             PORT = config.databaseInfo.ExternalPort,
                                             ConnTimeout = DbRemoteTimeout
                                         }
                                     )
                                )
                            );

                        // A reply whose header reports failure becomes an exception that carries
                        // the result code and message.
                        if (!remoteConnectionResponse.header.IsSuccessful)
                            throw new Exception($"Database Connection Test (Remote) Error. [result : {remoteConnectionResponse.header.IsSuccessful.ToString()}, {remoteConnectionResponse.header.ResultCode.ToString()}, {remoteConnectionResponse.header.ResultMsg.ToString()}]");

                        SetLogViewer(TalriTia.Logger.LogLevel.Information, $"Database Connection Test (Remote) Success. [result : {remoteConnectionResponse.header.IsSuccessful.ToString()}, {remoteConnectionResponse.header.ResultCode.ToString()}, {remoteConnectionResponse.header.ResultMsg.ToString()}]");
                    });
                /*############################################ Check List ############################################*/
                progressBar.Dispose();
                // Replaces the marquee with a 0–100 bar so RestoreProgressEventCallBack can show
                // percentages during the restore.
                progressBar = new ProgressBar
                {
                    Dock = DockStyle.Fill,
                    Minimum = 0,
                    Maximum = 100
                };
                panelProgress.Controls.Clear();
                panelProgress.Controls.Add(progressBar);
                SetLogViewer(TalriTia.Logger.LogLevel.Information, "복구전 데이터베이스 검사가 완료되었습니다.");
            }
            catch (Exception ex)
            {
                // Resets the controls here too, because the exception is rethrown and the restore
                // does not start.
                btnRestoreStart.Enabled = true;
                btnDir.Enabled = true;
                panelProgress.Visible = false;
                SetLogViewer(TalriTia.Logger.LogLevel.Error, $"[{TargetDbName}] Database Check DB Error. result : {ex.Message}, {ex.StackTrace}");
                SetLogViewer(TalriTia.Logger.LogLevel.Error, "데이터베이스 복구전 검사 도중 오류가 발생했습니다.");
                // Rethrowing keeps the original stack, so btnRestoreStart_Click's catch shows its
                // error box and the restore is skipped.
                throw;
            }
            finally
            {
                // Disposed whether the checks pass or fail; it stays null if the failure happened
                // before it was created.
                svc?.Dispose();
            }
        }

        private void RestoreProgressEventCallBack(object sender, TalriTia.DatabaseManager.RestoreProgressEventArgs e)
        {
            // If the percentage has a fractional part, the int cast truncates it, so 99.7 shows as
            // 99.
            SetProgressBar((int)e.TotalCommandCompletedPercent);
        }

        /// <summary>
        /// Refills the grid from the folder in the path box; an empty path leaves it unchanged.
        /// </summary>
        private async Task ReloadDatatable()
        {
            if (!string.IsNullOrEmpty(txtBackupTargetPath.Text))
            {
                DirectoryInfo directoryInfoBase = new DirectoryInfo(txtBackupTargetPath.Text);

                #region DataTable
                dtBackupFileList.Clear();

                // Turns true at the first .FBAK in name order and stays true, so files whose names
                // sort before the first full backup are skipped. Example: names a.LOG, b.FBAK,
                // c.DIFF give rows b and c.
                bool IsFullBackupFound = false;

                // Uses the file search pattern from config, and orders by name so the full-backup
                // test above runs in name order.
                foreach (FileInfo file in directoryInfoBase.GetFiles(config.GetSearchPattern()).OrderBy(x => x.Name))
                {
                    // The comparison is an exact, case-sensitive match on the extension.
                    if (file.Extension == ".FBAK")
                        IsFullBackupFound = true;

                    if (IsFullBackupFound)
                    {
                        // Size is bytes divided by 1024 three times and rounded to two decimals:
                        // 1,610,612,736 bytes becomes "1.5".
                        dtBackupFileList.Rows.Add
                            (
                                file.Name,
                                file.FullName,
                                GetCreationDate(file.Name),
                                file.Extension,
                                (Math.Round(Convert.ToDouble(file.Length) / 1024 / 1024 / 1024, 2)).ToString()
                            );
                    }
                }

                // Newest first: the yyyy-MM-dd HH:mm:ss text from GetCreationDate sorts in time
                // order as a string.
                dgvBackupFileList.Sort(dgvBackupFileList.Columns["CreationDate"], System.ComponentModel.ListSortDirection.Descending);

                dgvBackupFileList.Visible = true;
                #endregion
            }
        }

        /// <summary>
        /// Opens the folder picker at the current path; only OK changes the path and reloads, while
        /// Cancel leaves the grid as it is.
        /// </summary>
        private async void btnDir_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtBackupTargetPath.Text;
                dialog.ShowNewFolderButton = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtBackupTargetPath.Text = dialog.SelectedPath;

                    await ReloadDatatable();
                }
            }
        }

        /// <summary>
        /// Swaps visibility between the log box and the grid, which occupy the same area.
        /// </summary>
        private void btnShowDetail_Click(object sender, EventArgs e)
        {
            txtLogViewer.Visible = !txtLogViewer.Visible;
            dgvBackupFileList.Visible = !dgvBackupFileList.Visible;
        }

        /// <summary>
        /// Wired to both DoubleClick and Enter on the path box; the body is empty, so neither event
        /// has any effect.
        /// </summary>
        private void txtBackupTargetPath_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the timestamp from the file name rather than from the file system, and returns an
        /// empty string when the name does not fit the expected pattern.
        /// </summary>
        private string GetCreationDate(string fileFullName)
        {
            string creationDate = string.Empty;

            try
            {
                string[] tmp1 = fileFullName.Split(new string[] { "/" }, StringSplitOptions.None);
                // Takes the part after the last "/", cuts it at the first ".", and splits the rest
                // on "_". Example: name_yyyyMMdd_HHmmss.FBAK gives pieces "name", the date and the
                // time.
                string[] tmp2 = tmp1[tmp1.Length - 1].Substring(0, tmp1[tmp1.Length - 1].IndexOf(".") ).Split(new string[] { "_" }, StringSplitOptions.None);

                // Joins the last two pieces, parses them as yyyyMMddHHmmss, and formats the result
                // as yyyy-MM-dd HH:mm:ss.
                creationDate = (DateTime.ParseExact(tmp2[tmp2.Length - 2] + tmp2[tmp2.Length - 1], "yyyyMMddHHmmss", null)).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch { }

            // Stays empty when the name has no ".", has fewer than two "_" pieces, or does not
            // parse, because the catch swallows the error.
            return creationDate;
        }
        #region Methods
        /// <summary>
        /// 로그 메세지를 기록합니다.
        /// </summary>
        /// <param name="message"></param>
        private void SetLogViewer(TalriTia.Logger.LogLevel logLevel, string message)
        {
            // Information, Warning and Error also go to the logger with the class name as a
            // prefix; other levels reach only the on-screen log.
            if (logLevel == TalriTia.Logger.LogLevel.Information)
                logger.Info($"[{GetType().Name}] : {message}");
            if (logLevel == TalriTia.Logger.LogLevel.Warning)
                logger.Warn($"[{GetType().Name}] : {message}");
            if (logLevel == TalriTia.Logger.LogLevel.Error)
                logger.Error($"[{GetType().Name}] : {message}");

            // Routed through InvokeIfRequired because calls come from thread-pool work in
            // ConnectionCheck and from database manager events.
            txtLogViewer.InvokeIfRequired(s =>
            {
                s.AppendText($"{message}{Environment.NewLine}");
            });
        }

        /// <summary>
        /// Also shows the progress panel if it is hidden, and logs each value.
        /// </summary>
        private void SetProgressBar(int percent)
        {
            if (!panelProgress.Visible)
                panelProgress.Visible = true;

            logger.Info(percent.ToString());
            // ProgressBar.Value must lie between Minimum and Maximum, which is 0 to 100 for every
            // bar this control creates.
            progressBar.InvokeIfRequired(s =>
            {
                s.Value = percent;
            });
        }

        /// <summary>
        /// Copies each SQL Server info message raised during the restore into the log.
        /// </summary>
        private void SqlInfoMessageEventCallBack(object sender, SqlInfoMessageEventArgs e)
        {
            this.SetLogViewer(TalriTia.Logger.LogLevel.Information, e.Message.ToString());
        }

        private void StatementCompletedEventCallBack(object sender, StatementCompletedEventArgs e)
        {
            this.SetLogViewer(TalriTia.Logger.LogLevel.Information, "StatementCompleted !! : " + e.RecordCount.ToString());
            // The statement's record count is passed straight to SetProgressBar as the percentage.
            this.SetProgressBar(e.RecordCount);
        }
        #endregion
    }
}
