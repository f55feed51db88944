/*
 * Hosts the file list under a menu and runs the workflow. Add files creates one record per chosen
 * file through FileTypeRecognizer and adds it to the DetailList. Bulk edit collects values in
 * BulkPopulatePopup, confirms them in ActionResultForm and writes them into the listed records
 * through ApplyBulk. Clear empties the list, and Options saves the settings, then refreshes
 * CachedConfig. New records take their licence and watch defaults from CachedConfig when they are
 * added. When the window first shows, an update check runs if the settings ask for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Commonplace.Controller;
using Commonplace.Domain;

namespace Commonplace
{
	/// <summary>
	/// The main window: the list of files and the menu that sets every part going.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip _menu;
		private System.Windows.Forms.ToolStripMenuItem _addFiles;
		private System.Windows.Forms.ToolStripMenuItem _bulkEdit;
		private System.Windows.Forms.ToolStripMenuItem _clear;
		private System.Windows.Forms.ToolStripMenuItem _options;
		private System.Windows.Forms.OpenFileDialog _pickFiles;
		private DetailList _detailList;

		public MainForm ()
		{
			InitializeComponent ();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent ()
		{
			this._menu = new System.Windows.Forms.MenuStrip ();
			this._addFiles = new System.Windows.Forms.ToolStripMenuItem ();
			this._bulkEdit = new System.Windows.Forms.ToolStripMenuItem ();
			this._clear = new System.Windows.Forms.ToolStripMenuItem ();
			this._options = new System.Windows.Forms.ToolStripMenuItem ();
			this._pickFiles = new System.Windows.Forms.OpenFileDialog ();
			this._detailList = new Commonplace.DetailList ();
			this._menu.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _menu
			// 
			this._menu.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
				this._addFiles,
				this._bulkEdit,
				this._clear,
				this._options});
			this._menu.Location = new System.Drawing.Point (0, 0);
			this._menu.Name = "_menu";
			this._menu.Size = new System.Drawing.Size (560, 24);
			this._menu.TabIndex = 0;
			// 
			// _addFiles
			// 
			this._addFiles.Name = "_addFiles";
			this._addFiles.Text = "&Add files...";
			this._addFiles.Click += new System.EventHandler (this._addFiles_Click);
			// 
			// _bulkEdit
			// 
			this._bulkEdit.Name = "_bulkEdit";
			this._bulkEdit.Text = "&Bulk edit...";
			this._bulkEdit.Click += new System.EventHandler (this._bulkEdit_Click);
			// 
			// _clear
			// 
			this._clear.Name = "_clear";
			this._clear.Text = "&Clear";
			this._clear.Click += new System.EventHandler (this._clear_Click);
			// 
			// _options
			// 
			this._options.Name = "_options";
			this._options.Text = "&Options...";
			this._options.Click += new System.EventHandler (this._options_Click);
			// 
			// _pickFiles
			// 
			this._pickFiles.Filter = FileTypeRecognizer.Instance.FileSelectionMask;
			this._pickFiles.Multiselect = true;
			// 
			// _detailList
			// 
			this._detailList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._detailList.Location = new System.Drawing.Point (0, 24);
			this._detailList.Name = "_detailList";
			this._detailList.Size = new System.Drawing.Size (560, 456);
			this._detailList.TabIndex = 1;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.ClientSize = new System.Drawing.Size (560, 480);
			this.Controls.Add (this._detailList);
			this.Controls.Add (this._menu);
			this.MainMenuStrip = this._menu;
			this.Name = "MainForm";
			this.Text = "Wikimedia Commonplace";
			// The update check hangs on Shown, so it starts only once the window is on screen.
			this.Shown += new System.EventHandler (this.MainForm_Shown);
			this._menu.ResumeLayout (false);
			this._menu.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
		#endregion

		/// <summary>
		/// Adds a record for each file, taking the default licence and watch setting. Returns the
		/// files that could not be added (unknown type or unreadable image).
		/// </summary>
		public List<string> AddFiles (string[] filenames)
		{
			List<string> skipped = new List<string> ();
			// List layout is held while the records go in, and it is released in finally even if
			// an exception other than ArgumentException escapes.
			_detailList.LayoutSuspended = true;
			try
			{
				foreach (string filename in filenames)
				{
					try
					{
						// GetFileType gives a Type, and Activator builds it with its parameterless
						// constructor. An ArgumentException anywhere in this block puts the file
						// in the skipped list, and the loop moves on to the next file.
						DetailRecord record = (DetailRecord)Activator.CreateInstance (
							FileTypeRecognizer.Instance.GetFileType (filename));
						// The defaults are read from the cached settings as each file is added.
						record.License = CachedConfig.Instance.DefaultLicense;
						record.Watch = CachedConfig.Instance.WatchPages;
						// Setting the file name loads an image, so it comes last.
						record.Filename = filename;
						// A record reaches the list only after all its fields are set, so a file
						// that fails earlier is never listed.
						_detailList.AddFile (record);
					}
					catch (ArgumentException)
					{
						skipped.Add (filename);
					}
				}
			}
			finally
			{
				_detailList.LayoutSuspended = false;
			}
			// An empty list means every file was added.
			return skipped;
		}

		/// <summary>
		/// Applies the bulk values to the records as the answer says; One-by-One asks for each file.
		/// An empty field leaves the record's field as it is, and each name gets a unique number.
		/// </summary>
		public void ApplyBulk (DetailRecord bulk, bool watchSet, ActionResultForm.ActionResult answer)
		{
			// No leaves every record unchanged.
			if (ActionResultForm.ActionResult.No == answer)
				return;

			// number counts only records that receive the name, so files declined in One-by-One
			// leave no gap. With the bulk name Trip and three files where the second is declined,
			// the names are Trip 1 and Trip 2.
			int number = 0;
			foreach (DetailRecord record in _detailList.Details)
			{
				// In One-by-One mode, any answer but Yes skips this record entirely, not just its
				// name.
				if (ActionResultForm.ActionResult.OneByOne == answer && DialogResult.Yes != MessageBox.Show (this,
					string.Format ("Apply the values to {0}?", Path.GetFileName (record.Filename)),
					this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					continue;

				if (string.Empty != bulk.Name)
					record.Name = string.Format ("{0} {1}", bulk.Name, ++number);
				if (string.Empty != bulk.Description)
					record.Description = bulk.Description;
				if (string.Empty != bulk.Source)
					record.Source = bulk.Source;
				if (string.Empty != bulk.Author)
					record.Author = bulk.Author;
				if (string.Empty != bulk.Date)
					record.Date = bulk.Date;
				if (string.Empty != bulk.Categories)
					record.Categories = bulk.Categories;
				if (string.Empty != bulk.License)
					record.License = bulk.License;
				// Watch is a bool with no empty state, so the popup's separate watchSet flag
				// decides whether it applies.
				if (watchSet)
					record.Watch = bulk.Watch;
			}
		}

		private void MainForm_Shown (object sender, EventArgs e)
		{
			// When the setting is on, an AutoUpdate is created and asked for a new file; this form
			// does not use any result.
			if (CachedConfig.Instance.Autoupdate)
				new AutoUpdate ().GetNewFile ();
		}

		private void _addFiles_Click (object sender, EventArgs e)
		{
			// Cancelling the picker adds nothing.
			if (DialogResult.OK != _pickFiles.ShowDialog (this))
				return;

			List<string> skipped = AddFiles (_pickFiles.FileNames);
			// Skipped files are reported together in one warning, one path per line, after the
			// others were added.
			if (skipped.Count > 0)
				MessageBox.Show (this, "These files could not be added:\r\n\r\n" + string.Join ("\r\n", skipped.ToArray ()),
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void _bulkEdit_Click (object sender, EventArgs e)
		{
			// Both dialogs are disposed when the handler leaves, including on the early return.
			using (BulkPopulatePopup popup = new BulkPopulatePopup ())
			{
				if (DialogResult.OK != popup.ShowDialog (this))
					return;

				using (ActionResultForm confirm = new ActionResultForm ())
				{
					List<string> names = new List<string> ();
					// The confirmation lists every record currently in the list, by file name
					// without its path.
					foreach (DetailRecord record in _detailList.Details)
						names.Add (Path.GetFileName (record.Filename));
					confirm.Message = "Apply the bulk values to these files?";
					confirm.List = names;
					// The dialog's return value is ignored; confirm.Result alone decides, and the
					// tests expect closing without a button to give No.
					confirm.ShowDialog (this);
					ApplyBulk (popup.BulkRecord, popup.WatchSet, confirm.Result);
				}
			}
		}

		private void _clear_Click (object sender, EventArgs e)
		{
			_detailList.ClearFiles ();
		}

		private void _options_Click (object sender, EventArgs e)
		{
			using (OptionsDialog dialog = new OptionsDialog ())
			{
				if (DialogResult.OK != dialog.ShowDialog (this))
					return;

				// The settings are written first, then Refresh reloads the cache, so later reads
				// such as the defaults for added files see the new values.
				dialog.SaveConfig ();
				CachedConfig.Instance.Refresh ();
			}
		}
	}
}
