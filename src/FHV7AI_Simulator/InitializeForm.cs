/*
 * Renames the existing data folder under the user's Documents folder to a backup copy before
 * initialization. The constructor fills the suffix box with the current time, and the backup path
 * label is kept in step with the box through TextChanged. Validating rejects characters that
 * cannot appear in a file name. On OK the two INI keys are written first, then the folder is
 * renamed to its base name plus "_" plus the suffix, so the keys are set even when the rename is
 * refused or fails. All texts come from the main form's message lookup.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace FHV7AI_Simulator
{
    public partial class InitializeForm : Form
    {
        public Mainform fm;
        public InitializeForm(Mainform form)
        {
            this.InitializeComponent();
            // Must be assigned before SetText, which reads the language file name and messages
            // through fm.
            fm = form;
            SetText();
            // The default suffix is the local time as 14 digits, from year down to second, so
            // backups made at different seconds get different folder names.
            this.txt_fileName.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Replaces the label text that SetText left ending in a bare underscore with the full
            // path, including the default suffix.
            UpdateBackupPath();
        }

        public void SetText()
        {
            var langFile = fm.GetLanguageFileName();
            var category = "UI";

            lbl_Initialize1.Text = fm.GetMessageString(category, "MSG_lbl_Initialize1", langFile);
            lbl_Initialize2.Text = fm.GetMessageString(category, "MSG_lbl_Initialize2", langFile);

            //〇初期化後のバックアップ先表示
            var personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            lbl_backupPath.Text = fm.GetMessageString(category, "MSG_lbl_BackupPath", langFile) + personalFolder + @"\OMRON FZ" + "_";
        }


        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool WritePrivateProfileString(
            string section,
            string key,
            string value,
            string filePath);

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // 現行のファイルパス指定（アブソリュート）
            var commonSettingIniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Release_x64", "FactoryData", "CommonData", "CommonSetting.ini");

            var defaultImageFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string defaultImageFolderPath = defaultImageFolder + @"\OMRON FZ\USBDisk\IMAGES";

            // 書き込み
            WritePrivateProfileString("QuickAccess", "ImageFolder", defaultImageFolderPath, commonSettingIniPath);
            WritePrivateProfileString("FHV7AI", "Initialized", "True", commonSettingIniPath);


            // Only an existing data folder is renamed; without one there is nothing to back up,
            // and the else branch closes with OK.
            if (Directory.Exists(defaultImageFolder + @"\OMRON FZ"))
            {
                // A folder with the chosen name already exists, so the conflict message is shown
                // and the method returns, leaving the dialog open for another suffix.
                if (Directory.Exists(defaultImageFolder + @"\OMRON FZ_" + txt_fileName.Text))
                {
                    MessageBox.Show(this.fm, fm.GetMessageString("UI", "MSG_msg_FileConfrictError", fm.GetLanguageFileName()));
                    return;
                }
                var langFile = fm.GetLanguageFileName();
                try
                {
                    // Renames the folder in place; any exception from the move leads to the
                    // failure message and a Cancel result instead of OK.
                    Directory.Move(defaultImageFolder + @"\OMRON FZ", defaultImageFolder + @"\OMRON FZ_" + txt_fileName.Text);
                    MessageBox.Show(this.fm, fm.GetMessageString("UI", "MSG_msg_FinishBackUp", langFile) + "\r\n\\OMRON FZ_" + txt_fileName.Text);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch
                {
                    MessageBox.Show(this.fm, fm.GetMessageString("UI", "MSG_msg_FailedBackUp", langFile));
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void UpdateBackupPath()
        {
            var langFile = fm.GetLanguageFileName();
            var category = "UI";
            //〇初期化後のバックアップ先表示
            var personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            lbl_backupPath.Text = fm.GetMessageString(category, "MSG_lbl_BackupPath", langFile) + personalFolder + @"\OMRON FZ_" + txt_fileName.Text;
        }

        private void txt_fileName_TextChanged(object sender, EventArgs e)
        {
            UpdateBackupPath();
        }

        private void txt_fileName_Validating(object sender, CancelEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null) return;

            var invalid = Path.GetInvalidFileNameChars();
            var s = tb.Text;
            foreach (var ch in s)
            {
                // Backspace is let through explicitly. Any other control character, or any invalid
                // file name character, shows the message and cancels validation, which keeps focus
                // in the box. An empty text passes.
                if (Array.IndexOf(invalid, ch) >= 0 || (char.IsControl(ch) && ch != '\b'))
                {
                    var langFile = fm.GetLanguageFileName();
                    MessageBox.Show(this.fm, fm.GetMessageString("UI", "MSG_msg_InvalidBackupPath", langFile));
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
