/*
 * Runs a staged connection check from a Windows Forms user control. The stages are: make sure a
 * local Windows service is running, query the target database's state, try a local connection,
 * then ask a remote web API to test the configured external address. The Run handler parses three
 * timeouts and runs each stage on a worker task in fixed order, with two-second pauses between
 * stages. The first stage that throws stops the rest and lands in a single catch. SetLogViewer
 * takes every progress line and writes it to the shared logger and the log box, and the finally
 * block disposes the service controller and unlocks the inputs.
 */
using TalriTia.DatabaseManager;
using TalriTia.Global;
using TalriTia.RestAPI;
using DMTool.Helpers;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Diagnostics;
using TalriTia.Logger;
using System.Threading.Tasks;

namespace DMTool.Tools
{
    public partial class UcConnectionTest : UserControl
    {
        #region 멤버 변수
        /// <summary>
        /// Instance builds one control lazily on first access and returns that same object
        /// afterwards; the public constructor still allows separate instances.
        /// </summary>
        private static readonly Lazy<UcConnectionTest> lazy = new Lazy<UcConnectionTest>(() => new UcConnectionTest());
        private static Logger logger = Logger.Instance;

        public static UcConnectionTest Instance { get { return lazy.Value; } }

        /// <summary>
        /// DbName, ExternalIp and ExternalPort are read from this each time Run is clicked, not
        /// cached here.
        /// </summary>
        private Config config;

        /// <summary>
        /// Created in the Load handler, so it is null until the first Load.
        /// </summary>
        private ProgressBar progressBar;
        #endregion

        public UcConnectionTest()
        {
            // InitializeComponent must run before InitControls, which writes to the fields it
            // creates.
            InitializeComponent();
            config = Config.Instance;
            InitControls();
        }

        private void InitControls()
        {
            //Service Start Timeout
            this.txtServiceTimeout.Text = "10";

            //Database Connection Timeout (Local)
            this.txtDbLocalTestTimeout.Text = "15";

            //Database Connection Timeout (Remote)
            this.txtDbRemoteTestTimeout.Text = "30";


            //LogViewer
            this.txtLogViewer.Multiline = true;
            // Read-only multiline log; SetLogViewer appends to it while the user cannot type into
            // it.
            this.txtLogViewer.ScrollBars = ScrollBars.Both;
            this.txtLogViewer.AcceptsReturn = true;
            this.txtLogViewer.AcceptsTab = true;
            this.txtLogViewer.WordWrap = true;
            this.txtLogViewer.Visible = false;
            this.txtLogViewer.ReadOnly = true;

            // The detail toggle stays hidden until the first run shows it.
            this.btnShowDetail.Visible = false;
        }

        private void UcConnectionTest_Load(object sender, EventArgs e)
        {
            // ProgressBar 초기화
            progressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Style = ProgressBarStyle.Marquee,  // Marquee 스타일 설정
                MarqueeAnimationSpeed = 10  // 애니메이션 속도 설정
            };

            // ProgressBar를 상위 Control로 이동
            progressBar.BringToFront();

            // Panel에 ProgressBar 추가
            panelProgress.Controls.Add(progressBar);
            // Stays hidden until a run starts; the Run handler shows it and hides it again in
            // finally.
            panelProgress.Visible = false;  // 초기에 숨김
        }

