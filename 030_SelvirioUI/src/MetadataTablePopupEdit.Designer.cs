namespace Selvirio.UI
{
	partial class MetadataTablePopupEdit
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.image = new System.Windows.Forms.PictureBox();
			this.pcEdit = new DevExpress.XtraEditors.PopupContainerEdit();
			this.text = new DevExpress.XtraEditors.TextEdit();
			this.txtValue = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pcEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.text.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// image
			// 
			this.image.BackColor = System.Drawing.Color.White;
			this.image.Location = new System.Drawing.Point(2, 2);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(17, 17);
			this.image.TabIndex = 5;
			this.image.TabStop = false;
			// 
			// pcEdit
			// 
			this.pcEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pcEdit.Location = new System.Drawing.Point(23, 1);
			this.pcEdit.Name = "pcEdit";
			this.pcEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pcEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.pcEdit.Size = new System.Drawing.Size(250, 19);
			this.pcEdit.TabIndex = 3;
			// 
			// text
			// 
			this.text.Dock = System.Windows.Forms.DockStyle.Top;
			this.text.Location = new System.Drawing.Point(0, 0);
			this.text.Name = "text";
			this.text.Size = new System.Drawing.Size(274, 21);
			this.text.TabIndex = 4;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(0, 0);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(100, 21);
			this.txtValue.TabIndex = 6;
			this.txtValue.Visible = false;
			// 
			// MetadataTablePopupEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.image);
			this.Controls.Add(this.pcEdit);
			this.Controls.Add(this.text);
			this.Controls.Add(this.txtValue);
			this.Name = "MetadataTablePopupEdit";
			this.Size = new System.Drawing.Size(274, 21);
			((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pcEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.text.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox image;
		private DevExpress.XtraEditors.PopupContainerEdit pcEdit;
		private DevExpress.XtraEditors.TextEdit text;
		private DevExpress.XtraEditors.TextEdit txtValue;
	}
}
