namespace Selvirio.UI
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.treeList = new System.Windows.Forms.TreeView();
            this.imageResource = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // treeList
            // 
            resources.ApplyResources(this.treeList, "treeList");
            this.treeList.ImageList = this.imageResource;
            this.treeList.Name = "treeList";
            this.treeList.ShowLines = false;
            this.treeList.ShowRootLines = false;
            // 
            // imageResource
            // 
            resources.ApplyResources(this.imageResource, "imageResource");
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.treeList);
            this.Name = "MainForm";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TreeView treeList;
        private System.Windows.Forms.ImageList imageResource;
    }
}
