/*
 * Shows a vertical stack of DetailControl editors, one per DetailRecord, inside a scroll panel.
 * AddFile creates a control through the record and subscribes to its Remove event. Removal,
 * whether from that event or from Remove, goes through Detail_Remove, so the record list, the
 * control list and the panel's children stay in step. Rearrange positions every control by its
 * list index, and LayoutSuspended lets a caller batch many additions before one final layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Commonplace.Domain;
using System.Collections.ObjectModel;

namespace Commonplace
{
	public class DetailList : System.Windows.Forms.UserControl
	{
		public bool LayoutSuspended
		{
			get { return _layoutSuspended; }
			set
			{
				_layoutSuspended = value;
				// Suspending both this control and its panel lets a batch of AddFile calls skip
				// intermediate layouts; clearing the flag resumes them in reverse order and runs
				// Rearrange once.
				if (value)
				{
					this.SuspendLayout ();
					_displayPanel.SuspendLayout ();
				}
	
				else
				{
					_displayPanel.ResumeLayout ();
					this.ResumeLayout ();
					Rearrange ();
				}
			}
		}

		public ReadOnlyCollection<DetailControl> DetailControls
		{
			get { return _detailControls.AsReadOnly (); }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private VScrollPanel _displayPanel;
		private System.ComponentModel.Container components = null;
		private List<DetailControl> _detailControls = new List<DetailControl> ();
		private List<DetailRecord> _details = new List<DetailRecord>();
		private bool _layoutSuspended = false;

		#region Methods
		/// <summary>
		/// Returns the list this control edits itself, kept in the same order as the controls.
		/// </summary>
		public List<DetailRecord> Details
		{
			get { return _details; }
		}

		public DetailList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		public void Remove (DetailRecord record)
		{
			foreach (DetailControl control in _detailControls)
			{
				if (control.Detail == record)
				{
					Detail_Remove (control, EventArgs.Empty);
					// Detail_Remove removes from _detailControls, so the loop must stop before
					// enumerating the changed list.
					break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._displayPanel = new VScrollPanel ();
			this.SuspendLayout();
			// 
			// _displayPanel
			// 
			this._displayPanel.AutoScroll = true;
			this._displayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._displayPanel.Location = new System.Drawing.Point(0, 0);
			this._displayPanel.Name = "_displayPanel";
			this._displayPanel.Size = new System.Drawing.Size(536, 288);
			this._displayPanel.TabIndex = 0;
			// 
			// ImageDetailList
			// 
			this.Controls.Add(this._displayPanel);
			this.Name = "ImageDetailList";
			this.Size = new System.Drawing.Size(536, 288);
			this.ResumeLayout(false);

		}
		#endregion

		public void ClearFiles ()
		{
			_displayPanel.Controls.Clear ();
			foreach (DetailControl control in _detailControls)
				control.Dispose ();
			_detailControls.Clear ();
			_details.Clear ();
		}

		public void AddFile (DetailRecord detail)
		{
			_details.Add (detail);
			DetailControl detailControl = detail.CreateDetailControl ();
			detailControl.Remove += new EventHandler (Detail_Remove);
			_detailControls.Add (detailControl); 
			AddDetail (detailControl);
		}

		#region Private Methods
		private void Detail_Remove (object sender, EventArgs e)
		{
            DetailControl control = sender as DetailControl;
			if (null == control)
				return;

			_displayPanel.Controls.Remove (control);
			_detailControls.Remove (control);
			_details.Remove (control.Detail);
			control.Remove -= new EventHandler (Detail_Remove);
			control.Dispose ();

			Rearrange ();
		}

		private void AddDetail (DetailControl d)
		{
			_displayPanel.Controls.Add (d);

			Size original = _displayPanel.ClientSize;
			Rearrange ();
			// Adding a control can make the vertical scrollbar appear, which narrows ClientSize; a
			// second pass then refits the widths.
			if (!_displayPanel.ClientSize.Equals (original))
				Rearrange ();
		}

		private void Rearrange ()
		{
			// Skips its own suspend and resume while LayoutSuspended holds them, keeping the calls
			// paired.
			if (!_layoutSuspended)
				_displayPanel.SuspendLayout ();
			for (int i = 0; i < _detailControls.Count; ++i)
			{
				DetailControl current = _detailControls [i];
				// Rows are 180 pixels apart with 160-pixel-high controls, leaving a 20-pixel gap;
				// AutoScrollPosition is negative when scrolled, so with Y at -100 the third
				// control (i = 2) gets Top 260.
				current.Top = (i * 180) + _displayPanel.AutoScrollPosition.Y;
				current.Height = 160;
				current.Left = _displayPanel.AutoScrollPosition.X;
				current.Width = _displayPanel.ClientSize.Width - 10;
				current.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}
			if (!_layoutSuspended)
				_displayPanel.ResumeLayout ();
		}
		#endregion
	}
}
