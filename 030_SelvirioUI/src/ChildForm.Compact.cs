// Written for the build from the Windows CE screens that call these members of their base (ScmBillForm,
// 001's BarcodeChildForm, StandardPackageForm, StandardPhysicalCount2): the Furious Global (the screens'
// GlobalObject), the signed-in user's SelvirioAuthInfo, the ERP account's data access that the CE LoginForm
// registers under the account number, the server's barcode service and its system parameters.
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.SystemParameter;

namespace Selvirio.UI
{
    public partial class ChildForm
    {
        protected new Furious.Common.Global GlobalObject
        {
            get { return Furious.Common.Global.Instance; }
        }

        protected SelvirioAuthInfo AuthInfo
        {
            get { return (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo; }
        }

        protected ISingleDbAccess DbInstance
        {
            get { return ContainerAdapter.Resolve<ISingleDbAccess>(AuthInfo.ErpAccountNumber); }
        }

        protected IBarcodeService BarcodeService
        {
            get { return ProxyFactory.ResolveProxy<IBarcodeService>(); }
        }

        protected ISystemParameterManager SystemParameterManager
        {
            get { return ProxyFactory.ResolveProxy<ISystemParameterManager>(); }
        }
    }
}
