// Stand-in for the LabelCloud server's order-mode service (IOrderModeService). A share function in order mode has the
// helper script "OrderMode" (through the channel manager's helper store), which gives its label screens 030's
// OrderBillMakingLabelControlFormHelper (the order state column, accept and reject); switching the mode off removes it.
// The order states the screens change are written to the shared rows ("<function>_Share" of the owning domain's
// document store, by __ROWID__), where the share screens read them back.
using System.Data;
using System.Text;
using LabelCloud.Business;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class OrderModeService : IOrderModeService
    {
        public const string HelperKey = "OrderMode";

        private const string HelperScript = "import clr\n" +
            "clr.AddReference('Selvirio.UI')\n" +
            "from Selvirio.UI import OrderBillMakingLabelControlFormHelper\n" +
            "result = OrderBillMakingLabelControlFormHelper()\n";

        private readonly ChannelManager channels;
        private readonly MongoAccessBase store;

        public OrderModeService(ChannelManager channels, MongoAccessBase store)
        {
            this.channels = channels;
            this.store = store;
        }

        public void SetFunctionalOrderModeEnable(string domainNumber, string functionalKey, bool isEnable)
        {
            if (isEnable)
                channels.RegisterFunctionalHelper(domainNumber, functionalKey, HelperKey, Encoding.UTF8.GetBytes(HelperScript));
            else
                channels.UnregisterFunctionalHelper(domainNumber, functionalKey, HelperKey);
        }

        public void UpdateOrderBillStateAsyn(string domainNumber, string shareFunctionalKey, DataTable billStateSource)
        {
            foreach (DataRow row in billStateSource.Rows)
                foreach (var document in store.GetDocuments(domainNumber, shareFunctionalKey + "_Share",
                    new IgnoreCaseHashtable(Constant.FieldLogicKey, row[Constant.FieldLogicKey])))
                {
                    document[Selvirio.Business.Constants.Field_BillModeState] = row[Selvirio.Business.Constants.Field_BillModeState];
                    store.SaveDocument(domainNumber, shareFunctionalKey + "_Share", document);
                }
        }
    }
}
