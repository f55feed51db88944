/*
 * Image detail view: the base DetailControl takes the record, and the constructor shows its image
 * in a thumbnail once InitializeComponent has created it.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Commonplace.Domain;

namespace Commonplace
{
	public class ImageDetail : DetailControl
	{
		public ImageDetail( ImageDetailRecord detail ) : base( detail )
		{
			InitializeComponent();
		
			_thumb.Image = detail.Image;
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageDetail));
			this._thumb = new Commonplace.ImageThumbnail();
			this.SuspendLayout();
			// 
			// _thumb
			// 
			this._thumb.Image = null;
			this._thumb.Location = new System.Drawing.Point(8, 8);
			this._thumb.Name = "_thumb";
			this._thumb.Size = new System.Drawing.Size(152, 128);
			this._thumb.TabIndex = 0;
			this._thumb.TabStop = false;
			this.Controls.Add(this._thumb);
			// 
			// ImageDetail
			// 
			this.Name = "ImageDetail";
			this.Size = new System.Drawing.Size(512, 160);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private ImageThumbnail _thumb;
	}
}
