using System.Windows.Forms;
using Selvirio.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// The editor page of a serial-label scheme in SerialLabelSettingControl: which columns the label
    /// grid and the editor page show, in which order (SerialLabelEditorPageEdit over the container's
    /// dsSerialLabelSchema). Written from its caller.
    /// </summary>
    public class SerialLabelEditorFrame : FrameBase
    {
        private readonly SerialLabelEditorPageEdit pageEdit = new SerialLabelEditorPageEdit { Dock = DockStyle.Fill };

        public SerialLabelEditorFrame()
        {
            Controls.Add(pageEdit);
        }

        protected SmartSource dsSerialLabelSchema
        {
            get { return Properties.GetValue<SmartSource>("dsSerialLabelSchema"); }
        }

        public override bool HasChanged
        {
            get { return dsSerialLabelSchema.HasChanged; }
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            pageEdit.SerialLabelScheamSource = dsSerialLabelSchema;
        }
    }
}
