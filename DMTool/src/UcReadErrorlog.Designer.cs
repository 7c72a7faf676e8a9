namespace DMTool.Tools
{
    partial class UcReadErrorlog
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAnalysisStart = new System.Windows.Forms.Button();
            this.dgvConnectionFailedLog = new System.Windows.Forms.DataGridView();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.dgvSqlLogFileList = new System.Windows.Forms.DataGridView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectionFailedLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSqlLogFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dgvSqlLogFileList);
            this.groupBox1.Controls.Add(this.panelProgress);
            this.groupBox1.Controls.Add(this.btnAnalysisStart);
            this.groupBox1.Controls.Add(this.dgvConnectionFailedLog);
            this.groupBox1.Location = new System.Drawing.Point(0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(698, 335);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection failed log";
            // 
            // btnAnalysisStart
            // 
            this.btnAnalysisStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnalysisStart.Location = new System.Drawing.Point(615, 185);
            this.btnAnalysisStart.Name = "btnAnalysisStart";
            this.btnAnalysisStart.Size = new System.Drawing.Size(75, 23);
            this.btnAnalysisStart.TabIndex = 17;
            this.btnAnalysisStart.Text = "실행";
            this.btnAnalysisStart.UseVisualStyleBackColor = true;
            this.btnAnalysisStart.Click += new System.EventHandler(this.btnAnalysisStart_Click);
            // 
            // dgvConnectionFailedLog
            // 
            this.dgvConnectionFailedLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvConnectionFailedLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnectionFailedLog.Location = new System.Drawing.Point(8, 235);
            this.dgvConnectionFailedLog.MultiSelect = false;
            this.dgvConnectionFailedLog.Name = "dgvConnectionFailedLog";
            this.dgvConnectionFailedLog.RowTemplate.Height = 23;
            this.dgvConnectionFailedLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConnectionFailedLog.Size = new System.Drawing.Size(683, 94);
            this.dgvConnectionFailedLog.TabIndex = 11;
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.Location = new System.Drawing.Point(7, 214);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(684, 15);
            this.panelProgress.TabIndex = 18;
            // 
            // dgvSqlLogFileList
            // 
            this.dgvSqlLogFileList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSqlLogFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSqlLogFileList.Location = new System.Drawing.Point(8, 20);
            this.dgvSqlLogFileList.MultiSelect = false;
            this.dgvSqlLogFileList.Name = "dgvSqlLogFileList";
            this.dgvSqlLogFileList.RowTemplate.Height = 23;
            this.dgvSqlLogFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSqlLogFileList.Size = new System.Drawing.Size(684, 159);
            this.dgvSqlLogFileList.TabIndex = 19;
            // 
            // UcReadErrorlog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcReadErrorlog";
            this.Size = new System.Drawing.Size(698, 341);
            this.Load += new System.EventHandler(this.UcReadErrorlog_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectionFailedLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSqlLogFileList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvConnectionFailedLog;
        private System.Windows.Forms.Button btnAnalysisStart;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.DataGridView dgvSqlLogFileList;
    }
}
