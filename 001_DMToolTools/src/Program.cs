using DMTool.Tools;
using System;
using System.Windows.Forms;
using TalriTia.Global;

namespace DMTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            // Agent 인증 (실패 시 저장된 설정으로 자체 인증)
            Config.Instance.LoadConfigFromWebApi().GetAwaiter().GetResult();

            Application.Run(CreateMainForm());

            // Logger 의 로그 전송 스레드가 포그라운드 스레드이므로 창을 닫으면 프로세스를 끝낸다
            Environment.Exit(0);
        }

        /// <summary>
        /// 일곱 화면을 탭으로 담은 주 창
        /// </summary>
        internal static Form CreateMainForm()
        {
            TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
            foreach (UserControl uc in new UserControl[] { UcStoreInfo.Instance, UcConnectionTest.Instance, UcCheckDb.Instance, UcBackupDatabase.Instance, UcRestoreDatabase.Instance, UcReadErrorlog.Instance, UcObjectStorageDownload.Instance })
            {
                TabPage tabPage = new TabPage(uc.Name);
                uc.Dock = DockStyle.Fill;
                tabPage.Controls.Add(uc);
                tabControl.TabPages.Add(tabPage);
            }

            Form form = new Form { Text = "DMTool", ClientSize = new System.Drawing.Size(706, 367) };
            form.Controls.Add(tabControl);
            return form;
        }
    }
}
