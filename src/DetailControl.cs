/*
 * Binds one DetailRecord to a panel of text boxes, a licence dropdown and a watch checkbox, in
 * both directions. The constructor builds the controls, fills the licence list from CachedConfig,
 * copies the record into the controls through ShowDetail, and only then subscribes to the record's
 * Updated event. After that, each change handler writes one control's value into the record. The
 * record raises Updated, and ShowDetail copies every value back, skipping controls that already
 * match. The Remove button never touches the record; it only raises Remove with this panel as
 * sender.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Commonplace.Domain;

namespace Commonplace
{
	/// <summary>
	/// Detail panel for one file: edits go into the record, and the record's changes show here.
	/// The fields stand right of x = 168, leaving room for a thumbnail at the left.
	/// </summary>
	public class DetailControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised by the Remove button with this panel as sender; the panel does nothing else on
		/// removal, so taking it out of its container is left to whoever subscribes.
		/// </summary>
		public event EventHandler Remove;

		/// <summary>
		/// The record this panel edits and mirrors; it is set once in the constructor and has no
		/// setter.
		/// </summary>
		public DetailRecord Detail
		{
			get { return _detail; }
		}

		/// <summary>
		/// Written by every change handler below and read by ShowDetail; the same record can be
		/// changed from elsewhere, such as ApplyBulk, and the panel follows.
		/// </summary>
		private DetailRecord _detail;
		private System.Windows.Forms.Label _file;
		private System.Windows.Forms.Button _remove;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Each edit control writes its value into the record field of the same name from its
		/// change handler.
		/// </summary>
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _description;
		private System.Windows.Forms.TextBox _source;
		private System.Windows.Forms.TextBox _author;
		private System.Windows.Forms.TextBox _date;
		private System.Windows.Forms.TextBox _categories;
		/// <summary>
		/// Its items are License objects, which the dropdown shows through ToString as their Name;
		/// what reaches the record is the box's text, not the object.
		/// </summary>
		private System.Windows.Forms.ComboBox _license;
		private System.Windows.Forms.CheckBox _watch;

		public DetailControl (DetailRecord detail)
		{
			// InitializeComponent runs before _detail is set. It assigns no text to the edit
			// controls and no Checked value, so no handler that dereferences _detail fires while
			// _detail is still null.
			InitializeComponent ();

			_detail = detail;
			// The items must be in place before ShowDetail puts the record's licence name into the
			// box's text.
			_license.Items.AddRange (CachedConfig.Instance.Licenses.ToArray ());
			// Filling the controls raises their change handlers, which write the same values back
			// into the record. Each write raises Updated, but this panel is not subscribed yet, so
			// nothing echoes back here.
			ShowDetail ();
			// Subscribing last means every later record change, whether made in this panel or
			// elsewhere, refreshes the controls.
			_detail.Updated += new EventHandler (Detail_Updated);
		}

		#region Component Designer generated code
		/// <summary>
		/// Rows sit 24 pixels apart from y = 28. Labels are at x = 168 and 72 wide, so inputs start
		/// at x = 240, and a full-width box of 264 ends at x = 504, leaving 8 pixels of the
		/// 512-wide panel.
		/// </summary>
		private void InitializeComponent ()
		{
			this._file = new System.Windows.Forms.Label ();
			this._remove = new System.Windows.Forms.Button ();
			this.label1 = new System.Windows.Forms.Label ();
			this.label2 = new System.Windows.Forms.Label ();
			this.label3 = new System.Windows.Forms.Label ();
			this.label4 = new System.Windows.Forms.Label ();
			this.label5 = new System.Windows.Forms.Label ();
			this.label6 = new System.Windows.Forms.Label ();
			this.label7 = new System.Windows.Forms.Label ();
			this._name = new System.Windows.Forms.TextBox ();
			this._description = new System.Windows.Forms.TextBox ();
			this._source = new System.Windows.Forms.TextBox ();
			this._author = new System.Windows.Forms.TextBox ();
			this._date = new System.Windows.Forms.TextBox ();
			this._categories = new System.Windows.Forms.TextBox ();
			this._license = new System.Windows.Forms.ComboBox ();
			this._watch = new System.Windows.Forms.CheckBox ();
			// Layout is held until every control is configured and added, then resumed without
			// forcing an immediate layout pass.
			this.SuspendLayout ();
			// 
			// _file
			// 
			this._file.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// The bold font is built from the panel's font as it stands when this runs.
			this._file.Font = new System.Drawing.Font (this.Font, System.Drawing.FontStyle.Bold);
			// The file name spans the top row from x = 168 to 424 and stretches with the panel,
			// while Remove stays pinned right at 432.
			this._file.Location = new System.Drawing.Point (168, 4);
			this._file.Name = "_file";
			this._file.Size = new System.Drawing.Size (256, 20);
			this._file.TabIndex = 0;
			this._file.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _remove
			// 
			this._remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._remove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._remove.Location = new System.Drawing.Point (432, 2);
			this._remove.Name = "_remove";
			this._remove.Size = new System.Drawing.Size (72, 23);
			// TabIndex 17 puts Remove after every other control in tab order, although it sits in
			// the top row.
			this._remove.TabIndex = 17;
			this._remove.Text = "&Remove";
			this._remove.Click += new System.EventHandler (this._remove_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point (168, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (72, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _name
			// 
			this._name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._name.Location = new System.Drawing.Point (240, 28);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size (264, 20);
			this._name.TabIndex = 2;
			this._name.TextChanged += new System.EventHandler (this._name_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point (168, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (72, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Description:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _description
			// 
			this._description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._description.Location = new System.Drawing.Point (240, 52);
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size (264, 20);
			this._description.TabIndex = 4;
			this._description.TextChanged += new System.EventHandler (this._description_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point (168, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size (72, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Source:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _source
			// 
			this._source.Location = new System.Drawing.Point (240, 76);
			this._source.Name = "_source";
			this._source.Size = new System.Drawing.Size (96, 20);
			this._source.TabIndex = 6;
			this._source.TextChanged += new System.EventHandler (this._source_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point (344, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size (64, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "Author:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _author
			// 
			this._author.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._author.Location = new System.Drawing.Point (408, 76);
			this._author.Name = "_author";
			this._author.Size = new System.Drawing.Size (96, 20);
			this._author.TabIndex = 8;
			this._author.TextChanged += new System.EventHandler (this._author_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point (168, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size (72, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Date:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _date
			// 
			this._date.Location = new System.Drawing.Point (240, 100);
			this._date.Name = "_date";
			this._date.Size = new System.Drawing.Size (96, 20);
			this._date.TabIndex = 10;
			this._date.TextChanged += new System.EventHandler (this._date_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point (344, 100);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size (64, 20);
			this.label6.TabIndex = 11;
			this.label6.Text = "Categories:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _categories
			// 
			this._categories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._categories.Location = new System.Drawing.Point (408, 100);
			this._categories.Name = "_categories";
			this._categories.Size = new System.Drawing.Size (96, 20);
			this._categories.TabIndex = 12;
			this._categories.TextChanged += new System.EventHandler (this._categories_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point (168, 124);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size (72, 20);
			this.label7.TabIndex = 13;
			this.label7.Text = "License:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _license
			// 
			this._license.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._license.Location = new System.Drawing.Point (240, 124);
			this._license.Name = "_license";
			// 184 wide, from 240 to 424, so the Watch box fits at 432 in the same row, as Remove
			// does in the top row.
			this._license.Size = new System.Drawing.Size (184, 21);
			this._license.TabIndex = 14;
			// TextChanged, rather than a selection event, so both a picked item and a typed name
			// reach the record.
			this._license.TextChanged += new System.EventHandler (this._license_TextChanged);
			// 
			// _watch
			// 
			this._watch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._watch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._watch.Location = new System.Drawing.Point (432, 124);
			this._watch.Name = "_watch";
			this._watch.Size = new System.Drawing.Size (72, 24);
			this._watch.TabIndex = 15;
			this._watch.Text = "&Watch";
			this._watch.CheckedChanged += new System.EventHandler (this._watch_CheckedChanged);
			// 
			// DetailControl
			// 
			this.Controls.Add (this._watch);
			this.Controls.Add (this._license);
			this.Controls.Add (this.label7);
			this.Controls.Add (this._categories);
			this.Controls.Add (this.label6);
			this.Controls.Add (this._date);
			this.Controls.Add (this.label5);
			this.Controls.Add (this._author);
			this.Controls.Add (this.label4);
			this.Controls.Add (this._source);
			this.Controls.Add (this.label3);
			this.Controls.Add (this._description);
			this.Controls.Add (this.label2);
			this.Controls.Add (this._name);
			this.Controls.Add (this.label1);
			this.Controls.Add (this._remove);
			this.Controls.Add (this._file);
			this.Name = "DetailControl";
			// Design size only; the right-anchored controls grow or move with whatever width the
			// container gives the panel.
			this.Size = new System.Drawing.Size (512, 160);
			this.ResumeLayout (false);
		}
		#endregion

		/// <summary>
		/// Shows the record's values. A control whose text already matches is left alone, so the
		/// caret stays where the user is typing.
		/// </summary>
		private void ShowDetail ()
		{
			// Only the last path segment is shown; for example, a Filename of C:\pics\trip.jpg
			// shows as trip.jpg.
			ShowText (_file, Path.GetFileName (_detail.Filename));
			ShowText (_name, _detail.Name);
			ShowText (_description, _detail.Description);
			ShowText (_source, _detail.Source);
			ShowText (_author, _detail.Author);
			ShowText (_date, _detail.Date);
			ShowText (_categories, _detail.Categories);
			// The stored value is a licence name, so it goes into the dropdown as text, the same
			// form _license_TextChanged writes back.
			ShowText (_license, _detail.License);
			// Assigning Checked the value it already has raises no CheckedChanged, so this needs
			// no ShowText guard.
			_watch.Checked = _detail.Watch;
		}

		/// <summary>
		/// Takes any Control and works through its Text property, so the text boxes and the combo
		/// box share it.
		/// </summary>
		private static void ShowText (Control control, string text)
		{
			// Besides keeping the caret, the comparison ends the round trip. A control left
			// unchanged raises no TextChanged, so its handler does not set the record and raise
			// Updated again.
			if (control.Text != text)
				control.Text = text;
		}

		private void Detail_Updated (object sender, EventArgs e)
		{
			// Any change to any record field redraws every field, so an edit to one field also
			// picks up changes made to others elsewhere.
			ShowDetail ();
		}

		private void _remove_Click (object sender, System.EventArgs e)
		{
			// With no subscriber the click does nothing; the button's own EventArgs are passed on.
			if (null != Remove)
				Remove (this, e);
		}

		private void _name_TextChanged (object sender, System.EventArgs e)
		{
			// Each keystroke sets the record, which raises Updated and runs ShowDetail here;
			// ShowText finds _name already equal and leaves it, caret included.
			_detail.Name = _name.Text;
		}

		private void _description_TextChanged (object sender, System.EventArgs e)
		{
			_detail.Description = _description.Text;
		}

		private void _source_TextChanged (object sender, System.EventArgs e)
		{
			_detail.Source = _source.Text;
		}

		private void _author_TextChanged (object sender, System.EventArgs e)
		{
			_detail.Author = _author.Text;
		}

		private void _date_TextChanged (object sender, System.EventArgs e)
		{
			_detail.Date = _date.Text;
		}

		private void _categories_TextChanged (object sender, System.EventArgs e)
		{
			_detail.Categories = _categories.Text;
		}

		private void _license_TextChanged (object sender, System.EventArgs e)
		{
			// Stores the displayed text, that is, the licence's Name, not the License object or
			// its Data.
			_detail.License = _license.Text;
		}

		private void _watch_CheckedChanged (object sender, System.EventArgs e)
		{
			// Checked changes raise Updated too, so other listeners see a ticked box at once.
			_detail.Watch = _watch.Checked;
		}
	}
}
