using System.Windows.Forms;
namespace ITools.Forms
{
    partial class HelpForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpForm));
            this.HelpTabControl = new System.Windows.Forms.TabControl();
            this.HelpTabPage = new System.Windows.Forms.TabPage();
            this.HelpWebBrowser = new System.Windows.Forms.WebBrowser();
            this.AboutTabPage = new System.Windows.Forms.TabPage();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.NameLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ProductTextBox = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.HelpTabControl.SuspendLayout();
            this.HelpTabPage.SuspendLayout();
            this.AboutTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // HelpTabControl
            // 
            this.HelpTabControl.Controls.Add(this.HelpTabPage);
            this.HelpTabControl.Controls.Add(this.AboutTabPage);
            this.HelpTabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.HelpTabControl.Location = new System.Drawing.Point(0, 0);
            this.HelpTabControl.Name = "HelpTabControl";
            this.HelpTabControl.SelectedIndex = 0;
            this.HelpTabControl.Size = new System.Drawing.Size(964, 489);
            this.HelpTabControl.TabIndex = 0;
            this.HelpTabControl.SelectedIndexChanged += new System.EventHandler(this.HelpTabControl_SelectedIndexChanged);
            // 
            // HelpTabPage
            // 
            this.HelpTabPage.Controls.Add(this.HelpWebBrowser);
            this.HelpTabPage.Location = new System.Drawing.Point(4, 22);
            this.HelpTabPage.Name = "HelpTabPage";
            this.HelpTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.HelpTabPage.Size = new System.Drawing.Size(956, 463);
            this.HelpTabPage.TabIndex = 0;
            this.HelpTabPage.Text = "Súgó";
            this.HelpTabPage.UseVisualStyleBackColor = true;
            // 
            // HelpWebBrowser
            // 
            this.HelpWebBrowser.AllowWebBrowserDrop = false;
            this.HelpWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HelpWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.HelpWebBrowser.Location = new System.Drawing.Point(3, 3);
            this.HelpWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.HelpWebBrowser.Name = "HelpWebBrowser";
            this.HelpWebBrowser.ScriptErrorsSuppressed = true;
            this.HelpWebBrowser.Size = new System.Drawing.Size(950, 457);
            this.HelpWebBrowser.TabIndex = 0;
            this.HelpWebBrowser.WebBrowserShortcutsEnabled = false;
            this.HelpWebBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Help_KeyDown);
            // 
            // AboutTabPage
            // 
            this.AboutTabPage.Controls.Add(this.CopyrightLabel);
            this.AboutTabPage.Controls.Add(this.NameLinkLabel);
            this.AboutTabPage.Controls.Add(this.ProductTextBox);
            this.AboutTabPage.Location = new System.Drawing.Point(4, 22);
            this.AboutTabPage.Name = "AboutTabPage";
            this.AboutTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AboutTabPage.Size = new System.Drawing.Size(956, 463);
            this.AboutTabPage.TabIndex = 1;
            this.AboutTabPage.Text = "Névjegy";
            this.AboutTabPage.UseVisualStyleBackColor = true;
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Location = new System.Drawing.Point(12, 40);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(16, 13);
            this.CopyrightLabel.TabIndex = 4;
            this.CopyrightLabel.Text = "©";
            // 
            // NameLinkLabel
            // 
            this.NameLinkLabel.AccessibleName = "";
            this.NameLinkLabel.AutoSize = true;
            this.NameLinkLabel.Location = new System.Drawing.Point(54, 40);
            this.NameLinkLabel.Name = "NameLinkLabel";
            this.NameLinkLabel.Size = new System.Drawing.Size(0, 13);
            this.NameLinkLabel.TabIndex = 3;
            this.NameLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NameLinkLabel_LinkClicked);
            // 
            // ProductTextBox
            // 
            this.ProductTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ProductTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ProductTextBox.Location = new System.Drawing.Point(12, 17);
            this.ProductTextBox.Name = "ProductTextBox";
            this.ProductTextBox.ReadOnly = true;
            this.ProductTextBox.Size = new System.Drawing.Size(436, 13);
            this.ProductTextBox.TabIndex = 2;
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(445, 508);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "&Bezárás";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // HelpForm
            // 
            this.AccessibleName = "Súgó";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(964, 553);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.HelpTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Súgó";
            this.Load += new System.EventHandler(this.HelpForm_Load);
            this.Shown += new System.EventHandler(this.HelpForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HelpForm_KeyDown);
            this.HelpTabControl.ResumeLayout(false);
            this.HelpTabPage.ResumeLayout(false);
            this.AboutTabPage.ResumeLayout(false);
            this.AboutTabPage.PerformLayout();
            this.ResumeLayout(false);
            
        }

        #endregion

        private TabControl HelpTabControl;
        private TabPage HelpTabPage;
        private WebBrowser HelpWebBrowser;
        private TabPage AboutTabPage;
        private TextBox ProductTextBox;
        private Label CopyrightLabel;
        private LinkLabel NameLinkLabel;
        private Button CloseButton;
    }
}
