/*
 * Writes the About data into the settings file that HelpForm reads, then runs the example form
 * until it closes.
 */
using System;
using System.Windows.Forms;
using ITools.Classes.Config;
using ITools.Forms;

namespace Example {
    static class Program {
        /// <summary>
        /// Stores the About data that HelpForm shows, then runs the example form.
        /// </summary>
        [STAThread]
        static void Main() {
            // Each call loads, changes and saves the file, so these values replace any stored
            // earlier on every start; numbers are stored as invariant-culture text.
            XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductTitle, "Security example");
            XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductVersion, "1.0");
            XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.VersionBuild, 1);
            XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.Company, "Example Company");
            XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ReleaseYear, 2026);

            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
