/*
 * xUnit tests drive the shared forms and controls through their public members: HelpForm's About
 * and Help tabs, ComboBoxWithHistory's saved history, XConfig's defaults and InfoRichTextBox's
 * duplicate check. The tests read and write the settings file, help file and log beside the test
 * host, so each test sets up the state it needs instead of assuming a clean start.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ITools.Classes.Config;
using ITools.Forms;
using Xunit;

// The forms share one settings file and one help file beside the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelpFormTests : IDisposable {
    private static readonly string HelpFile = Path.ChangeExtension(Application.ExecutablePath, ".md");

    public HelpFormTests() {
        // Makes an exception raised while a form loads or shows reach the test instead of the
        // thread-exception dialog.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        // Each test starts with a fresh help file, and Dispose removes it.
        File.WriteAllText(HelpFile, "# Help\n\nSome *help* text.");
    }

    public void Dispose() {
        File.Delete(HelpFile);
    }

    private static string TextOf(Form form, string control) {
        // Single fails the test when the name is missing or used twice.
        return form.Controls.Find(control, true).Single().Text;
    }

    [Fact]
    public void AboutTabShowsTheStoredProductData() {
        XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductTitle, "Crypto Tool");
        XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductVersion, "2.1");
        XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.VersionBuild, 345);
        XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.Company, "Example Ltd.");
        XConfig.SetValue(AboutConfigStrings.configname, AboutConfigStrings.ReleaseYear, 2024);

        using (var form = new HelpForm()) {
            form.Show();

            // Title, version and build are joined into one line: "Crypto Tool", "2.1" and 345.
            Assert.Equal("Crypto Tool 2.1 build 345", TextOf(form, "ProductTextBox"));
            Assert.Equal("© 2024", TextOf(form, "CopyrightLabel"));
            Assert.Equal("Example Ltd.", TextOf(form, "NameLinkLabel"));
        }
    }

    [Fact]
    public void HelpTabReadsTheHelpFileBesideTheExecutableWhenShown() {
        // A locked help file shows that it is the one read.
        using (var form = new HelpForm())
        using (File.Open(HelpFile, FileMode.Open, FileAccess.Read, FileShare.None)) {
            // FileShare.None makes any other open of that path fail, so the IOException from Show
            // proves the help text is read from this exact file.
            Assert.ThrowsAny<IOException>(() => form.Show());
        }

        File.Delete(HelpFile);
        // With no help file, Show still succeeds and the help tab is selected.
        using (var form = new HelpForm()) {
            form.Show();

            var tabs = (TabControl)form.Controls.Find("HelpTabControl", true).Single();
            Assert.Equal("HelpTabPage", tabs.SelectedTab.Name);
        }
    }
}

public class ComboBoxWithHistoryTests {
    /// <summary>
    /// Pumps messages until the box's three-second timer has saved the given item key.
    /// </summary>
    private static void WaitForSave(string name, string key) {
        // The box's settings section is "cbh-" plus its lowercased name; the loop gives up after
        // 15 seconds.
        var until = DateTime.Now.AddSeconds(15);
        while (XConfig.GetValue("cbh-" + name.ToLower(), key, "").ToString() == "" && DateTime.Now < until) {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }

    private static string[] ItemsOf(ComboBox box) {
        return box.Items.Cast<string>().ToArray();
    }

    [Fact]
    public void ANewBoxOfTheSameNameGetsTheSavedItems() {
        // A fresh GUID in the name keeps history saved by earlier runs out of this test.
        string name = "Text" + Guid.NewGuid().ToString("N");
        using (var first = new ComboBoxWithHistory()) {
            first.Name = name;
            first.Items.Add("alpha");
            first.Items.Add("beta");
            // Waits for item2, the key of the second and last item.
            WaitForSave(name, "item2");
        }

        using (var second = new ComboBoxWithHistory()) {
            second.Name = name;
            Assert.Equal(new[] { "alpha", "beta" }, ItemsOf(second));
        }
        // Adding an item also writes a line naming it to the log beside the executable.
        Assert.Contains("Comboboxhoz adva: beta", File.ReadAllText(Path.ChangeExtension(Application.ExecutablePath, ".log")));
    }

    [Fact]
    public void SavesNoMoreThanMaxHistoryItems() {
        string name = "Text" + Guid.NewGuid().ToString("N");
        using (var first = new ComboBoxWithHistory()) {
            first.MaxHistoryItems = 2;
            first.Name = name;
            first.Items.AddRange(new object[] { "one", "two", "three" });
            // With the limit at 2, item2 is the last key saved and "three" is dropped.
            WaitForSave(name, "item2");
        }

        using (var second = new ComboBoxWithHistory()) {
            second.Name = name;
            Assert.Equal(new[] { "one", "two" }, ItemsOf(second));
        }
    }
}

public class XConfigTests {
    [Fact]
    public void GetValueGivesTheDefaultUntilSetValueStoresTheKey() {
        // Deleting the settings file makes every lookup fall back to its default.
        File.Delete(Path.ChangeExtension(Application.ExecutablePath, ".xml"));
        Assert.Equal("none", XConfig.GetValue("cbh-my box", "item1", "none"));

        // Characters special in XML round-trip unchanged.
        XConfig.SetValue("cbh-my box", "item1", "first & <last>");

        Assert.Equal("first & <last>", XConfig.GetValue("cbh-my box", "item1", "none"));
        Assert.Equal("none", XConfig.GetValue("cbh-my box", "item2", "none"));
        Assert.Equal("none", XConfig.GetValue("other", "item1", "none"));
    }
}

public class InfoRichTextBoxTests {
    [Fact]
    public void IsReadOnlyAndAddSkipsALineItAlreadyHolds() {
        using (var box = new InfoRichTextBox()) {
            Assert.True(box.ReadOnly);
            box.Add("first");
            box.Add("second");
            box.Add("first");

            // The third Add is skipped because "first" is already a line.
            Assert.Equal(new[] { "first", "second" }, box.Lines);
        }
    }
}
