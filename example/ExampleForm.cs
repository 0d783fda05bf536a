/*
 * Builds a small window whose Run step hashes the typed text four ways, round-trips it through AES
 * with the password, and round-trips it through one RSA key pair. Each result or refusal is
 * written as a line in the info box. Each of the three blocks goes through Report, so an argument
 * error stops only its own block and becomes a line. The constructor wires the button, Enter in
 * the text box and F1 on the form.
 */
using System;
using System.Windows.Forms;
using ITools.Forms;
using Syrevik.Encryption.Asymmetrical;
using Syrevik.Encryption.Hashing;
using Syrevik.Encryption.Symmetrical;

namespace Example {
    /// <summary>
    /// A text with history, a password and a button: the results of hashing and encrypting the
    /// text are listed in the info box. F1 opens the help dialog.
    /// </summary>
    public class ExampleForm : Form {
        private readonly ComboBoxWithHistory TextComboBox = new ComboBoxWithHistory();
        private readonly TextBox PasswordTextBox = new TextBox();
        private readonly Button RunButton = new Button();
        private readonly InfoRichTextBox InfoBox = new InfoRichTextBox();
        /// <summary>
        /// One pair for the form's lifetime, so every run encrypts and decrypts with the same keys.
        /// </summary>
        private readonly Rsa KeyPair = new Rsa();

        public ExampleForm() {
            Text = "Security example";
            ClientSize = new System.Drawing.Size(640, 400);
            // Lets the form's KeyDown see F1 before the focused control does.
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterScreen;

            TextComboBox.SetBounds(12, 12, 300, 21);
            // Setting the name loads the box's history.
            TextComboBox.Name = "TextComboBox";
            PasswordTextBox.SetBounds(320, 12, 150, 21);
            PasswordTextBox.UseSystemPasswordChar = true;
            RunButton.SetBounds(480, 11, 100, 23);
            RunButton.Text = "Encrypt";
            InfoBox.SetBounds(12, 45, 616, 343);
            InfoBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.AddRange(new Control[] { TextComboBox, PasswordTextBox, RunButton, InfoBox });

            RunButton.Click += (sender, e) => Run();
            TextComboBox.KeyDown += (sender, e) => {
                if (e.KeyCode == Keys.Enter)
                    Run();
            };
            KeyDown += (sender, e) => {
                if (e.KeyCode == Keys.F1) {
                    // Marks the key as used so the focused control does not also act on it.
                    e.Handled = true;
                    using (var help = new HelpForm())
                        help.ShowDialog(this);
                }
            };
        }

        private void Run() {
            string text = TextComboBox.Text;
            string password = PasswordTextBox.Text;
            // Empty text and text already listed are not added, so the history gets no blanks or
            // duplicates.
            if (text != "" && !TextComboBox.Items.Contains(text))
                TextComboBox.Items.Add(text);

            // Empty text makes the first hash call throw ArgumentNullException, so this block adds
            // that one message and skips the other three hashes.
            Report(() => {
                InfoBox.Add("MD5: " + new MD5Hash().GetHash(text));
                InfoBox.Add("SHA1: " + new SHA1Hash().GetHash(text));
                InfoBox.Add("SHA256: " + new SHA256Hash().GetHash(text));
                InfoBox.Add("SHA512: " + new SHA512Hash().GetHash(text));
            });
            // Empty text or an empty password also makes Encrypt throw ArgumentNullException,
            // which Report turns into a line.
            Report(() => {
                var aes = new Aes();
                string cipher = aes.Encrypt(text, password);
                InfoBox.Add("AES: " + cipher);
                InfoBox.Add("AES decrypted: " + aes.Decrypt(cipher, password));
            });
            // Text too long for the key gives ArgumentOutOfRangeException, a subclass of
            // ArgumentException, so it too becomes a line.
            Report(() => {
                string cipher = KeyPair.Encrypt(text);
                InfoBox.Add("RSA: " + cipher);
                InfoBox.Add("RSA decrypted: " + KeyPair.Decrypt(cipher));
            });
        }

        /// <summary>
        /// Runs one step; where a library call refuses the input, its message becomes a line.
        /// </summary>
        private void Report(Action step) {
            try {
                step();
            } catch (ArgumentException ex) {
                InfoBox.Add(ex.Message);
            }
        }
    }
}
