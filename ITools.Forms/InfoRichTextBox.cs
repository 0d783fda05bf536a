/*
 * A read-only rich text box that shows each added object once, as its ToString text. Add skips
 * objects already present by Equals and rewrites every line each time.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ITools.Forms
{
    public class InfoRichTextBox : RichTextBox {

        private List<object> iLines = new List<object>();
        private List<string> tLines = new List<string>();

        public InfoRichTextBox() : base () {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.ReadOnly = true;
            this.ResumeLayout(false);
        }

        public void Add(object l) {
            if (!iLines.Contains(l)) {
                iLines.Add(l);
                tLines.Add(l.ToString());
                Lines = tLines.ToArray();
            }
        }

    }
}
