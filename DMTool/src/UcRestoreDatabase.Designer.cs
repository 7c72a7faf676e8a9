namespace DMTool.Tools
{
    partial class UcRestoreDatabase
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
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLogViewer = new System.Windows.Forms.TextBox();
            this.btnShowDetail = new System.Windows.Forms.Button();
            this.dgvBackupFileList = new System.Windows.Forms.DataGridView();
            this.btnDir = new System.Windows.Forms.Button();
            this.txtBackupTargetPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRestoreStart = new System.Windows.Forms.Button();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackupFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtLogViewer);
            this.groupBox1.Controls.Add(this.btnShowDetail);
            this.groupBox1.Controls.Add(this.dgvBackupFileList);
            this.groupBox1.Controls.Add(this.btnDir);
            this.groupBox1.Controls.Add(this.txtBackupTargetPath);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnRestoreStart);
            this.groupBox1.Controls.Add(this.panelProgress);
            this.groupBox1.Location = new System.Drawing.Point(0, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(698, 335);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "데이터베이스 복구";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("굴림", 9.5F);
            this.label3.Location = new System.Drawing.Point(9, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(501, 52);
            this.label3.TabIndex = 13;
            this.label3.Text = "※주의사항※\r\n이용중인 손님이 있을 경우, 복구 시간이 길어지면 데이터 오차가 발생할 수 있으므로 \r\n가급적 이용중인 손님이 없을때 복구진행 하시기 바라며 \r\n복구 진행 도중 절대로 프로그램을 종료하지 마십시오.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(309, 24);
            this.label1.TabIndex = 12;
            this.label1.Text = "복구가 성공하면 빈좌석을 '관리자'로 로그인 합니다.\r\n(ip주소가 설정되어있지 않은 좌석, 공석은 제외 됩니다.)";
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
            this.txtLogViewer.TabIndex = 5;
            this.txtLogViewer.Visible = false;
            // 
            // btnShowDetail
            // 
            this.btnShowDetail.Location = new System.Drawing.Point(6, 141);
            this.btnShowDetail.Name = "btnShowDetail";
            this.btnShowDetail.Size = new System.Drawing.Size(100, 20);
            this.btnShowDetail.TabIndex = 4;
            this.btnShowDetail.Text = "자세히 보기";
            this.btnShowDetail.UseVisualStyleBackColor = true;
            this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
            // 
            // dgvBackupFileList
            // 
            this.dgvBackupFileList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBackupFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackupFileList.Location = new System.Drawing.Point(7, 165);
            this.dgvBackupFileList.MultiSelect = false;
            this.dgvBackupFileList.Name = "dgvBackupFileList";
            this.dgvBackupFileList.RowTemplate.Height = 23;
            this.dgvBackupFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBackupFileList.Size = new System.Drawing.Size(683, 164);
            this.dgvBackupFileList.TabIndex = 10;
            // 
            // btnDir
            // 
            this.btnDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDir.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnDir.Location = new System.Drawing.Point(583, 95);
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
            this.txtBackupTargetPath.Location = new System.Drawing.Point(106, 96);
            this.txtBackupTargetPath.Name = "txtBackupTargetPath";
            this.txtBackupTargetPath.ReadOnly = true;
            this.txtBackupTargetPath.Size = new System.Drawing.Size(473, 21);
            this.txtBackupTargetPath.TabIndex = 1;
            this.txtBackupTargetPath.DoubleClick += new System.EventHandler(this.txtBackupTargetPath_DoubleClick);
            this.txtBackupTargetPath.Enter += new System.EventHandler(this.txtBackupTargetPath_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.Location = new System.Drawing.Point(6, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "백업파일 위치 :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnRestoreStart
            // 
            this.btnRestoreStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestoreStart.Location = new System.Drawing.Point(615, 95);
            this.btnRestoreStart.Name = "btnRestoreStart";
            this.btnRestoreStart.Size = new System.Drawing.Size(75, 21);
            this.btnRestoreStart.TabIndex = 3;
            this.btnRestoreStart.Text = "복구시작";
            this.btnRestoreStart.UseVisualStyleBackColor = true;
            this.btnRestoreStart.Click += new System.EventHandler(this.btnRestoreStart_Click);
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.Location = new System.Drawing.Point(6, 123);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(684, 15);
            this.panelProgress.TabIndex = 6;
            // 
            // UcRestoreDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcRestoreDatabase";
            this.Size = new System.Drawing.Size(698, 341);
            this.Load += new System.EventHandler(this.UcRestoreDatabase_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackupFileList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnRestoreStart;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Button btnDir;
        private System.Windows.Forms.TextBox txtBackupTargetPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvBackupFileList;
        private System.Windows.Forms.Button btnShowDetail;
        private System.Windows.Forms.TextBox txtLogViewer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
    }
}
