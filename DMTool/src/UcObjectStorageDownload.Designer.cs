namespace DMTool.Tools
{
    partial class UcObjectStorageDownload
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChargeAuthPanel = new System.Windows.Forms.Panel();
            this.txtChargeNotice = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelTotalProgress = new System.Windows.Forms.Panel();
            this.btnShowDetail = new System.Windows.Forms.Button();
            this.txtTargetPath = new System.Windows.Forms.TextBox();
            this.txtLogViewer = new System.Windows.Forms.TextBox();
            this.btnDownloadStart = new System.Windows.Forms.Button();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblFileListTitle = new System.Windows.Forms.Label();
            this.dgvObjectStorageFileList = new System.Windows.Forms.DataGridView();
            this.groupBox1.SuspendLayout();
            this.ChargeAuthPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectStorageFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ChargeAuthPanel);
            this.groupBox1.Controls.Add(this.panelTotalProgress);
            this.groupBox1.Controls.Add(this.btnShowDetail);
            this.groupBox1.Controls.Add(this.txtTargetPath);
            this.groupBox1.Controls.Add(this.txtLogViewer);
            this.groupBox1.Controls.Add(this.btnDownloadStart);
            this.groupBox1.Controls.Add(this.panelProgress);
            this.groupBox1.Controls.Add(this.btnRefresh);
            this.groupBox1.Controls.Add(this.txtPath);
            this.groupBox1.Controls.Add(this.lblFileListTitle);
            this.groupBox1.Controls.Add(this.dgvObjectStorageFileList);
            this.groupBox1.Location = new System.Drawing.Point(0, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(698, 360);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "클라우드 백업파일 다운로드";
            // 
            // ChargeAuthPanel
            // 
            this.ChargeAuthPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ChargeAuthPanel.Controls.Add(this.btnOk);
            this.ChargeAuthPanel.Controls.Add(this.txtChargeNotice);
            this.ChargeAuthPanel.Location = new System.Drawing.Point(2, 168);
            this.ChargeAuthPanel.Name = "ChargeAuthPanel";
            this.ChargeAuthPanel.Size = new System.Drawing.Size(698, 188);
            this.ChargeAuthPanel.TabIndex = 18;
            // 
            // txtChargeNotice
            // 
            this.txtChargeNotice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChargeNotice.Font = new System.Drawing.Font("굴림", 11F);
            this.txtChargeNotice.Location = new System.Drawing.Point(6, 3);
            this.txtChargeNotice.Multiline = true;
            this.txtChargeNotice.Name = "txtChargeNotice";
            this.txtChargeNotice.ReadOnly = true;
            this.txtChargeNotice.Size = new System.Drawing.Size(683, 182);
            this.txtChargeNotice.TabIndex = 11;
            this.txtChargeNotice.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(500, 151);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(177, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelTotalProgress
            // 
            this.panelTotalProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTotalProgress.Location = new System.Drawing.Point(8, 197);
            this.panelTotalProgress.Name = "panelTotalProgress";
            this.panelTotalProgress.Size = new System.Drawing.Size(682, 15);
            this.panelTotalProgress.TabIndex = 18;
            // 
            // btnShowDetail
            // 
            this.btnShowDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowDetail.Location = new System.Drawing.Point(7, 239);
            this.btnShowDetail.Name = "btnShowDetail";
            this.btnShowDetail.Size = new System.Drawing.Size(100, 20);
            this.btnShowDetail.TabIndex = 6;
            this.btnShowDetail.Text = "자세히 보기";
            this.btnShowDetail.UseVisualStyleBackColor = true;
            this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
            // 
            // txtTargetPath
            // 
            this.txtTargetPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTargetPath.Location = new System.Drawing.Point(7, 169);
            this.txtTargetPath.Name = "txtTargetPath";
            this.txtTargetPath.ReadOnly = true;
            this.txtTargetPath.Size = new System.Drawing.Size(602, 21);
            this.txtTargetPath.TabIndex = 17;
            // 
            // txtLogViewer
            // 
            this.txtLogViewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogViewer.Location = new System.Drawing.Point(8, 265);
            this.txtLogViewer.Multiline = true;
            this.txtLogViewer.Name = "txtLogViewer";
            this.txtLogViewer.Size = new System.Drawing.Size(683, 75);
            this.txtLogViewer.TabIndex = 7;
            this.txtLogViewer.Visible = false;
            // 
            // btnDownloadStart
            // 
            this.btnDownloadStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownloadStart.Location = new System.Drawing.Point(615, 167);
            this.btnDownloadStart.Name = "btnDownloadStart";
            this.btnDownloadStart.Size = new System.Drawing.Size(75, 23);
            this.btnDownloadStart.TabIndex = 16;
            this.btnDownloadStart.Text = "다운로드";
            this.btnDownloadStart.UseVisualStyleBackColor = true;
            this.btnDownloadStart.Click += new System.EventHandler(this.btnDownloadStart_Click);
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.Location = new System.Drawing.Point(8, 218);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(682, 15);
            this.panelProgress.TabIndex = 15;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnRefresh.Location = new System.Drawing.Point(615, 14);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 21);
            this.btnRefresh.TabIndex = 12;
            this.btnRefresh.Text = "리스트 갱신";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.Location = new System.Drawing.Point(8, 14);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(601, 21);
            this.txtPath.TabIndex = 11;
            // 
            // lblFileListTitle
            // 
            this.lblFileListTitle.AutoSize = true;
            this.lblFileListTitle.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblFileListTitle.Location = new System.Drawing.Point(6, 37);
            this.lblFileListTitle.Name = "lblFileListTitle";
            this.lblFileListTitle.Size = new System.Drawing.Size(28, 13);
            this.lblFileListTitle.TabIndex = 13;
            this.lblFileListTitle.Text = "123";
            this.lblFileListTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dgvObjectStorageFileList
            // 
            this.dgvObjectStorageFileList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvObjectStorageFileList.Location = new System.Drawing.Point(7, 52);
            this.dgvObjectStorageFileList.MultiSelect = false;
            this.dgvObjectStorageFileList.Name = "dgvObjectStorageFileList";
            this.dgvObjectStorageFileList.RowTemplate.Height = 23;
            this.dgvObjectStorageFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvObjectStorageFileList.Size = new System.Drawing.Size(683, 113);
            this.dgvObjectStorageFileList.TabIndex = 10;
            // 
            // UcObjectStorageDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcObjectStorageDownload";
            this.Size = new System.Drawing.Size(698, 366);
            this.Load += new System.EventHandler(this.UcObjectStorageDownload_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ChargeAuthPanel.ResumeLayout(false);
            this.ChargeAuthPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectStorageFileList)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvObjectStorageFileList;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblFileListTitle;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Panel panelTotalProgress;
        private System.Windows.Forms.Button btnShowDetail;
        private System.Windows.Forms.TextBox txtLogViewer;
        private System.Windows.Forms.Button btnDownloadStart;
        private System.Windows.Forms.TextBox txtTargetPath;
        private System.Windows.Forms.Panel ChargeAuthPanel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtChargeNotice;
    }
}
