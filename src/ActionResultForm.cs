/*
 * Shows a message above a read-only list and records which of three buttons closed it. Each click
 * handler stores its ActionResult and then closes the form, so callers set Message and List, show
 * the dialog, then read Result. Closing any other way leaves Result at its default of No.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Commonplace {
    public partial class ActionResultForm : Form {
        public enum ActionResult {
            No,
            Yes,
            OneByOne
        }

        public ActionResult Result {
            get { return _result; }
        }

        public string Message {
            set { _message.Text = value; }
            get { return _message.Text; }
        }

        public List<string> List {
            get { return _listData; }
            // Rebuilds the shown items from the new list, one entry per string; a null list throws
            // in the foreach.
            set {
                _listData = value;
                _list.Items.Clear();
                foreach (string item in value)
                    _list.Items.Add(item);
            }
        }

        private ActionResult _result = ActionResult.No;
        private List<string> _listData;

        public ActionResultForm() {
            InitializeComponent();
        }

        private void _noAll_Click(object sender, EventArgs e) {
            _result = ActionResult.No;
            this.Close();
        }

        private void _yesAll_Click(object sender, EventArgs e) {
            _result = ActionResult.Yes;
            this.Close();
        }

        private void _oneByOne_Click(object sender, EventArgs e) {
            _result = ActionResult.OneByOne;
            this.Close();
        }
    }
}
