/*
 * Configuration form for K3WiseApp serial-label functions. It gives its base form the
 * making-control type name, the "K3WS" function-number prefix, the "K3wQuerySource" service name
 * and the serial-label node id.
 */
namespace Selvirio.LabelCloudApp.K3WiseApp
{
	using System;
	using System.Windows.Forms;
	using Selvirio.Common;
	using Selvirio.LabelCloudApp.KingdeeCommon;

	public partial class FunctionalConfigForm : KdFunctionalConfigBaseForm
	{
        private Guid serialLabelNodeId = Guid.Empty;
		public FunctionalConfigForm()
			: base()
		{

            InitializeComponent();
		}

        protected override string MakingLabelControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3WiseApp.K3wMakingLabelControl, Selvirio.LabelCloudApp.K3WiseApp"; }
        }

        protected override Guid SerialLabelNodeId
        {
            get {
                if (serialLabelNodeId == Guid.Empty)
                {
                    // The node is looked up under the instance of the functional being edited, not
                    // the active instance. FunctionalInfo must therefore be set before this
                    // property is first read. Once found, the id is cached.
                    serialLabelNodeId = (Guid)DbSelvirio.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3wSerialLabelGroup' and FInstanceId=@fid",new IgnoreCaseHashtable() { {"@fid",FunctionalInfo["FInstanceId"]} });
                }
                return serialLabelNodeId; }
        }

        protected override string SerialFunNumPrex
        {
            get { return "K3WS"; }
        }

        protected override string QuerySourceServiceName
        {
            get
            {
                return "K3wQuerySource";
            }
        }
	}
}
