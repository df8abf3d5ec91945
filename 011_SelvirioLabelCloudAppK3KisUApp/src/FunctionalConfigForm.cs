/*
 * Supplies the base serial-label settings form with its specifics: a control type name, a node id
 * looked up once from the database, a function number prefix and a query service name.
 */
using System;
using System.Windows.Forms;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public partial class FunctionalConfigForm : KdFunctionalConfigBaseForm
    {
        /// <summary>
        /// Caches the node id; Guid.Empty means it has not been loaded yet.
        /// </summary>
        private Guid serialLabelNodeId = Guid.Empty;


        public FunctionalConfigForm()
        {
            InitializeComponent();
        }

        protected override string MakingLabelControlTypeStr
        {
            get
            {
                // Assembly-qualified form: full type name, then assembly name.
                return "Selvirio.LabelCloudApp.K3KisUApp.K3uMakingLabelControl, Selvirio.LabelCloudApp.K3KisUApp";
            }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                if (serialLabelNodeId == Guid.Empty)
                {
                    // If no row matches, the null result cannot unbox to Guid and this cast
                    // throws.
                    serialLabelNodeId = (Guid)DbSelvirio.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3uSerialLabelGroup' and FInstanceId=@fid", 
                        new IgnoreCaseHashtable{{"@fid",FunctionalInfo["FInstanceId"] }});
                }
                return serialLabelNodeId;
            }
        }

        protected override string SerialFunNumPrex
        {
            get { return "KISU"; }
        }

        protected override string QuerySourceServiceName
        {
            get
            {
                return "K3uQuerySource";
            }
        }

    }
}
