/*
 * Runs a database check for the configured database from a Windows Forms user control and shows
 * its progress in a log box. The constructor fills in default timeouts and hides the log. The Load
 * handler puts a marquee progress bar into a hidden panel. The Run handler locks the inputs,
 * parses the local timeout, runs DatabaseManager.CheckDb on a worker task and unlocks everything
 * in finally. SetLogViewer is the one sink for log text: the handler and the SQL info messages
 * raised during the check both feed it, and it writes to the shared logger and appends to the text
 * box.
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
using System.Data.SqlClient;

namespace DMTool.Tools
{
    public partial class UcCheckDb : UserControl
    {
        #region 멤버 변수
        /// <summary>
        /// Instance builds one control lazily on first access and returns that same object
        /// afterwards; the constructor stays public, so calling new gives a separate control with
        /// its own state.
        /// </summary>
        private static readonly Lazy<UcCheckDb> lazy = new Lazy<UcCheckDb>(() => new UcCheckDb());
        private static Logger logger = Logger.Instance;

        public static UcCheckDb Instance { get { return lazy.Value; } }

        /// <summary>
        /// The Run handler reads databaseInfo.DbName from this at click time rather than caching
        /// the name in the control.
        /// </summary>
        private Config config;

        /// <summary>
        /// Created in the Load handler, so it is null between construction and the first Load.
        /// </summary>
        private ProgressBar progressBar;
        #endregion

        public UcCheckDb()
        {
            // InitializeComponent must run first because InitControls writes to the control fields
            // it creates.
            InitializeComponent();
            config = Config.Instance;
            InitControls();
        }

        private void InitControls()
        {
            //Service Start Timeout
            this.lblServiceTimeout.Visible = false;
            this.txtServiceTimeout.Visible = false;
            this.txtServiceTimeout.Text = "10";

            //Database Connection Timeout (Local)
            this.txtDbLocalTestTimeout.Text = "15";

            //LogViewer
            this.txtLogViewer.Multiline = true;
            // Read-only multiline box with both scroll bars; ReadOnly blocks typing, while
            // AppendText from SetLogViewer still adds lines.
            this.txtLogViewer.ScrollBars = ScrollBars.Both;
            this.txtLogViewer.AcceptsReturn = true;
            this.txtLogViewer.AcceptsTab = true;
            this.txtLogViewer.WordWrap = true;
            this.txtLogViewer.Visible = false;
            this.txtLogViewer.ReadOnly = true;

            // The detail toggle stays hidden until the first run shows it, and nothing hides it
            // again afterwards.
            this.btnShowDetail.Visible = false;
        }

        private void UcCheckDb_Load(object sender, EventArgs e)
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
            // Stays hidden until a run starts; btnCheckDb_Click shows it and its finally block
            // hides it, so the marquee is visible only while a check is in progress.
            panelProgress.Visible = false;  // 초기에 숨김
        }

        /// <summary>
        /// This is async void and nothing awaits it, so every exception has to be caught inside.
        /// The controls are locked first, the worker task is awaited, and finally restores them
        /// whether the check returned true, returned false or threw.
        /// </summary>
        private async void btnCheckDb_Click(object sender, EventArgs e)
        {
            int DbLocalTimeout;
            // Read before the try so the outer catch can put the name in its log line.
            string TargetDbName = config.databaseInfo.DbName;

            try
            {
                btnCheckDb.Enabled = false;
                btnCheckDb.Text = "실행중";

                txtServiceTimeout.Enabled = false;
                txtDbLocalTestTimeout.Enabled = false;

                panelProgress.Visible = true;

                btnShowDetail.Visible = true;
                txtLogViewer.Visible = true;

                // 컨트롤에서 타임아웃 값 가져오기
                DbLocalTimeout = System.Convert.ToInt32(txtDbLocalTestTimeout.Text);

                // DbLocalTimeout is parsed on the UI thread before this task starts. "15" gives
                // 15, but an empty box or "1.5" (the key filter accepts one dot) makes
                // Convert.ToInt32 throw FormatException, so the outer catch reports it and CheckDb
                // is never called. The check runs on a pool thread so the UI and the marquee stay
                // responsive.
                await Task.Run(async () =>
                {
                    var isSuccess = false;

                    try
                    {
                        SetLogViewer($"[{TargetDbName}] Database Check DB start. DbName : {TargetDbName}, Connection Timeout : {DbLocalTimeout} ");

                        DatabaseManager s = new DatabaseManager();
                        // Subscribed before CheckDb so each SQL info message raised during the
                        // check is appended to the log as it arrives.
                        s.SqlInfoMessageEvent += new EventHandler<SqlInfoMessageEventArgs>(SqlInfoMessageEventCallBack);
                        // The returned flag is only logged. A false result still reaches the
                        // completion box below, so that box means the check finished, not that it
                        // passed.
                        isSuccess = await s.CheckDb(TargetDbName, DbLocalTimeout);

                        SetLogViewer($"[{TargetDbName}] Database Check DB End. result : {isSuccess}");
                    }
                    catch (Exception ex)
                    {
                        // isSuccess is normally still false here because the assignment is skipped
                        // when CheckDb throws; the rethrow faults the awaited task so the outer
                        // catch shows the error.
                        SetLogViewer($"[{TargetDbName}] Database Check DB Error. result : {isSuccess}");
                        throw ex;
                    }
                });

                // This runs back on the UI thread after the await, and the dialog and the finally
                // block rely on that.
                MessageBox.Show("데이터베이스 검사가 완료되었습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The message and stack trace go to both the logger and the visible log box before
                // the dialog opens.
                SetLogViewer($"[{TargetDbName}] Database Check DB Error. result : {ex.Message}, {ex.StackTrace}");
                MessageBox.Show(ex.Message, "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the idle state. The log box and the detail button stay visible and the
                // log is not cleared, so the next run appends below the previous output.
                panelProgress.Visible = false;

                txtServiceTimeout.Enabled = true;
                txtDbLocalTestTimeout.Enabled = true;

                btnCheckDb.Enabled = true;
                btnCheckDb.Text = "실행";
            }
        }

        /// <summary>
        /// Log Viewer 설정
        /// </summary>
        /// <param name="message">로그 메시지</param>
        private void SetLogViewer(string message)
        {
            // Writes to the shared logger first and then appends to the text box. It is called
            // from the UI thread and from worker tasks, so the append goes through
            // InvokeIfRequired. A null message throws on ToString before either write.
            logger.Info(message.ToString());

            this.txtLogViewer.InvokeIfRequired(s =>
            {
                s.AppendText(message + Environment.NewLine);
            });
        }

        private void SqlInfoMessageEventCallBack(object sender, SqlInfoMessageEventArgs e)
        {
            // Sends each SQL info message text down the same log path as the handler's own lines.
            SetLogViewer(e.Message.ToString());
        }

        private void txtServiceTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 숫자 또는 소수점만 허용
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                // Control characters such as backspace, digits and '.' pass through; any other key
                // is swallowed by setting Handled.
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }

            // The whole current text is checked, so with "1.5" in the box a new '.' is dropped
            // even when the existing dot is selected for replacement.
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
                e.Handled = true;
            }

            // Same one-dot rule: with "2." in the box, another '.' is swallowed.
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as txtServiceTimeout_KeyPress: only digits, control keys and at most one '.'
        /// reach the box.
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
            // Toggles only the log box; the button's own visibility and text are left unchanged.
            this.txtLogViewer.Visible = !this.txtLogViewer.Visible;
        }
    }
}
