/*
 * Windows Forms front end of the launcher, in which every control talks to one shared Model. The
 * constructor fills the version and language lists from the model and selects its saved choices.
 * Picking a version stores it in the model and enables the compare-tool button only when that
 * version supports it. Picking a language switches the model's language and reapplies every
 * caption through SetText. Search reads version info from a folder or a file, shows it, and
 * selects the installed version with the same CompatibilityIdent. Closing the form saves the
 * model.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FHV7AI_Launcher
{
    public partial class Mainform : Form
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the model has already read its
        /// settings when the lists are filled.
        /// </summary>
        private Model m_model = new Model();

        public Mainform()
        {
            this.InitializeComponent();
            this.cmb_Version.Items.AddRange(this.m_model.InstalledVersions);
            // Setting SelectedItem raises cmb_Version_SelectedIndexChanged when the index changes,
            // which writes the choice back to the model and sets the compare-tool button.
            this.cmb_Version.SelectedItem = this.m_model.SelectedSimulator;
            this.cmb_Language.Items.AddRange(this.m_model.SupportedLanguages);
            this.cmb_Language.SelectedItem = this.m_model.Language;
            // Called directly as well, so the captions are set even when selecting the language
            // raised no event.
            this.SetText();
        }

        public void SetText()
        {
            var category = "UI";

            this.Text = MessageManager.GetText(category, "MSG_frm_Launcher");
            this.lbl_Version.Text = MessageManager.GetText(category, "MSG_lbl_Version");
            // The controller type is appended to the translated label, so it is rebuilt on every
            // language switch.
            this.lbl_ControllerType.Text = MessageManager.GetText(category, "MSG_lbl_ControllerType") + " " + this.m_model.ControllerType;
            this.btn_RunSimulator.Text = MessageManager.GetText(category, "MSG_btn_RunSimulator");
            this.btn_RunRemoteTool.Text = MessageManager.GetText(category, "MSG_btn_RunRemoteTool");
            this.btn_RunCompareTool.Text = MessageManager.GetText(category, "MSG_btn_RunCompareTool");
            this.lbl_Language.Text = MessageManager.GetText(category, "MSG_lbl_Language");
            this.lbl_Compatibility.Text = MessageManager.GetText(category, "MSG_lbl_Compatibility");
            this.btn_Search.Text = MessageManager.GetText(category, "MSG_btn_Search");
        }

        private void cmb_Version_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_model.SelectedSimulator = this.cmb_Version.SelectedItem as SimInfo;
            // With no selection the ?? yields false, so the button is disabled.
            this.btn_RunCompareTool.Enabled = this.m_model.SelectedSimulator?.SupportCompareTool ?? false;
        }

        private void btn_RunSimulator_Click(object sender, EventArgs e)
        {
            this.ShowRunResult(this.m_model.RunSimulator());
        }

        private void btn_RunRemoteTool_Click(object sender, EventArgs e)
        {
            this.ShowRunResult(this.m_model.RunRemoteTool());
        }

        private void btn_RunCompareTool_Click(object sender, EventArgs e)
        {
            this.ShowRunResult(this.m_model.RunCompareTool());
        }

        /// <summary>
        /// Only a failed start is reported; a successful one shows nothing.
        /// </summary>
        private void ShowRunResult(bool result)
        {
            if (!result)
            {
                MessageBox.Show(this, MessageManager.GetText("UI", "MSG_msg_RunError"));
            }
        }

        private void cmb_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting Language switches the texts MessageManager returns, so SetText must come
            // after it to redraw the captions.
            this.m_model.Language = (string)this.cmb_Language.SelectedItem;
            this.SetText();
        }

        /// <summary>
        /// A folder is searched as a project, anything else as a data file; the installed version
        /// with the same CompatibilityIdent is selected.
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e)
        {
            IFileVerInfo info;
            if (Directory.Exists(this.txt_Path.Text))
            {
                info = this.m_model.GetVersionFromProject(this.txt_Path.Text);
            }
            else
            {
                info = this.m_model.GetVersionFromFile(this.txt_Path.Text);
            }

            // Null means neither the project folder nor the data file yielded version info; the
            // old result is cleared so it is not mistaken for this one.
            if (info == null)
            {
                this.lbl_Result.Text = "";
                MessageBox.Show(this, MessageManager.GetText("UI", "MSG_msg_NoVersionInfo"));
                return;
            }

            this.lbl_Result.Text = string.Join("\r\n", new[] { info.Version, info.Title, info.Comment }.Where(s => s != ""));
            var compatible = this.m_model.InstalledVersions.FirstOrDefault(sim => sim.CompatibilityIdent == info.CompatibilityIdent);
            if (compatible == null)
            {
                MessageBox.Show(this, MessageManager.GetText("UI", "MSG_msg_NoCompatibleVersion"));
                return;
            }
            // This raises cmb_Version_SelectedIndexChanged, so the model and the compare-tool
            // button follow the new selection.
            this.cmb_Version.SelectedItem = compatible;
        }

        private void Mainform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persists the language and the selected version, which the next Model reads back.
            this.m_model.Save();
        }
    }
}
