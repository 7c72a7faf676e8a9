/*
 * Shows login flags and the database settings as indented JSON in a read-only text box, with the
 * storage endpoint and keys blanked. The control is reached through a lazily built shared
 * Instance. Its constructor builds the controls, styles the text box and fills it once, then
 * subscribes to Config's change event so each change rewrites the text. A button opens the
 * executable's .config file in Notepad.
 */
using TalriTia.Global;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;


namespace DMTool.Tools
{
    public class UcStoreInfo : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel panelMain;
        private TextBox txtLogViewer;
        private Button btnViewConfigFile;

        /// <summary>
        /// Lazy&lt;T&gt; builds the control on the first read of Instance, and by default only one
        /// thread runs the factory.
        /// </summary>
        public static UcStoreInfo Instance { get { return lazy.Value; } }
        private Config config = Config.Instance;

        private static readonly Lazy<UcStoreInfo> lazy = new Lazy<UcStoreInfo>(() => new UcStoreInfo());

        public UcStoreInfo()
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, which creates txtLogViewer; run earlier, the
            // property sets would hit a null field.
            InitControls();


            // Subscribed after the first fill, so each later change redraws the text through the
            // callback.
            config.ConfigChangedEvent += ConfigChangedEventCallback;
        }

        void InitControls()
        {
            txtLogViewer.Multiline = true;
            txtLogViewer.ScrollBars = ScrollBars.Both;
            txtLogViewer.AcceptsReturn = true;
            txtLogViewer.AcceptsTab = true;
            txtLogViewer.WordWrap = true;
            // InitializeComponent leaves the box hidden, so it must be shown here.
            txtLogViewer.Visible = true;
            txtLogViewer.ReadOnly = true;
            txtLogViewer.BackColor = System.Drawing.Color.White;

            // Fill once now, since the panel otherwise stays empty until settings change.
            RefleshConfigurations();
        }

        private void btnViewConfigFile_Click(object sender, EventArgs e)
        {
            string strEXE = Application.ExecutablePath;
            // The settings file sits beside the executable, so "DMTool.exe" gives
            // "DMTool.exe.config".
            string strConfigToolXML = strEXE + ".config";

            // Disposing the Process object frees its handle only; Notepad keeps running.
            using (Process p = new Process())
            {
                // Quote the path so a folder name with spaces reaches Notepad as one argument.
                p.StartInfo = new ProcessStartInfo("Notepad.exe", "\"" + strConfigToolXML + "\"");
                p.Start();
            }
        }

        private void ConfigChangedEventCallback(object sender, EventArgs e)
        {
            RefleshConfigurations();
        }

        private void RefleshConfigurations()
        {
            // Clear first so each refresh replaces the text instead of adding to it.
            txtLogViewer.Clear();
            txtLogViewer.AppendText("config.IsLoginSuccess : " + config.IsLoginSuccess.ToString() + Environment.NewLine);
            txtLogViewer.AppendText("config.IsAutoLoginSuccess : " + config.IsLoginSuccess.ToString() + Environment.NewLine);

            // The storage settings are left out here and shown blanked below, so their keys never
            // reach the screen.
            DatabaseInfo databaseInfo = (DatabaseInfo)config.databaseInfo.Copy();
            databaseInfo.ObjectStorageConfig = null;
            // Json.NET writes null properties by default, so the removed storage setting shows as
            // null here.
            txtLogViewer.AppendText(JsonConvert.SerializeObject(databaseInfo, Formatting.Indented) + Environment.NewLine);


            // Blank the fields on a clone so the live settings keep their endpoint and keys, and
            // only the shown copy loses them.
            ObjectStorageConfig obj = (ObjectStorageConfig)config.databaseInfo.ObjectStorageConfig.Clone();
            obj.ObjectEndPoint = "";
            obj.ObjectAccessKey = "";
            obj.ObjectSecretKey = "";
            txtLogViewer.AppendText(JsonConvert.SerializeObject(obj, Formatting.Indented) + Environment.NewLine);

        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check skips it and only
        /// the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the children are added and sized, then resumed once; the
        /// anchors keep the button in the bottom-right corner and stretch the text box with the
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            panelMain = new Panel();
            btnViewConfigFile = new Button();
            txtLogViewer = new TextBox();
            panelMain.SuspendLayout();
            this.SuspendLayout();

            panelMain.BackColor = System.Drawing.SystemColors.Control;
            panelMain.Controls.Add(btnViewConfigFile);
            panelMain.Controls.Add(txtLogViewer);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new System.Drawing.Size(698, 341);
            panelMain.TabIndex = 0;

            btnViewConfigFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnViewConfigFile.Location = new System.Drawing.Point(514, 307);
            btnViewConfigFile.Name = "btnViewConfigFile";
            btnViewConfigFile.Size = new System.Drawing.Size(177, 23);
            btnViewConfigFile.TabIndex = 9;
            btnViewConfigFile.Text = "View Configuration File";
            btnViewConfigFile.UseVisualStyleBackColor = true;
            btnViewConfigFile.Click += btnViewConfigFile_Click;

            txtLogViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtLogViewer.Location = new System.Drawing.Point(8, 14);
            txtLogViewer.Multiline = true;
            txtLogViewer.Name = "txtLogViewer";
            txtLogViewer.Size = new System.Drawing.Size(683, 287);
            txtLogViewer.TabIndex = 8;
            txtLogViewer.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(panelMain);
            this.Name = "UcStoreInfo";
            this.Size = new System.Drawing.Size(698, 341);
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
