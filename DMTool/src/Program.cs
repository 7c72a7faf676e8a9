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
        /// 일곱 화면을 탭으로 담은 주 창. 화면은 탭을 처음 열 때 만든다 (생성자가 시작한 조회가 화면의 Load 뒤에 끝나도록)
        /// </summary>
        internal static Form CreateMainForm()
        {
            TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
            foreach (var screen in new (string Name, Func<UserControl> Instance)[]
            {
                (nameof(UcStoreInfo), () => UcStoreInfo.Instance),
                (nameof(UcConnectionTest), () => UcConnectionTest.Instance),
                (nameof(UcCheckDb), () => UcCheckDb.Instance),
                (nameof(UcBackupDatabase), () => UcBackupDatabase.Instance),
                (nameof(UcRestoreDatabase), () => UcRestoreDatabase.Instance),
                (nameof(UcReadErrorlog), () => UcReadErrorlog.Instance),
                (nameof(UcObjectStorageDownload), () => UcObjectStorageDownload.Instance)
            })
            {
                tabControl.TabPages.Add(new TabPage(screen.Name) { Tag = screen.Instance });
            }
            tabControl.SelectedIndexChanged += (s, e) => ShowScreen(tabControl.SelectedTab);
            ShowScreen(tabControl.SelectedTab);

            Form form = new Form { Text = "DMTool", ClientSize = new System.Drawing.Size(706, 367), AutoScaleMode = AutoScaleMode.Font };
            form.Controls.Add(tabControl);
            // 창이 열릴 때 가장 큰 화면(UcObjectStorageDownload, 698x366, 글꼴 7x12 기준)이 화면들과 같은 글꼴 배율로 탭 안에 다 들어가게 창을 키운다
            form.Load += (s, e) => form.ClientSize += System.Drawing.Size.Ceiling(new System.Drawing.SizeF(698 * form.CurrentAutoScaleDimensions.Width / 7F, 366 * form.CurrentAutoScaleDimensions.Height / 12F)) - tabControl.DisplayRectangle.Size;
            return form;
        }

        private static void ShowScreen(TabPage tabPage)
        {
            if (tabPage.Controls.Count == 0)
            {
                UserControl uc = ((Func<UserControl>)tabPage.Tag)();
                uc.Dock = DockStyle.Fill;
                tabPage.Controls.Add(uc);
            }
        }
    }
}