        /// <summary>
        /// This is async void, so every failure must be caught here. Each stage awaits the previous
        /// one, so the stages run strictly in order. When all stages pass, the four
        /// Task.Delay(2000) calls add at least eight seconds on top of the checks.
        /// </summary>
        private async void btnServiceCheck_Click(object sender, EventArgs e)
        {
            // The service name is fixed in code, and ServiceController looks it up on the local
            // machine.
            string serviceName = "MSSQLSERVER";

            ServiceControllerStatus currentStatus;

            // Starts as null so finally can tell whether the controller was ever created; parse
            // and name errors happen before that point.
            ServiceController serviceController = null;

            int serviceTimeout;
            int DbLocalTimeout;
            string TargetDbName;
            int DbRemoteTimeout;

            try
            {
                btnServiceCheck.Enabled = false;
                btnServiceCheck.Text = "실행중";

                txtServiceTimeout.Enabled = false;
                txtDbLocalTestTimeout.Enabled = false;
                txtDbRemoteTestTimeout.Enabled = false;

                panelProgress.Visible = true;

                btnShowDetail.Visible = true;
                txtLogViewer.Visible = true;
                // Each run clears the previous output before logging.
                txtLogViewer.Clear();

                // The name is checked for null or empty only after the timeouts are parsed, so a
                // bad timeout is reported before a missing name.
                TargetDbName = config.databaseInfo.DbName;

                // 컨트롤에서 타임아웃 값 가져오기 (소수점은 반올림)
                serviceTimeout = System.Convert.ToInt32(System.Convert.ToDouble(txtServiceTimeout.Text, System.Globalization.CultureInfo.InvariantCulture));
                // Each box is parsed as a double with the invariant culture, so '.' is the
                // separator whatever the system locale. Convert.ToInt32 then rounds to the nearest
                // whole number, with ties going to the even number: "10.6" gives 11, "2.5" gives 2
                // and "3.5" gives 4. An empty box throws FormatException, which the outer catch
                // reports.
                DbLocalTimeout = System.Convert.ToInt32(System.Convert.ToDouble(txtDbLocalTestTimeout.Text, System.Globalization.CultureInfo.InvariantCulture));
                DbRemoteTimeout = System.Convert.ToInt32(System.Convert.ToDouble(txtDbRemoteTestTimeout.Text, System.Globalization.CultureInfo.InvariantCulture));

                // An empty name stops the run before the service is touched; the outer catch logs
                // it and shows the error box.
                if (string.IsNullOrEmpty(TargetDbName))
                {
                    throw new System.Exception("Database Name is Null or Empty.");
                }

                // Created on the UI thread and shared by the first two stages; finally disposes it
                // once the run ends.
                serviceController = new ServiceController(serviceName);

                // 서비스 상태 조회하여 표시
                await Task.Run(() =>
                {
                    try
                    {
                        SetLogViewer($"Service Check to Status Start. [Service Name : '{serviceName}']");

                        // This stage only reads and logs the status; nothing is changed yet.
                        currentStatus = serviceController.Status;

                        SetLogViewer($"Service Check to Status Success. [Service Name : '{serviceName}', Current Status : '{currentStatus.ToString()}']");
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                // The pauses between stages are fixed and do not depend on any timeout entered.
                await Task.Delay(2000);

                // 서비스 상태 확인 및 시작
                await Task.Run(() =>
                {
                    try
                    {
                        currentStatus = serviceController.Status;

                        // 서비스가 실행되지 않은 경우에만 시작
                        if (currentStatus != ServiceControllerStatus.Running)
                        {
                            SetLogViewer("Service status change Start.");

                            // Start is called only when the status just read is not Running. The
                            // log line after it uses that earlier status to show the transition.
                            serviceController.Start();
                            SetLogViewer($"Service status change Success. ['{currentStatus.ToString()}' => '{ServiceControllerStatus.Running.ToString()}']");
                        }

                        // 서비스 상태가 Running이 될 때까지 대기 (타임아웃 설정 가능)
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(serviceTimeout));

                        // 최종 상태 확인
                        if (serviceController.Status != ServiceControllerStatus.Running)
                        {
                            // WaitForStatus above blocks for up to serviceTimeout seconds (10 by
                            // default) and throws System.ServiceProcess.TimeoutException when the
                            // time runs out. This check adds its own message if the status read
                            // afterwards is still not Running. A service that is already running
                            // passes straight through.
                            throw new System.Exception($"Service status change Error. [Waiting for the service state to change to '{ServiceControllerStatus.Running.ToString()}' timed out.]");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                await Task.Delay(2000);


                await Task.Run(async () =>
                {
                    try
                    {
                        // The log text says master, but GetDatabaseState is passed TargetDbName
                        // and the local timeout; the fields of its result are only logged.
                        SetLogViewer($"Database State Check Start. [Connection DbName : master, Connection Timeout : {DbLocalTimeout}]");

                        DatabaseManager s = new DatabaseManager();

                        var result = await s.GetDatabaseState(TargetDbName, DbLocalTimeout);

                        SetLogViewer($"Database State Check Success. [Id : {result.Database_id}, TargetDbName : '{result.Name}' state_desc : '{result.State_desc}', access_desc : '{result.User_access_desc}']");
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                await Task.Delay(2000);

                // 로컬 데이터베이스 연결 테스트
                await Task.Run(async () =>
                {
                    // The connection test's return value is only logged. A false result does not
                    // stop the run; only an exception does.
                    var result = false;

                    try
                    {
                        SetLogViewer($"Database Connection Test (Local) start. [DbName : '{TargetDbName}', Connection Timeout : {DbLocalTimeout}]");

                        result = await new DatabaseManager().DatabaseConnectionTest(TargetDbName, DbLocalTimeout);

                        SetLogViewer($"Database Connection Test (Local) Success. [result : {result}]");
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                await Task.Delay(2000);

                // Remote Database 연결 테스트
                await Task.Run(async () =>
                {
                    // If deserialization returns null, reading header below throws a
                    // NullReferenceException, which is reported as a general error.
                    RemoteConnectionResponse Result;

                    try
                    {
                        SetLogViewer($"Database Connection Test (Remote) start. [DbName : '{TargetDbName}', Connection Timeout : {DbRemoteTimeout}]");

                        var s = new SoaCall();
                        // The base address and path are fixed here rather than read from config;
                        // the request is a POST.
                        var BaseUrl = "http://api-comm.example:8081";
                        RequestType Type = RequestType.POST;
                        var NodeUrl = "/api/Center/CheckConnection";

                        // IP and PORT come from config.databaseInfo, and ConnTimeout carries the
                        // rounded value of the remote timeout box.
                        RemoteConnectionRequest req = new RemoteConnectionRequest()
                        {
                            IP = config.databaseInfo.ExternalIp,
                            PORT = config.databaseInfo.ExternalPort,
                            ConnTimeout = DbRemoteTimeout
                        };

                        var reqBody = JsonConvert.SerializeObject(req);

                        // The body is the JSON form of the request; WebApiCall returns the
                        // response text, which is then deserialized into RemoteConnectionResponse.
                        var msg = await s.WebApiCall(BaseUrl, Type, NodeUrl, reqBody);

                        Result = JsonConvert.DeserializeObject<RemoteConnectionResponse>(msg);

                        // A reply with IsSuccessful false becomes an exception carrying its code
                        // and message, so the outer catch shows it. Only a successful reply logs a
                        // success line and lets the completion box appear.
                        if (Result.header.IsSuccessful == false)
                        {
                            throw new System.Exception($"Database Connection Test (Remote) Error. [result : {Result.header.IsSuccessful}, {Result.header.ResultCode}, {Result.header.ResultMsg}]");
                        }
                        else
                        {
                            SetLogViewer($"Database Connection Test (Remote) Success. [result : { Result.header.IsSuccessful}, {Result.header.ResultCode}, { Result.header.ResultMsg}]");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                // Reached only when every stage finished without throwing.
                MessageBox.Show($"[{TargetDbName}] 데이터베이스 연결 테스트가 완료되었습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Both lines are logged before the dialog opens, so they stay in the box after it
                // is dismissed.
                SetLogViewer("Error Message = " + ex.Message);
                SetLogViewer("Error StackTrace = " + ex.StackTrace);
                MessageBox.Show(ex.Message, "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Null-conditional because failures in parsing or in the name check happen before
                // the controller exists.
                serviceController?.Dispose();

                // Restores the idle state; the log box stays visible with this run's output.
                panelProgress.Visible = false;

                txtServiceTimeout.Enabled = true;
                txtDbLocalTestTimeout.Enabled = true;
                txtDbRemoteTestTimeout.Enabled = true;

                btnServiceCheck.Enabled = true;
                btnServiceCheck.Text = "실행";
            }
        }

        /// <summary>
        /// Log Viewer 설정
        /// </summary>
        /// <param name="message">로그 메시지</param>
        private void SetLogViewer(string message)
        {
            // Writes to the logger and then appends through InvokeIfRequired, because worker tasks
            // call this as well as the UI thread. A null message throws on ToString.
            logger.Info(message.ToString());

            this.txtLogViewer.InvokeIfRequired(s =>
            {
                s.AppendText(message + Environment.NewLine);
            });
        }

        private void SqlInfoMessageEventCallBack(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
        {
            // Formats an SQL info message as one more log line through SetLogViewer.
            SetLogViewer(e.Message.ToString());
        }

        private void txtServiceTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 숫자 또는 소수점만 허용
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                // Digits, control keys such as backspace, and '.' pass through; any other key is
                // swallowed.
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }

            // A second decimal point is rejected even though a single one is allowed. A fraction
            // is rounded to whole seconds when the check starts.
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike the other two filters, this one never sets Handled back to false.
        /// </summary>
        private void txtDbLocalTestTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 숫자 또는 소수점만 허용
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                // Swallows everything except digits, control keys and '.'; a second dot is then
                // blocked below.
                e.Handled = true;
            }

            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts digits, control keys and one '.'. The value is rounded when a run starts, so
        /// "30.4" runs with 30.
        /// </summary>
        private void txtDbRemoteTestTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 숫자 또는 소수점만 허용
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }

            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        private void btnShowDetail_Click(object sender, EventArgs e)
        {
            // Toggles only the log box's visibility; the log text is kept while it is hidden.
            this.txtLogViewer.Visible = !this.txtLogViewer.Visible;
        }
    }
}
