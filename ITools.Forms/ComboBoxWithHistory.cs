/*
 * A combo box whose list is kept across runs in an XConfig section named after the control.
 * Setting Name calls InitCb, which, until a load succeeds, names the section cbh- plus the
 * lowercased name, fills Items through LoadHistory and starts a timer. Every three seconds the
 * timer compares Items with the snapshot in lItems. On any difference it writes the list back and
 * takes a new snapshot. Until Name is set, nothing is loaded and the timer stays off.
 */
using ITools.Classes;
using ITools.Classes.Config;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ITools.Forms
{
    public class ComboBoxWithHistory : ComboBox
    {
        #region ctor

        public ComboBoxWithHistory()
        {
            InitializeComponent();
        }

        #endregion

        #region private fields

        /// <summary>
        /// Set only when LoadHistory runs to its end; if it throws, InitCb swallows the error and
        /// the next Name assignment tries again.
        /// </summary>
        private bool Loaded = false;
        private bool _ud = false;

        #endregion

        #region public

        [Browsable(true), DefaultValue(15)]
        public int MaxHistoryItems
        {
            get { return _maxHistoryItems; }
            set
            {
                _maxHistoryItems = value;
            }
        }

        /// <summary>
        /// Hides Control.Name so that each assignment also calls InitCb, which does nothing once
        /// history has loaded.
        /// </summary>
        public new string Name {
            get { return base.Name; }
            set {
                base.Name = value;
                InitCb();
            }
        }

        #endregion

        #region private properties

        private string HistorySec { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Writes at most MaxHistoryItems entries as item1..itemN, then empties the next key, where
        /// loading stops, so entries of a longer earlier list do not come back.
        /// </summary>
        private void SaveHistory() {

            int i = 1;
            foreach (var v in this.Items) {
                XConfig.SetValue(HistorySec, string.Format("item{0}", i), v);
                i += 1;
                if (i > MaxHistoryItems)
                    break;
            }
            // With 3 items this writes item1 to item3 and clears item4; with 20 items and a cap of
            // 15 the loop breaks at i = 16 and clears item16.
            XConfig.SetValue(HistorySec, string.Format("item{0}", i), "");
        
        }

        private void LoadHistory() {
            // Stops at the first empty value or at the cap, appending to whatever Items already
            // holds.
            for (int i = 1; i <= MaxHistoryItems; i++) {
                var item = XConfig.GetValue(HistorySec, string.Format("item{0}", i), "").ToString();
                Log.Write(string.Format("Comboboxba Beolvasva: {0}", item));
                if (item == "")
                    break;
                Log.Write(string.Format("Comboboxhoz adva: {0}", item));
                Items.Add(item);
            }
            Loaded = true;
            // The snapshot comes before the timer starts, so the items just loaded do not count as
            // a change and are not written straight back.
            CopyItems();
            ItemCheckerTimer.Enabled = true;
        }

        #endregion

        private System.Windows.Forms.Timer ItemCheckerTimer;
        private System.ComponentModel.IContainer components;
        private int _maxHistoryItems = 15;

        #region init

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ItemCheckerTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.ItemCheckerTimer.Interval = 3000;
            this.ItemCheckerTimer.Tick += new System.EventHandler(this.ItemCheckerTimer_Tick);
            this.ResumeLayout(false);
        }

        private void InitCb() {
            if (!Loaded) {
                HistorySec = string.Format("cbh-{0}", Name.ToLower());
                try {
                    LoadHistory();
                } catch { }
            }
        }

        #endregion

        private void ItemCheckerTimer_Tick(object sender, EventArgs e) {
            if (!ItemsEqual()) {
                SaveHistory();
                CopyItems();
            }
        }

        private List<string> lItems = new List<string>();

        private void CopyItems() {
            lItems.Clear();
            foreach (string i in Items)
                lItems.Add(i);
        }

        private bool ItemsEqual() {
            bool result = true;
            if (lItems.Count != Items.Count) {
                result = false;
            } else {
                for (int i = 0; i < Items.Count; i++)
                    if (Items[i] != (object)lItems[i]) {
                        result = false;
                        break;
                    }
            }
            return result;
        }

    }
}
