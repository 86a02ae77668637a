namespace FHV7AI_Simulator
{
    partial class InitializeForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Initialize1 = new System.Windows.Forms.Label();
            this.txt_fileName = new System.Windows.Forms.TextBox();
            this.btn_YES = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_Initialize2 = new System.Windows.Forms.Label();
            this.lbl_backupPath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Initialize1
            // 
            this.lbl_Initialize1.Location = new System.Drawing.Point(31, 11);
            this.lbl_Initialize1.Name = "lbl_Initialize1";
            this.lbl_Initialize1.Size = new System.Drawing.Size(350, 22);
            this.lbl_Initialize1.TabIndex = 0;
            this.lbl_Initialize1.Text = "label1";
            // 
            // txt_fileName
            // 
            this.txt_fileName.Location = new System.Drawing.Point(34, 71);
            this.txt_fileName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txt_fileName.Name = "txt_fileName";
            this.txt_fileName.Size = new System.Drawing.Size(258, 23);
            this.txt_fileName.TabIndex = 1;
            this.txt_fileName.TextChanged += new System.EventHandler(this.txt_fileName_TextChanged);
            this.txt_fileName.Validating += new System.ComponentModel.CancelEventHandler(this.txt_fileName_Validating);
            // 
            // btn_YES
            // 
            this.btn_YES.Location = new System.Drawing.Point(335, 152);
            this.btn_YES.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_YES.Name = "btn_YES";
            this.btn_YES.Size = new System.Drawing.Size(87, 29);
            this.btn_YES.TabIndex = 2;
            this.btn_YES.Text = "OK";
            this.btn_YES.UseVisualStyleBackColor = true;
            this.btn_YES.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(444, 152);
            this.btn_Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(87, 29);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_Initialize2
            // 
            this.lbl_Initialize2.Location = new System.Drawing.Point(31, 49);
            this.lbl_Initialize2.Name = "lbl_Initialize2";
            this.lbl_Initialize2.Size = new System.Drawing.Size(318, 19);
            this.lbl_Initialize2.TabIndex = 5;
            this.lbl_Initialize2.Text = "label1";
            // 
            // lbl_backupPath
            // 
            this.lbl_backupPath.Location = new System.Drawing.Point(31, 102);
            this.lbl_backupPath.Name = "lbl_backupPath";
            this.lbl_backupPath.Size = new System.Drawing.Size(496, 18);
            this.lbl_backupPath.TabIndex = 9;
            this.lbl_backupPath.Text = "label1";
            // 
            // InitializeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 204);
            this.Controls.Add(this.lbl_backupPath);
            this.Controls.Add(this.lbl_Initialize2);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_YES);
            this.Controls.Add(this.txt_fileName);
            this.Controls.Add(this.lbl_Initialize1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "InitializeForm";
            this.Text = "DataBackup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_Initialize1;
        private System.Windows.Forms.TextBox txt_fileName;
        private System.Windows.Forms.Button btn_YES;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_Initialize2;
        private System.Windows.Forms.Label lbl_backupPath;
    }
}
