/*
 * A WinForms control that checks whether a SQL Server database can be reached and then runs a full
 * backup of it into a folder the user picks. The check handler runs its steps in order: Windows
 * service, database state, local connection, then a remote connection test through a web API. Only
 * when every step passes does it enable the backup button and replace the marquee bar with a 0–100
 * bar. The backup handler checks the folder and database name, subscribes to the database
 * manager's SQL info messages and awaits the backup. Every log line, including those server
 * messages, goes through SetLogViewer, which writes it to the logger and the on-screen box and
 * turns percent messages into SetProgressBar calls. Both handlers read the database name from the
 * shared Config instance and share the progressBar field.
 */
using TalriTia.Logger;
using TalriTia.RestAPI;
using DMTool.Helpers;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DatabaseManager = TalriTia.DatabaseManager;

namespace DMTool.Tools
{
    /// <summary>
    /// Hosts the check-then-backup workflow; besides the lazily created shared Instance, the public
    /// constructor lets callers create separate copies.
    /// </summary>
    public class UcBackupDatabase : UserControl
    {
        /// <summary>
        /// A single shared instance is created lazily on first access.
        /// </summary>
        public static UcBackupDatabase Instance => lazy.Value;
        /// <summary>
        /// Lazy&lt;T&gt; with the default mode runs the factory at most once, even if several
        /// threads touch Instance first at the same time.
        /// </summary>
        private static readonly Lazy<UcBackupDatabase> lazy = new Lazy<UcBackupDatabase>(() => new UcBackupDatabase());
        /// <summary>
        /// Shared logger used only by SetLogViewer, with the control's type name prefixed to every
        /// line.
        /// </summary>
        private static TalriTia.Logger.Logger logger = TalriTia.Logger.Logger.Instance;

        /// <summary>
        /// Supplies databaseInfo, whose DbName is used by both handlers and whose ExternalIp and
        /// ExternalPort feed the remote connection test.
        /// </summary>
        TalriTia.Global.Config config;
        /// <summary>
        /// Replaced several times at run time; the bar held here is the one hosted in panelProgress
        /// and the one SetProgressBar writes to.
        /// </summary>
        ProgressBar progressBar;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Button btnDir;
        private TextBox txtBackupTargetPath;
        private Label label2;
        private Button btnBackupStart;
        private Panel panelProgress;
        private TextBox txtLogViewer;
        private Button btnShowDetail;
        private Label lblBackupAvailable;
        private Button btnConnectionCheck;

        public UcBackupDatabase()
        {
            // The designer controls must exist before the Load handler configures them.
            InitializeComponent();
            this.config = TalriTia.Global.Config.Instance;
        }

        private async void UcBackupDatabase_Load(object sender, EventArgs e)
        {
            // The bar is created here but the panel stays hidden until a check or backup begins.
            this.progressBar = new ProgressBar()
            {
                Dock = DockStyle.Fill,
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 10,
            };

            this.progressBar.BringToFront();
            this.panelProgress.Controls.Add(this.progressBar);
            this.panelProgress.Visible = false;

            // 출력 TextBox
            this.txtLogViewer.Multiline = true;
            this.txtLogViewer.ScrollBars = ScrollBars.Both;
            this.txtLogViewer.AcceptsReturn = true;
            this.txtLogViewer.AcceptsTab = true;
            this.txtLogViewer.WordWrap = true;
            this.txtLogViewer.Visible = true;
            // Read-only text boxes are drawn with the control colour by default; a white
            // background keeps the log easy to read.
            this.txtLogViewer.ReadOnly = true;
            this.txtLogViewer.BackColor = System.Drawing.Color.White;

            // Backup stays disabled until a database check has succeeded.
            this.btnBackupStart.Enabled = false;
            // Both the check and the backup handler make this toggle visible when they start.
            this.btnShowDetail.Visible = false;
        }

