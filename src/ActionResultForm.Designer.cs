namespace Commonplace {
    partial class ActionResultForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._list = new System.Windows.Forms.ListBox();
            this._noAll = new System.Windows.Forms.Button();
            this._yesAll = new System.Windows.Forms.Button();
            this._oneByOne = new System.Windows.Forms.Button();
            this._message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _list
            // 
            this._list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._list.FormattingEnabled = true;
            this._list.Location = new System.Drawing.Point(12, 59);
            this._list.Name = "_list";
            this._list.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._list.Size = new System.Drawing.Size(494, 134);
            this._list.TabIndex = 0;
            // 
            // _noAll
            // 
            this._noAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._noAll.Location = new System.Drawing.Point(431, 216);
            this._noAll.Name = "_noAll";
            this._noAll.Size = new System.Drawing.Size(75, 23);
            this._noAll.TabIndex = 1;
            this._noAll.Text = "No to All";
            this._noAll.UseVisualStyleBackColor = true;
            this._noAll.Click += new System.EventHandler(this._noAll_Click);
            // 
            // _yesAll
            // 
            this._yesAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._yesAll.Location = new System.Drawing.Point(350, 216);
            this._yesAll.Name = "_yesAll";
            this._yesAll.Size = new System.Drawing.Size(75, 23);
            this._yesAll.TabIndex = 2;
            this._yesAll.Text = "Yes to All";
            this._yesAll.UseVisualStyleBackColor = true;
            this._yesAll.Click += new System.EventHandler(this._yesAll_Click);
            // 
            // _oneByOne
            // 
            this._oneByOne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._oneByOne.Location = new System.Drawing.Point(269, 216);
            this._oneByOne.Name = "_oneByOne";
            this._oneByOne.Size = new System.Drawing.Size(75, 23);
            this._oneByOne.TabIndex = 3;
            this._oneByOne.Text = "One-by-One";
            this._oneByOne.UseVisualStyleBackColor = true;
            this._oneByOne.Click += new System.EventHandler(this._oneByOne_Click);
            // 
            // _message
            // 
            this._message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._message.Location = new System.Drawing.Point(12, 9);
            this._message.Name = "_message";
            this._message.Size = new System.Drawing.Size(494, 47);
            this._message.TabIndex = 4;
            // 
            // ActionResultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 251);
            this.Controls.Add(this._message);
            this.Controls.Add(this._oneByOne);
            this.Controls.Add(this._yesAll);
            this.Controls.Add(this._noAll);
            this.Controls.Add(this._list);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionResultForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Commonplace";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox _list;
        private System.Windows.Forms.Button _noAll;
        private System.Windows.Forms.Button _yesAll;
        private System.Windows.Forms.Button _oneByOne;
        private System.Windows.Forms.Label _message;
    }
}
