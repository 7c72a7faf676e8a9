/*
 * Lists the SQL Server ERRORLOG files of a fixed folder in the upper grid and, when the button is
 * clicked, scans the selected files for login-failure lines and shows failure counts per address
 * and user in the lower grid. The constructor builds both DataTables and fills the file list. The
 * Load handler later puts a marquee progress bar into its panel, which the analysis shows while it
 * runs. Each selected file is read on its own thread-pool task, and all tasks add into one shared
 * concurrent dictionary. Only after every task has finished are the totals copied into the table.
 */
using TalriTia.Global;
using TalriTia.Logger;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DMTool.Tools
{
    public partial class UcReadErrorlog : UserControl
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public UcReadErrorlog()
        {
            // InitControls binds the grids that InitializeComponent creates, so it must run after
            // it.
            InitializeComponent();
            InitControls();
        }

        /// <summary>
        /// 싱글톤
        /// </summary>
        private static readonly Lazy<UcReadErrorlog> lazy = new Lazy<UcReadErrorlog>(() => new UcReadErrorlog());
        /// <summary>
        /// The single shared instance is created on first access. The public constructor can still
        /// make further instances.
        /// </summary>
        public static UcReadErrorlog Instance => lazy.Value;

        /// <summary>
        /// 로그 객체
        /// </summary>
        private static Logger logger = Logger.Instance;

        /// <summary>
        /// Bound to dgvConnectionFailedLog and refilled on each analysis run.
        /// </summary>
        private DataTable dtConnectionFailedLog;
        private DataTable dtSqlLogFileList;
        /// <summary>
        /// Created in the Load handler rather than the constructor, so RunAnalysSqlLogFile relies
        /// on Load having run first.
        /// </summary>
        private ProgressBar progressBar;


        /// <summary>
        /// 전역 설정
        /// </summary>
        Config config = Config.Instance;

        private void UcReadErrorlog_Load(object sender, EventArgs e)
        {
            progressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 10
            };
            progressBar.BringToFront();
            panelProgress.Controls.Add(progressBar);
            // Hidden until an analysis starts, and hidden again when it ends.
            panelProgress.Visible = false;
        }

        /// <summary>
        /// 컨트롤 초기화
        /// </summary>
        private async void InitControls()
        {
            dtConnectionFailedLog = new DataTable();
            dtConnectionFailedLog.Columns.AddRange(new DataColumn[] {
                    new DataColumn("IpAddress", typeof(string)),
                    new DataColumn("ConnectionFailedUserName", typeof(string)),
                    new DataColumn("ConnectionFailedCount", typeof(string))
           });
            dgvConnectionFailedLog.DataSource = dtConnectionFailedLog;
            dgvConnectionFailedLog.AllowUserToAddRows = false;
            dgvConnectionFailedLog.RowHeadersVisible = false;
            dgvConnectionFailedLog.BackgroundColor = Color.White;
            dgvConnectionFailedLog.AutoResizeColumns();
            dgvConnectionFailedLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvConnectionFailedLog.AllowUserToResizeRows = false;
            dgvConnectionFailedLog.Visible = true;
            // Overrides the designer's false; this grid only displays results.
            dgvConnectionFailedLog.MultiSelect = true;

            dtSqlLogFileList = new DataTable();
            dtSqlLogFileList.Columns.AddRange(new DataColumn[] {
                    new DataColumn("Name", typeof(string)),
                    new DataColumn("CreationTime", typeof(string)),
                    new DataColumn("Size", typeof(string)),
                    new DataColumn("LastWriteTime", typeof(DateTime)),
                    new DataColumn("FullName", typeof(string)),
           });
            dgvSqlLogFileList.DataSource = dtSqlLogFileList;
            dgvSqlLogFileList.AllowUserToAddRows = false;
            dgvSqlLogFileList.RowHeadersVisible = false;
            dgvSqlLogFileList.BackgroundColor = Color.White;
            dgvSqlLogFileList.AutoResizeColumns();
            dgvSqlLogFileList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSqlLogFileList.AllowUserToResizeRows = false;
            dgvSqlLogFileList.Visible = true;
            // Overrides the designer's false so several log files can be selected and analysed in
            // one run.
            dgvSqlLogFileList.MultiSelect = true;

            // GetSqlLogFileList contains no await, so it completes synchronously and the file grid
            // is already filled when the constructor returns.
            await GetSqlLogFileList();
        }

        /// <summary>
        /// SQL로그 파일명 가져오기
        /// </summary>
        private async Task GetSqlLogFileList()
        {
            try
            {
                // 폴더정보
                DirectoryInfo errorlogDiretoryInfo = new DirectoryInfo(@"C:\Program Files\Microsoft SQL Server\MSSQL11.MSSQLSERVER\MSSQL\Log");
                // Clearing first means a repeated call replaces the rows instead of appending
                // duplicates, and the list stays empty if the folder lookup then throws.
                dtSqlLogFileList.Clear();
                // Matches every file whose name begins with ERRORLOG. A missing folder throws here
                // and is reported by the catch below.
                var files = errorlogDiretoryInfo.GetFiles("ERRORLOG*");
                foreach (FileInfo fileInfo in files)
                {
                    // LastWriteTime is a DateTime column, so the sort after an analysis is by time;
                    // the other DateTime and long values are stored as text.
                    dtSqlLogFileList.Rows.Add(new object[]
                    {
                        fileInfo.Name,
                        fileInfo.CreationTime,
                        fileInfo.Length,
                        fileInfo.LastWriteTime,
                        fileInfo.FullName
                    });
                }
            }
            catch (Exception ex)
            {
                // The error text is shown in a box and nothing is rethrown, so construction still
                // completes.
                System.Windows.Forms.MessageBox.Show(ex.Message ?? "", "오류발생", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private async Task RunAnalysSqlLogFile(DataGridViewSelectedRowCollection selectedRows)
        {
            try
            {
                // The button stays disabled until the finally block, which prevents a second
                // concurrent run over the same dictionary and table.
                btnAnalysisStart.Enabled = false;
                btnAnalysisStart.Text = "실행중";
                progressBar.MarqueeAnimationSpeed = 10;
                panelProgress.Visible = true;

                ConcurrentDictionary<Tuple<string, string>, int> logAccessUserInfos = new ConcurrentDictionary<Tuple<string, string>, int>();
                var tasks = new List<Task>();
                foreach (DataGridViewRow item in selectedRows)
                {
                    // fi is declared inside the loop, so each task's lambda captures its own file
                    // rather than the last one.
                    FileInfo fi = new FileInfo(item.Cells["FullName"].Value.ToString());
                    tasks.Add(Task.Run(async () =>
                    {
                        // FileShare.ReadWrite lets the file be opened while another process still
                        // has it open for writing. FileOptions.Asynchronous backs ReadLineAsync
                        // with asynchronous I/O.
                        using (FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4 * 1024, FileOptions.Asynchronous))
                        using (var textReader = new StreamReader(fs, Encoding.UTF8))
                        {
                            string currentLine = null;
                            while ((currentLine = await textReader.ReadLineAsync()) != null)
                            {
                                // A case-sensitive substring test; all other lines are skipped.
                                if (currentLine.Trim().Contains("Login failed for user"))
                                {
                                    // Split keeps empty entries, so a doubled space adds a token
                                    // and changes the count. Lines with any count other than 22 or
                                    // 26 are silently ignored.
                                    string[] loginFaildwords = currentLine.Trim().Split(new char[] { ' ', '\n', '\t' });
                                    if (loginFaildwords.Length == 22)
                                    {
                                        // Strips the quotes and the trailing period in this order:
                                        // for example, 'sa'. becomes 'sa', then sa', then sa.
                                        string userId = loginFaildwords[13].Trim().TrimEnd('.').TrimStart('\'').TrimEnd('\'');
                                        // Removes the closing bracket that ends the last token.
                                        string ipaddress = loginFaildwords[21].Trim().TrimEnd(']');
                                        // Failures from these listed addresses are written to the
                                        // logger instead of being counted.
                                        if (ipaddress != "203.0.113.10" &&
                                           ipaddress != "203.0.113.134" &&
                                           ipaddress != "203.0.113.144" &&
                                           ipaddress != "203.0.113.146" &&
                                           ipaddress != "203.0.113.240")
                                        {
                                            // The Tuple key compares by value, so the same address
                                            // and user pair found in different files shares one
                                            // entry. The first hit stores 1, and each later hit
                                            // adds 1, so three matching lines across two files
                                            // give 3.
                                            logAccessUserInfos.AddOrUpdate(new Tuple<string, string>(ipaddress, userId), 1, (s, i) => { return i + 1; });
                                        }
                                        else
                                        {
                                            logger.Info($"{userId}, {ipaddress}");
                                        }
                                    }
                                    else if (loginFaildwords.Length == 26)
                                    {
                                        // In the 26-token shape the user name also sits at token 13
                                        // and the address at token 25. The trimming rules are the same
                                        // as in the 22-token branch.
                                        string userId = loginFaildwords[13].Trim().TrimEnd('.').TrimStart('\'').TrimEnd('\'');
                                        string ipaddress = loginFaildwords[25].Trim().TrimEnd(']');
                                        if (ipaddress != "203.0.113.10" &&
                                            ipaddress != "203.0.113.134" &&
                                            ipaddress != "203.0.113.144" &&
                                            ipaddress != "203.0.113.146" &&
                                            ipaddress != "203.0.113.240")
                                        {
                                            logAccessUserInfos.AddOrUpdate(new Tuple<string, string>(ipaddress, userId), 1, (s, i) => { return i + 1; });
                                        }
                                        else
                                        {
                                            logger.Info($"{ userId}, { ipaddress }");
                                        }
                                    }
                                }
                            }
                        }
                    }));
                }

                // Continues on the UI thread once every file is read. If any task throws, the
                // exception reaches the catch below and the table is left as it was.
                await Task.WhenAll(tasks.ToArray());

                // Cleared only after all reads succeed, so a rerun replaces the previous totals
                // rather than adding to them.
                dtConnectionFailedLog.Clear();
                foreach (var item in logAccessUserInfos)
                {
                    // Only the address and the count are logged; the user name is not.
                    logger.Info($"{item.Key.Item1}, {item.Value}");
                    // The count is stored as text because that column's type is string.
                    dtConnectionFailedLog.Rows.Add(new object[]
                        {
                           item.Key.Item1,
                           item.Key.Item2,
                           item.Value.ToString()
                        });
                }
                // Orders the file list newest-written first.
                dgvSqlLogFileList.Sort(dgvSqlLogFileList.Columns["LastWriteTime"], ListSortDirection.Descending);
                System.Windows.Forms.MessageBox.Show("비정상 접속시도 로그 분석이 완료되었습니다.", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message ?? "", "오류발생", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Speed 0 stops the marquee animation; the next run sets it back to 10.
                progressBar.MarqueeAnimationSpeed = 0;
                panelProgress.Visible = false;
                btnAnalysisStart.Enabled = true;
                btnAnalysisStart.Text = "실행";
            }
        }

        private async void btnAnalysisStart_Click(object sender, EventArgs e)
        {
            // With no rows selected, no tasks are started, so the result table is simply cleared
            // and the completion message still appears.
            await RunAnalysSqlLogFile(dgvSqlLogFileList.SelectedRows);
        }
    }
}