        /// <summary>
        /// Checks run in a fixed order: service status, database state, local connection, then
        /// remote connection. The first failure stops the sequence and marks backup as impossible.
        /// Each step logs a start line and a success line, so the last "start" line without a
        /// matching success points to the failing step.
        /// </summary>
        private async void btnCheckConnectionAndDb_Click(object sender, EventArgs e)
        {
            // A marquee bar shows activity while the checks run, since they report no percentage.
            this.progressBar?.Dispose();
            this.progressBar = new ProgressBar()
            {
                Dock = DockStyle.Fill,
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 10,
            };

            // Clear the panel first so that only the current bar is ever hosted in it.
            this.panelProgress.Controls.Clear();
            this.panelProgress.Controls.Add(this.progressBar);
            this.panelProgress.Visible = true;
            // The label moves through three states: unknown (set in the designer), checking
            // (here), then possible or impossible.
            this.lblBackupAvailable.Text = "백업가능 여부 : 파악중";
            // Blocks a second check from starting while this async handler is suspended at an
            // await.
            this.btnConnectionCheck.Enabled = false;

            // Read before the try so the catch can put the name into its error log even when the
            // failure is the empty name itself.
            string TargetDbName = config.databaseInfo.DbName;
            // Declared outside the try so finally can dispose it; it stays null when the check
            // fails before the controller is created.
            ServiceController sc = null;
            try
            {
                this.btnShowDetail.Visible = true;
                this.txtLogViewer.Visible = true;
                this.txtLogViewer.Clear();

                string TargetServiceName = "MSSQLSERVER";
                // All three timeouts are in seconds; 10 here becomes TimeSpan(0, 0, 10) for the
                // service wait.
                int ServiceTimeout = 10;     // 10초   (서비스 상태변경 체크 타임초과 시간)
                int DbLocalTimeout = 15;     // 15초
                int DbRemoteTimeout = 30;     // 30초

                // Every later step needs the database name, so an empty or null name fails the
                // check at once.
                if (string.IsNullOrEmpty(TargetDbName))
                    throw new Exception("Database Name is Null or Empty.");

                // 서비스
                sc = new ServiceController(TargetServiceName);

                // 서비스상태 체크
                this.SetLogViewer(LogLevel.INFO, $"Service Check to Status Start. [Service Name : '{TargetServiceName}']");
                // Reading Status asks the service control manager for the current state; a service
                // name that does not exist throws InvalidOperationException here, which ends in
                // the catch.
                ServiceControllerStatus CurrentServiceStatus = sc.Status;
                this.SetLogViewer(LogLevel.INFO, $"Service Check to Status Success. [Service Name : '{TargetServiceName}', Current Status : '{CurrentServiceStatus.ToString()}']");

                // 1초 슬립
                await Task.Delay(1 * 1000);

                // 서비스상태 체크 (Running)
                CurrentServiceStatus = sc.Status;
                // Start the service only when it is not already running; waiting on an already
                // running service returns immediately.
                if (CurrentServiceStatus != ServiceControllerStatus.Running)
                {
                    this.SetLogViewer(LogLevel.INFO, $"Service status change Start.");
                    // Start only sends the start request; the wait below is what actually holds
                    // until the service reports Running.
                    sc.Start();
                    this.SetLogViewer(LogLevel.INFO, $"Service status change Success. ['{CurrentServiceStatus.ToString()}' => '{ServiceControllerStatus.Running.ToString()}']");
                }

                // 서비스 상태 변경여부 대기
                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, ServiceTimeout));

                // Status is read again after the wait, and any state other than Running fails the
                // check with a message naming the timeout.
                if (sc.Status != ServiceControllerStatus.Running)
                {
                    throw new Exception($"Service status change Error. [Waiting for the service state to change to '{ServiceControllerStatus.Running.ToString()}' timed out.]");
                }

                // 1초 슬립
                await Task.Delay(1 * 1000);

                // DB상태 체크
                await Task.Run(async () =>
                {
                    // Each Task.Run body is an async lambda, so the outer await waits for the
                    // inner task and rethrows its exceptions into this handler's catch.
                    this.SetLogViewer(LogLevel.INFO, $"Database State Check Start. [Connection DbName : master, Connection Timeout : {DbLocalTimeout}]");

                    // Asks for the target database's state with the 15-second timeout; the log
                    // line above says the connection goes to master.
                    DatabaseManager.Database dbInfo = await new DatabaseManager.DatabaseManager().GetDatabaseState(TargetDbName, DbLocalTimeout);

                    this.SetLogViewer(LogLevel.INFO, $"Database State Check Success. [Id : {dbInfo.Database_id}, TargetDbName : '{dbInfo.Name}' state_desc : '{dbInfo.State_desc}', access_desc : '{dbInfo.User_access_desc}']");
                });

                // 1초 슬립
                await Task.Delay(1 * 1000);

