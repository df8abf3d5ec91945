using System.Windows.Forms;
using Selvirio.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// The editor page of a serial-label scheme in SerialLabelSettingControl: which columns the label
    /// grid and the editor page show, in which order (SerialLabelEditorPageEdit over the container's
    /// dsSerialLabelSchema). Written from its caller.
    /// </summary>
    public class SerialLabelEditorFrame : SerialLabelSchemaPage
    {
        private readonly SerialLabelEditorPageEdit pageEdit = new SerialLabelEditorPageEdit { Dock = DockStyle.Fill };

        public SerialLabelEditorFrame()
        {
            Controls.Add(pageEdit);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            pageEdit.SerialLabelScheamSource = dsSerialLabelSchema;
        }
    }
}
