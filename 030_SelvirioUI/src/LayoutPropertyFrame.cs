// Written for the build from its caller (DynamicBuilderForm, the master layout node): shows the card layout
// of the dynamic document's master source, built by DataLayoutBuilder from the layout row (dsLayout:
// FLayoutStream, FBaseEditType); ShowCustomization opens the layout's customization, SaveLayoutInfo writes
// the arranged layout back into that row.
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraDataLayout;
using DevExpress.XtraLayout;
using Furious.Data;

namespace Selvirio.UI
{
    public class LayoutPropertyFrame : FrameBase
    {
        private readonly DataLayoutControl dataLayoutControl = new DataLayoutControl { Dock = DockStyle.Fill };
        private readonly DataLayoutBuilder layoutBuilder = new DataLayoutBuilder();
        private bool showCustomization;

        public LayoutPropertyFrame()
        {
            this.Controls.Add(this.dataLayoutControl);
        }

        /// <summary>The dynamic document's layout row (FLayoutStream, FBaseEditType).</summary>
        public SmartSource LayoutSource
        {
            get { return (SmartSource)Properties["LayoutSource"]; }
        }

        /// <summary>The master source the layout shows.</summary>
        public SmartSource BuilderSource
        {
            get { return (SmartSource)Properties["BuilderSource"]; }
        }

        public bool ShowCustomization
        {
            get { return this.showCustomization; }
            set
            {
                this.showCustomization = value;
                if (value)
                    this.dataLayoutControl.ShowCustomizationForm();
                else
                    this.dataLayoutControl.HideCustomizationForm();
            }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            LayoutInfo setting = this.layoutBuilder.LayoutSetting;
            setting.LayoutControl = this.dataLayoutControl;
            setting.LayoutGroup = this.dataLayoutControl.Root;
            setting.SmartSource = this.BuilderSource;
            setting.IsXml = false;
            LoadLayoutRow(setting);
            this.layoutBuilder.BuildDataLayout();
        }

        private void LoadLayoutRow(LayoutInfo setting)
        {
            var row = this.LayoutSource.CurrentRowView;
            if (row == null) return;
            setting.LayoutStream = new MemoryStream(row["FLayoutStream"] as byte[] ?? new byte[0]);
            setting.EditTypeString = row["FBaseEditType"] as string ?? string.Empty;
        }

        /// <summary>
        /// Writes the arranged layout and the editors' types into the layout row.
        /// </summary>
        public void SaveLayoutInfo()
        {
            LayoutInfo info = this.layoutBuilder.SaveDataLayout();
            var row = this.LayoutSource.CurrentRowView;
            row["FLayoutStream"] = info.LayoutStream.ToArray();
            row["FBaseEditType"] = info.EditTypeString;
            row.EndEdit();
        }
    }
}