                // 로컬 DB 연결테스트
                await Task.Run(async () =>
                {
                    bool IsDbConnCheck = false;

                    this.SetLogViewer(LogLevel.INFO, $"Database Connection Test (Local) start. [DbName : '{TargetDbName}', Connection Timeout : {DbLocalTimeout}]");
                    // The DatabaseManager instance is created for this single call and is not
                    // kept.
                    IsDbConnCheck = await new DatabaseManager.DatabaseManager().DatabaseConnectionTest(TargetDbName, DbLocalTimeout);
                    this.SetLogViewer(LogLevel.INFO, $"Database Connection Test (Local) Success. [result : {IsDbConnCheck.ToString()}]");
                });

                // 1초 슬립
                await Task.Delay(1 * 1000);

                // 외부접속 DB 테스트
                await Task.Run(async () =>
                {
                    // The remote test asks the web API to connect to the configured external IP
                    // and port, with a 30-second connection timeout.
                    this.SetLogViewer(LogLevel.INFO, $"Database Connection Test (Remote) start. [DbName : '{TargetDbName}', Connection Timeout : {DbRemoteTimeout}]");

                    // The request body is the RemoteConnectionRequest serialized to JSON, and the
                    // response text is deserialized into RemoteConnectionResponse below.
                    SoaCall soaCall = new SoaCall();
                    string result = await soaCall.WebApiCall(baseAddress: "http://api-comm.example:8081",
                                                              reqeustType: RequestType.POST,
                                                              controllerName: "/api/Center/CheckConnection",
                                                              data: JsonConvert.SerializeObject(new RemoteConnectionRequest()
                                                              {
                                                                  IP = config.databaseInfo.ExternalIp,
                                                                  PORT = config.databaseInfo.ExternalPort,
                                                                  ConnTimeout = DbRemoteTimeout
                                                              }),
                                                              token_type: "application/json");
                    // A null response or a missing header makes the header access below throw, and
                    // that also ends in the catch as a failed check.
                    RemoteConnectionResponse response = JsonConvert.DeserializeObject<RemoteConnectionResponse>(result);

                    // A response whose header reports failure is turned into an exception, so the
                    // whole check counts as failed.
                    if (!response.header.IsSuccessful)
                    {
                        // The message carries the header's result code and text, so the server's
                        // reason appears in the error log.
                        throw new Exception($"Database Connection Test (Remote) Error. [result : {response.header.IsSuccessful.ToString()}, {response.header.ResultCode.ToString()}, {response.header.ResultMsg.ToString()}]");
                    }

                    this.SetLogViewer(LogLevel.INFO, $"Database Connection Test (Remote) Success. [result : {response.header.IsSuccessful.ToString()}, {response.header.ResultCode.ToString()}, {response.header.ResultMsg.ToString()}]");
                });


                // Swap the marquee bar for a 0–100 bar so that SetProgressBar can set percentage
                // values during the backup.
                this.progressBar.Dispose();
                this.progressBar = new ProgressBar()
                {
                    Dock = DockStyle.Fill,           
                    Minimum = 0, 
                    Maximum = 100,
                };

                // Clear and then Add so the panel hosts only the new percentage bar.
                this.panelProgress.Controls.Clear();
                this.panelProgress.Controls.Add(this.progressBar);

                // Backup becomes available only after every step above has finished without
                // throwing. The check button stays disabled on this path.
                this.btnBackupStart.Enabled = true;
                this.lblBackupAvailable.Text = "백업가능 여부 : 가능";
                // The message box is modal, so the completion log line is written only after the
                // user closes it.
                MessageBox.Show("데이터베이스 검사가 완료되었습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.SetLogViewer(LogLevel.INFO, "데이터베이스 검사가 완료되었습니다.");
            }
            catch (Exception ex)
            {
                // Only a failed check re-enables the check button, so the user can retry.
                this.btnConnectionCheck.Enabled = true;

                // The failure path also installs a 0–100 bar, so the progress bar is never left as
                // a marquee once a check ends.
                this.progressBar.Dispose();
                this.progressBar = new ProgressBar()
                {
                    Dock = DockStyle.Fill,           
                    Minimum = 0, 
                    Maximum = 100,
                };

                this.panelProgress.Controls.Clear();
                this.panelProgress.Controls.Add(this.progressBar);
                this.lblBackupAvailable.Text = "백업가능 여부 : 불가능";
                // The ERROR level sends this line, including the stack trace, to logger.Error as
                // well as to the text box.
                this.SetLogViewer(LogLevel.ERROR, $"[{TargetDbName}] Database Check DB Error. result : {ex.Message}, {ex.StackTrace}");
                MessageBox.Show("데이터베이스 검사 도중 오류가 발생했습니다.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs whether the check passed or failed; the null-conditional covers an
                // exception thrown before the controller was created.
                sc?.Dispose();
            }
        }

