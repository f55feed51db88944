/*
 * A user control that shows an image inside a panel sized to the image's aspect ratio, as large as
 * the control allows and centered along the other axis. Setting Image or resizing the control
 * recomputes the panel bounds, and the stretched picture box fills the panel inside a 2-pixel
 * padding. That padding acts as a border that takes the hot-track color while the mouse is over
 * the picture, and clicks on the picture or panel are raised as the control's own Click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Commonplace {
    public class ImageThumbnail : UserControl {
        private PictureBox _picture;
        private Panel _imgPanel;

        /// <summary>
        /// Setting applies the cursor to the panel and picture box that cover the image area.
        /// </summary>
        public override Cursor Cursor {
            get { return base.Cursor; }
            set { 
                _imgPanel.Cursor = value;
                _picture.Cursor = value;
            }
        }

        /// <summary>
        /// Image to be displayed in the thumbnail.
        /// </summary>
        public Image Image { 
            get { return _picture.Image; }
            set {
                _picture.Image = value;
                // A new image can have a different aspect ratio, so the panel must be refit.
                ResizeImagePanel();
            }
        }
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructs a thumbnail view of an image.
        /// </summary>
        public ImageThumbnail() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            _picture = new System.Windows.Forms.PictureBox();
            _imgPanel = new System.Windows.Forms.Panel();
            _imgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _picture
            // 
            _picture.Dock = System.Windows.Forms.DockStyle.Fill;
            _picture.Location = new System.Drawing.Point(2, 2);
            _picture.Name = "_picture";
            _picture.Size = new System.Drawing.Size(108, 132);
            _picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            _picture.TabIndex = 0;
            _picture.TabStop = false;
            _picture.Click += new System.EventHandler(_picture_Click);
            _picture.MouseEnter += new System.EventHandler(_picture_MouseEnter);
            _picture.MouseLeave += new System.EventHandler(_picture_MouseLeave);
            // 
            // _imgPanel
            // 
            _imgPanel.Controls.Add(_picture);
            _imgPanel.DockPadding.All = 2;
            _imgPanel.Location = new System.Drawing.Point(40, 16);
            _imgPanel.Name = "_imgPanel";
            _imgPanel.Size = new System.Drawing.Size(112, 136);
            _imgPanel.TabIndex = 1;
            _imgPanel.Click += new System.EventHandler(_imgPanel_Click);
            // 
            // ImageThumbnail
            // 
            this.Controls.Add(_imgPanel);
            this.Name = "ImageThumbnail";
            this.Size = new System.Drawing.Size(200, 168);
            _imgPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnResize(EventArgs e) {
            base.OnResize (e);
            ResizeImagePanel();
        }

        /// <summary>
        /// Resize the image panel to fit the existing image.
        /// </summary>
        private void ResizeImagePanel() {
            // if the image is null, don't try to resize anything
            Image	img = _picture.Image;
            // With no image there is no ratio to fit, so the panel keeps its previous bounds.
            if (null == img) return;

            // find image aspect-ratios
            float	imgAspect = (float) img.Height / (float) img.Width;
            float	panAspect = (float) this.Height / (float) this.Width;

            // compare aspect ratios
            bool	fitHorz = true;
            // fitHorz means width is the limit: it is true when the image is relatively wider than
            // the control, e.g. a 400x200 image (0.5) in a 200x168 control (0.84).
            if (img.Height > img.Width) {
                fitHorz = false;
                if (panAspect > imgAspect) fitHorz = true;
            } else {
                if (imgAspect > panAspect) fitHorz = false;
            }

            // resize panel to fit
            int		newHeight = 0;
            int		newWidth = 0;
            // For that example the panel becomes 200x100 with Top (168-100)/2 = 34.
            if (fitHorz) {
                newWidth = this.Width;
                newHeight = (int) (newWidth * imgAspect);
                _imgPanel.Height = newHeight;
                _imgPanel.Width = newWidth;
                _imgPanel.Left = 0;
                _imgPanel.Top = (this.Height - newHeight) / 2;
            } else {
                newHeight = this.Height;
                // Height-limited case, e.g. a 100x200 image (aspect 2) in 200x168 gives a panel 84
                // wide with Left 58.
                newWidth = (int) (newHeight / imgAspect);
                _imgPanel.Height = newHeight;
                _imgPanel.Width = newWidth;
                _imgPanel.Top = 0;
                _imgPanel.Left = (this.Width - newWidth) / 2;
            }
        }

        private void _picture_MouseEnter(object sender, EventArgs e) {
            // Colors the panel's padding strip around the picture as a hover highlight.
            _imgPanel.BackColor = System.Drawing.SystemColors.HotTrack;
        }

        private void _picture_MouseLeave(object sender, EventArgs e) {
            _imgPanel.BackColor = System.Drawing.SystemColors.Control;
        }

        private void _imgPanel_Click(object sender, EventArgs e) {
            // Forwarded so Click handlers on the thumbnail fire wherever the image area is
            // clicked.
            this.OnClick(e);
        }

        private void _picture_Click(object sender, EventArgs e) {
            this.OnClick(e);
        }
    }
}
