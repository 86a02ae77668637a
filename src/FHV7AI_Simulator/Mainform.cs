/*
 * Small simulator window whose texts come from a per-language message file, read through the
 * Windows GetPrivateProfileString API. The language number is taken from the CommonSetting.ini
 * under the application folder. The one button opens InitializeForm as a modal dialog and passes
 * this form to it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FHV7AI_Simulator
{
    public partial class Mainform : Form
    {
        public Mainform()
        {
            this.InitializeComponent();
            // The language file is resolved once and reused for both lookups.
            var langFile = this.GetLanguageFileName();
            var category = "UI";

            this.Text = this.GetMessageString(category, "MSG_frm_Simulator", langFile);
            this.btn_Initialize.Text = this.GetMessageString(category, "MSG_btn_Initialize", langFile);
        }

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string defaultValue,
            StringBuilder value,
            int size,
            string filePath);

        /// <summary>
        /// The message file of the language number stored under [FHV7AI] Language in the
        /// CommonSetting.ini that InitializeForm writes; Japanese where it is missing or not a number.
        /// </summary>
        public string GetLanguageFileName()
        {
            var commonSettingIniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Release_x64", "FactoryData", "CommonData", "CommonSetting.ini");
            int language;
            // A missing file or key returns the "#ERROR" default, which fails to parse, so
            // Japanese is used.
            if (!int.TryParse(this.GetMessageString("FHV7AI", "Language", commonSettingIniPath), out language))
            {
                language = (int)Lang_Value.Japanese;
            }
            // The enum cast turns the number into its member name, e.g. Language=1 gives
            // Message_English.msg.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LANG", "Message_" + (Lang_Value)language + ".msg");
        }

        public string GetMessageString(string category, string key, string langFile)
        {
            var value = new StringBuilder(1024);
            // Values longer than the 1024-character buffer are cut off.
            GetPrivateProfileString(category, key, "#ERROR", value, value.Capacity, langFile);
            return value.ToString();
        }

        private void btn_Initialize_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (var form = new InitializeForm(this))
            {
                form.ShowDialog(this);
            }
        }
    }
}