        /// <summary>
        /// Three preconditions are checked in order: the path is not empty, the folder exists, and
        /// the database name is set. Each failure shows a message and returns before any button or
        /// panel changes.
        /// </summary>
        private async void btnBackupStart_Click(object sender, EventArgs e)
        {

            try
            {
                if (string.IsNullOrEmpty(this.txtBackupTargetPath.Text))
                {
                    MessageBox.Show("'백업할 위치'을(를) 찾을 수 없습니다.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The path box is read-only and filled by the folder dialog, but the folder can
                // still vanish between picking it and starting, so existence is rechecked here.
                DirectoryInfo dir = new DirectoryInfo(this.txtBackupTargetPath.Text);
                if (!dir.Exists)
                {
                    MessageBox.Show($"'{this.txtBackupTargetPath.Text}'을(를) 찾을 수 없습니다. ", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                string TargetDbName = config.databaseInfo.DbName;
                if (string.IsNullOrEmpty(TargetDbName))
                {
                    MessageBox.Show("대상 데이터베이스을(를) 찾을 수 없습니다. 관리자에게 문의하세요.", "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                // These buttons are re-enabled together only on the success path. After an
                // exception the check and folder buttons come back, and the check must be rerun
                // to enable the backup again.
                this.btnBackupStart.Enabled = false;
                // The folder button is disabled so the target path cannot change while the backup
                // is running.
                this.btnDir.Enabled = false;
                this.txtLogViewer.Visible = true;
                this.txtLogViewer.Clear();
                this.panelProgress.Visible = true;
                this.btnShowDetail.Visible = true;

                this.SetLogViewer(LogLevel.INFO, $"========================= Backup Database Start =========================" + Environment.NewLine +
                                                 $"DataBase : {TargetDbName}" + Environment.NewLine +
                                                 $"Backup Target Path : {this.txtBackupTargetPath.Text}");

                // A new manager is created for each backup, so the subscription below belongs to
                // that instance and does not pile up across runs.
                DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();
                // Subscribe before starting the backup so the server's progress messages reach
                // SetLogViewer, which drives the progress bar.
                databaseManager.SqlInfoMessageEvent += SqlInfoMessageEventCallBack;

                // 60 * 20 = 1200 is passed as the last argument.
                await databaseManager.BackupDatabase(
                                                        DatabaseManager.BackupType.FullOverWirte,
                                                        TargetDbName,
                                                        DatabaseManager.Utils.GetBackupLogicalDeviceName(TargetDbName, DatabaseManager.BackupActionType.Database),
                                                        this.txtBackupTargetPath.Text,
                                                        "",
                                                        5,
                                                        (60 * 20)
                                                    );

                // Written only after the backup task completes; an exception skips this line and
                // goes straight to the catch.
                this.SetLogViewer(LogLevel.INFO, "========================= Backup Database End =========================");
                MessageBox.Show($"[{TargetDbName}] 데이터베이스 백업이 완료되었습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Both buttons come back together, so another backup can start without running the
                // check again.
                this.btnBackupStart.Enabled = true;
                this.btnDir.Enabled = true;
            }
            catch (Exception ex)
            {
                this.btnConnectionCheck.Enabled = true;
                this.btnDir.Enabled = true;
                // Unlike the check handler, this catch shows the exception only in a message box
                // and writes nothing through SetLogViewer.
                MessageBox.Show(ex.Message + " " + ex.StackTrace, "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user pick the backup folder; the read-only path box is filled only from here.
        /// </summary>
        private void btnDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog ofd = new FolderBrowserDialog())
            {
                // Opens the dialog at the currently chosen folder, if there is one.
                ofd.SelectedPath = this.txtBackupTargetPath.Text;
                ofd.ShowNewFolderButton = true;

                // Cancelling the dialog leaves the current path unchanged.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    this.txtBackupTargetPath.Text = ofd.SelectedPath;
                }
            }
        }

        private void btnShowDetail_Click(object sender, EventArgs e)
        {
            // Shows or hides the log text box; the log keeps collecting text while it is hidden.
            this.txtLogViewer.Visible = !(this.txtLogViewer.Visible);
        }

        /// <summary>
        /// Bound to both DoubleClick and Enter of the path box in InitializeComponent; its body is
        /// empty, so neither event does anything.
        /// </summary>
        private void txtBackupTargetPath_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes to the logger by level and always appends to the on-screen log. Levels other than
        /// INFO, WARN and ERROR reach only the text box. This method is called from Task.Run bodies
        /// and SQL info callbacks, which is why the text box is updated through InvokeIfRequired.
        /// </summary>
        private void SetLogViewer(LogLevel logLevel, string message)
        {
            // These are independent ifs, so at most one logger call matches, and each gets the
            // same type-name prefix.
            if (logLevel == LogLevel.INFO)
                logger.Info("[" + this.GetType().Name + "] : " + message);
            if (logLevel == LogLevel.WARN)
                logger.Warn("[" + this.GetType().Name + "] : " + message);
            if (logLevel == LogLevel.ERROR)
                logger.Error("[" + this.GetType().Name + "] : " + message);

            // Each message is appended followed by a newline, so a multi-line message such as the
            // backup header keeps its line breaks.
            this.txtLogViewer.InvokeIfRequired(s => {
                s.AppendText(message + Environment.NewLine);
            });

            // %처리
            if (message.Contains("퍼센트 처리되었습니다."))
            {
                // The marker text is 12 characters long, so messages of 13, 14 or 15 characters
                // leave 1, 2 or 3 leading characters, which are parsed as the percent. For
                // example, a 14-character message starting with "50" sets the bar to 50. Messages
                // of any other length are ignored, and leading characters that are not digits make
                // Convert.ToInt32 throw FormatException.
                if (message.Length == 13)
                    this.SetProgressBar(Convert.ToInt32(message.Substring(0, 1)));
                if (message.Length == 14)
                    this.SetProgressBar(Convert.ToInt32(message.Substring(0, 2)));
                if (message.Length == 15)
                    this.SetProgressBar(Convert.ToInt32(message.Substring(0, 3)));

            }
        }


        /// <summary>
        /// Runs from the backup's info-message callback, so the bar is updated through
        /// InvokeIfRequired rather than touched directly. By then the check step has replaced the
        /// marquee bar with a 0–100 bar, so percent is expected to fall in that range; a
        /// ProgressBar rejects a Value outside Minimum..Maximum with ArgumentOutOfRangeException.
        /// </summary>
        private void SetProgressBar(int percent)
        {
            // The panel is shown if it is hidden, so progress stays visible even when a percent
            // message arrives while the panel is hidden.
            if (!this.panelProgress.Visible)
            {
                this.panelProgress.Visible = true;
            }


            // Value must fall within the bar's 0–100 range, which the check step set up.
            this.progressBar.InvokeIfRequired(s => {
                s.Value = percent;
            });

        }

        /// <summary>
        /// Every SQL info message is logged at INFO, so the percent messages reach the progress
        /// parsing in SetLogViewer.
        /// </summary>
        private void SqlInfoMessageEventCallBack(object sender, SqlInfoMessageEventArgs e)
        {
            SetLogViewer(LogLevel.INFO, e.Message.ToString());
        }

        /// <summary>
        /// Logs the row count carried by a StatementCompletedEventArgs at INFO level.
        /// </summary>
        private void StatementCompletedEventCallBack(object sender, StatementCompletedEventArgs e)
        {

            SetLogViewer(LogLevel.INFO, "StatementCompleted !! : " + e.RecordCount.ToString());
        }

        /// <summary>
        /// Only the designer container is disposed here; base.Dispose releases the child controls,
        /// including the progress bar added to panelProgress at run time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events: Load, the click handlers for the check, backup,
        /// folder and detail buttons, and both DoubleClick and Enter on the path box. The path box
        /// is read-only and the log box starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnConnectionCheck = new System.Windows.Forms.Button();
            this.lblBackupAvailable = new System.Windows.Forms.Label();
            this.btnShowDetail = new System.Windows.Forms.Button();
            this.btnBackupStart = new System.Windows.Forms.Button();
            this.txtLogViewer = new System.Windows.Forms.TextBox();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.btnDir = new System.Windows.Forms.Button();
            this.txtBackupTargetPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.btnConnectionCheck);
            this.groupBox1.Controls.Add(this.lblBackupAvailable);
            this.groupBox1.Controls.Add(this.btnShowDetail);
            this.groupBox1.Controls.Add(this.btnBackupStart);
            this.groupBox1.Controls.Add(this.txtLogViewer);
            this.groupBox1.Controls.Add(this.panelProgress);
            this.groupBox1.Controls.Add(this.btnDir);
            this.groupBox1.Controls.Add(this.txtBackupTargetPath);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(0, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(698, 335);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "데이터베이스 백업";
            // 
            // btnConnectionCheck
            // 
            this.btnConnectionCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnectionCheck.Location = new System.Drawing.Point(474, 93);
            this.btnConnectionCheck.Name = "btnConnectionCheck";
            this.btnConnectionCheck.Size = new System.Drawing.Size(138, 23);
            this.btnConnectionCheck.TabIndex = 9;
            this.btnConnectionCheck.Text = "데이터베이스 검사";
            this.btnConnectionCheck.UseVisualStyleBackColor = true;
            this.btnConnectionCheck.Click += new System.EventHandler(this.btnCheckConnectionAndDb_Click);
            // 
            // lblBackupAvailable
            // 
            this.lblBackupAvailable.AutoSize = true;
            this.lblBackupAvailable.Font = new System.Drawing.Font("굴림", 9.75F);
            this.lblBackupAvailable.Location = new System.Drawing.Point(23, 97);
            this.lblBackupAvailable.Name = "lblBackupAvailable";
            this.lblBackupAvailable.Size = new System.Drawing.Size(140, 13);
            this.lblBackupAvailable.TabIndex = 8;
            this.lblBackupAvailable.Text = "백업가능 여부 : 미파악";
            // 
            // btnShowDetail
            // 
            this.btnShowDetail.Location = new System.Drawing.Point(6, 139);
            this.btnShowDetail.Name = "btnShowDetail";
            this.btnShowDetail.Size = new System.Drawing.Size(100, 20);
            this.btnShowDetail.TabIndex = 4;
            this.btnShowDetail.Text = "자세히 보기";
            this.btnShowDetail.UseVisualStyleBackColor = true;
            this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
            // 
            // btnBackupStart
            // 
            this.btnBackupStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackupStart.Location = new System.Drawing.Point(615, 93);
            this.btnBackupStart.Name = "btnBackupStart";
            this.btnBackupStart.Size = new System.Drawing.Size(75, 23);
            this.btnBackupStart.TabIndex = 3;
            this.btnBackupStart.Text = "백업시작";
            this.btnBackupStart.UseVisualStyleBackColor = true;
            this.btnBackupStart.Click += new System.EventHandler(this.btnBackupStart_Click);
            // 
            // txtLogViewer
            // 
            this.txtLogViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogViewer.Location = new System.Drawing.Point(7, 165);
            this.txtLogViewer.Multiline = true;
            this.txtLogViewer.Name = "txtLogViewer";
            this.txtLogViewer.Size = new System.Drawing.Size(683, 164);
            this.txtLogViewer.TabIndex = 7;
            this.txtLogViewer.Visible = false;
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.Location = new System.Drawing.Point(6, 122);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(684, 15);
            this.panelProgress.TabIndex = 6;
            // 
            // btnDir
            // 
            this.btnDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDir.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnDir.Location = new System.Drawing.Point(661, 65);
            this.btnDir.Name = "btnDir";
            this.btnDir.Size = new System.Drawing.Size(29, 21);
            this.btnDir.TabIndex = 2;
            this.btnDir.Text = "...";
            this.btnDir.UseVisualStyleBackColor = true;
            this.btnDir.Click += new System.EventHandler(this.btnDir_Click);
            // 
            // txtBackupTargetPath
            // 
            this.txtBackupTargetPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupTargetPath.Location = new System.Drawing.Point(113, 66);
            this.txtBackupTargetPath.Name = "txtBackupTargetPath";
            this.txtBackupTargetPath.ReadOnly = true;
            this.txtBackupTargetPath.Size = new System.Drawing.Size(542, 21);
            this.txtBackupTargetPath.TabIndex = 1;
            this.txtBackupTargetPath.DoubleClick += new System.EventHandler(this.txtBackupTargetPath_DoubleClick);
            this.txtBackupTargetPath.Enter += new System.EventHandler(this.txtBackupTargetPath_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.Location = new System.Drawing.Point(23, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "백업할 위치 :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UcBackupDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcBackupDatabase";
            this.Size = new System.Drawing.Size(698, 341);
            this.Load += new System.EventHandler(this.UcBackupDatabase_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
