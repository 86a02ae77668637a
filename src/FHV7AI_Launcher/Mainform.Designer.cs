namespace FHV7AI_Launcher
{
    partial class Mainform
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
            this.lbl_Version = new System.Windows.Forms.Label();
            this.cmb_Version = new System.Windows.Forms.ComboBox();
            this.lbl_ControllerType = new System.Windows.Forms.Label();
            this.btn_RunSimulator = new System.Windows.Forms.Button();
            this.btn_RunRemoteTool = new System.Windows.Forms.Button();
            this.btn_RunCompareTool = new System.Windows.Forms.Button();
            this.lbl_Language = new System.Windows.Forms.Label();
            this.cmb_Language = new System.Windows.Forms.ComboBox();
            this.lbl_Compatibility = new System.Windows.Forms.Label();
            this.txt_Path = new System.Windows.Forms.TextBox();
            this.btn_Search = new System.Windows.Forms.Button();
            this.lbl_Result = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Version
            // 
            this.lbl_Version.Location = new System.Drawing.Point(31, 15);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(150, 22);
            this.lbl_Version.TabIndex = 0;
            // 
            // cmb_Version
            // 
            this.cmb_Version.Location = new System.Drawing.Point(190, 12);
            this.cmb_Version.Name = "cmb_Version";
            this.cmb_Version.Size = new System.Drawing.Size(340, 23);
            this.cmb_Version.TabIndex = 1;
            this.cmb_Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Version.SelectedIndexChanged += new System.EventHandler(this.cmb_Version_SelectedIndexChanged);
            // 
            // lbl_ControllerType
            // 
            this.lbl_ControllerType.Location = new System.Drawing.Point(31, 45);
            this.lbl_ControllerType.Name = "lbl_ControllerType";
            this.lbl_ControllerType.Size = new System.Drawing.Size(496, 22);
            this.lbl_ControllerType.TabIndex = 2;
            // 
            // btn_RunSimulator
            // 
            this.btn_RunSimulator.Location = new System.Drawing.Point(34, 75);
            this.btn_RunSimulator.Name = "btn_RunSimulator";
            this.btn_RunSimulator.Size = new System.Drawing.Size(160, 29);
            this.btn_RunSimulator.TabIndex = 3;
            this.btn_RunSimulator.UseVisualStyleBackColor = true;
            this.btn_RunSimulator.Click += new System.EventHandler(this.btn_RunSimulator_Click);
            // 
            // btn_RunRemoteTool
            // 
            this.btn_RunRemoteTool.Location = new System.Drawing.Point(202, 75);
            this.btn_RunRemoteTool.Name = "btn_RunRemoteTool";
            this.btn_RunRemoteTool.Size = new System.Drawing.Size(160, 29);
            this.btn_RunRemoteTool.TabIndex = 4;
            this.btn_RunRemoteTool.UseVisualStyleBackColor = true;
            this.btn_RunRemoteTool.Click += new System.EventHandler(this.btn_RunRemoteTool_Click);
            // 
            // btn_RunCompareTool
            // 
            this.btn_RunCompareTool.Location = new System.Drawing.Point(370, 75);
            this.btn_RunCompareTool.Name = "btn_RunCompareTool";
            this.btn_RunCompareTool.Size = new System.Drawing.Size(160, 29);
            this.btn_RunCompareTool.TabIndex = 5;
            this.btn_RunCompareTool.Enabled = false;
            this.btn_RunCompareTool.UseVisualStyleBackColor = true;
            this.btn_RunCompareTool.Click += new System.EventHandler(this.btn_RunCompareTool_Click);
            // 
            // lbl_Language
            // 
            this.lbl_Language.Location = new System.Drawing.Point(31, 120);
            this.lbl_Language.Name = "lbl_Language";
            this.lbl_Language.Size = new System.Drawing.Size(150, 22);
            this.lbl_Language.TabIndex = 6;
            // 
            // cmb_Language
            // 
            this.cmb_Language.Location = new System.Drawing.Point(190, 117);
            this.cmb_Language.Name = "cmb_Language";
            this.cmb_Language.Size = new System.Drawing.Size(200, 23);
            this.cmb_Language.TabIndex = 7;
            this.cmb_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Language.SelectedIndexChanged += new System.EventHandler(this.cmb_Language_SelectedIndexChanged);
            // 
            // lbl_Compatibility
            // 
            this.lbl_Compatibility.Location = new System.Drawing.Point(31, 155);
            this.lbl_Compatibility.Name = "lbl_Compatibility";
            this.lbl_Compatibility.Size = new System.Drawing.Size(496, 22);
            this.lbl_Compatibility.TabIndex = 8;
            // 
            // txt_Path
            // 
            this.txt_Path.Location = new System.Drawing.Point(34, 180);
            this.txt_Path.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txt_Path.Name = "txt_Path";
            this.txt_Path.Size = new System.Drawing.Size(400, 23);
            this.txt_Path.TabIndex = 9;
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(443, 177);
            this.btn_Search.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(87, 29);
            this.btn_Search.TabIndex = 10;
            this.btn_Search.UseVisualStyleBackColor = true;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // lbl_Result
            // 
            this.lbl_Result.Location = new System.Drawing.Point(31, 215);
            this.lbl_Result.Name = "lbl_Result";
            this.lbl_Result.Size = new System.Drawing.Size(496, 60);
            this.lbl_Result.TabIndex = 11;
            // 
            // Mainform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 290);
            this.Controls.Add(this.lbl_Result);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.txt_Path);
            this.Controls.Add(this.lbl_Compatibility);
            this.Controls.Add(this.cmb_Language);
            this.Controls.Add(this.lbl_Language);
            this.Controls.Add(this.btn_RunCompareTool);
            this.Controls.Add(this.btn_RunRemoteTool);
            this.Controls.Add(this.btn_RunSimulator);
            this.Controls.Add(this.lbl_ControllerType);
            this.Controls.Add(this.cmb_Version);
            this.Controls.Add(this.lbl_Version);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "Mainform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mainform_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_Version;
        private System.Windows.Forms.ComboBox cmb_Version;
        private System.Windows.Forms.Label lbl_ControllerType;
        private System.Windows.Forms.Button btn_RunSimulator;
        private System.Windows.Forms.Button btn_RunRemoteTool;
        private System.Windows.Forms.Button btn_RunCompareTool;
        private System.Windows.Forms.Label lbl_Language;
        private System.Windows.Forms.ComboBox cmb_Language;
        private System.Windows.Forms.Label lbl_Compatibility;
        private System.Windows.Forms.TextBox txt_Path;
        private System.Windows.Forms.Button btn_Search;
        private System.Windows.Forms.Label lbl_Result;
    }
}
