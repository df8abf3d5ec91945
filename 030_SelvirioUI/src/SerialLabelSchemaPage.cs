using Selvirio.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// A page of SerialLabelSettingControl over the scheme's columns (the container's dsSerialLabelSchema):
    /// it has changes while the columns have.
    /// </summary>
    public class SerialLabelSchemaPage : FrameBase
    {
        protected SmartSource dsSerialLabelSchema
        {
            get { return Properties.GetValue<SmartSource>("dsSerialLabelSchema"); }
        }

        public override bool HasChanged
        {
            get { return dsSerialLabelSchema.HasChanged; }
        }
    }
}
