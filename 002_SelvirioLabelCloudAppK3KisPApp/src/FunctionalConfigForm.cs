/*
 * Supplies the K3 KIS serial label settings that the shared functional-config base form reads: a
 * label control type, a serial number prefix, a query service name, and a functional node id
 * fetched from the database on first use and cached.
 */
using System;
using System.Windows.Forms;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public partial class FunctionalConfigForm : KingdeeCommon.KdFunctionalConfigBaseForm
    {
        public FunctionalConfigForm()
        {
            InitializeComponent();
        }

        protected override string MakingLabelControlTypeStr
        {
            // Assembly-qualified form: the full type name, then the assembly that holds it.
            get { return "Selvirio.LabelCloudApp.K3KisPApp.K3pMakingLabelControl, Selvirio.LabelCloudApp.K3KisPApp"; }
        }

        private Guid serialLabelNodeId = Guid.Empty;
        protected override Guid SerialLabelNodeId
        {
            get
            {
                // Guid.Empty means not yet fetched, so the lookup runs on first access for this
                // form's instance id and later reads reuse the cached value.
                if (serialLabelNodeId == Guid.Empty)
                    serialLabelNodeId = (Guid)DbSelvirio.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3pSerialLabelGroup' and FInstanceId=@fid", new IgnoreCaseHashtable { { "@fid", FunctionalInfo["FInstanceId"] } });
                return serialLabelNodeId;
            }
        }
        protected override string SerialFunNumPrex
        {
            get { return "KISP"; }
        }
        protected override string QuerySourceServiceName
        {
            get { return "K3pQuerySource"; }
        }
    }
}
