using HtmlAgilityPack;
using ITools.Classes;
using ITools.Classes.Config;
using MarkdownDeep;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ITools.Forms {
    public partial class HelpForm : Form {
        public HelpForm() {
            InitializeComponent();
        }

        /// <summary>
        /// The form sets KeyPreview, so this handler also sees keys pressed in its child controls.
        /// </summary>
        private void HelpForm_KeyDown(object sender, KeyEventArgs e) {
            if ((e.KeyCode == Keys.Escape) & (e.Modifiers == Keys.None))
                this.Close();
            if ((e.KeyCode == Keys.D1) & (e.Modifiers == Keys.Alt))
                MessageBox.Show("1");
        }

        /// <summary>
        /// Runs on Shown rather than Load so the form is visible before the help file is read.
        /// </summary>
        private void HelpForm_Shown(object sender, EventArgs e) {
            LoadHelp();
            HelpTabControl.SelectedTab = HelpTabPage;
            HelpWebBrowser.Focus();
        }

        #region Load Help

        private void LoadHelp() {
            string helpText = "";
            // The help file sits next to the executable, e.g. C:\app\tool.exe gives
            // C:\app\tool.md; without it the Help tab stays empty.
            string helpFile = Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, ".md");
            if (File.Exists(helpFile)) {
                using (var reader = new StreamReader(helpFile)) {
                    helpText = reader.ReadToEnd();
                }
            }

            var md = new MarkdownDeep.Markdown();
            // An empty or missing file gives an empty fragment. The fragment is wrapped in an html
            // skeleton so the head node exists for the title, base and stylesheet elements added
            // below.
            var helpHtml = md.Transform(helpText);

            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(string.Format("<html>\r\n<head></head>\r\n<body>\r\n{0}\r\n</body>\r\n</html>", helpHtml));

            HtmlNode head = doc.DocumentNode.SelectSingleNode("/html/head");

            HtmlNode title = doc.CreateElement("title");
            head.AppendChild(title);
            title.AppendChild(doc.CreateTextNode("SÚGÓ"));

            HtmlNode baseElement = doc.CreateElement("base");
            head.AppendChild(baseElement);
            baseElement.SetAttributeValue("href", new System.Uri(Application.StartupPath).ToString() + "/");

            HtmlNode cssLink = doc.CreateElement("link");
            head.AppendChild(cssLink);
            cssLink.SetAttributeValue("rel", "stylesheet");
            cssLink.SetAttributeValue("type", "text/css");
            cssLink.SetAttributeValue("href", "help.css");
            cssLink.SetAttributeValue("media", "screen");

            HelpWebBrowser.DocumentText = doc.DocumentNode.OuterHtml;
        }

        #endregion


        private void HelpTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            ChangeView();
        }

        /// <summary>
        /// Moves the keyboard focus into the tab that is now showing.
        /// </summary>
        private void ChangeView() {
            if (this.HelpTabControl.SelectedTab == this.HelpTabPage) {
                HelpWebBrowser.Focus();
            } else {
                if (this.HelpTabControl.SelectedTab == this.AboutTabPage) {
                    this.ProductTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Bound to the browser's PreviewKeyDown: Escape and Alt+F4 close the form, and Tab sends
        /// focus to the Close button.
        /// </summary>
        private void Help_KeyDown(object sender, PreviewKeyDownEventArgs e) {
            if ((e.KeyCode == Keys.Escape) & (e.Modifiers == Keys.None)) 
                {
                    this.Close();
                    return;
                }
            if ((e.KeyCode == Keys.Tab) & (e.Modifiers == Keys.None)) 
                {
                    this.CloseButton.Focus();
                    return;
                }

            if ((e.KeyCode == Keys.F4) & (e.Modifiers == Keys.Alt))
            {
                Close();
            }
        }

        private void HelpForm_Load(object sender, EventArgs e) {

            string name = XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductTitle, "").ToString();
            string version = XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductVersion, "").ToString();
            string build = XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.VersionBuild, "").ToString();

            // Missing entries default to empty. For example, title Tool, version 1.2 and build 345
            // give "Tool 1.2 build 345".
            this.ProductTextBox.Text = string.Format("{0} {1} build {2}", name, version, build);
            // Appends a space and the year to the © text set in the designer.
            this.CopyrightLabel.Text += string.Format(" {0}", XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.ReleaseYear, ""));
            // One fixed word in the company text is replaced before it is shown.
            this.NameLinkLabel.Text = string.Format("{0}", XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.Company, "").ToString().Replace("Selvitro", "\"Minta Szervezet\""));
        }

        private readonly string Url = "http://www.selvitro.example";

        private void NameLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Hands the fixed Url to Process.Start, then marks the link as visited.
            Process.Start(Url);
            NameLinkLabel.LinkVisited = true;
        }
    }
}
