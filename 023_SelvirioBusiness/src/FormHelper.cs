/*
 * Default implementations of the form and barcode-form hook interfaces, meant to be subclassed.
 * Every hook is virtual: the lifecycle hooks do nothing, OnCanUseAction returns the caller's
 * canUse unchanged, and the barcode hooks return false or do nothing. A subclass therefore
 * overrides only the hooks it needs.
 */
using System.Data;
using Furious.Common;
using Furious.Data;
using System.Windows.Forms;



namespace Selvirio.Business
{
    public class FormHelper : IFormHelper
    {
        #region IFormHelper 成员

        public virtual void BeforeInitialization()
        {
           
        }

        public virtual void AfterInitialization()
        {
       
        }

        public virtual bool OnCanUseAction(ActionInfo actionInfo,bool canUse)
        {
            return canUse;
        }

        public virtual void BeforeAction(ActionInfo actionInfo,ref bool handled)
        {

        }

        public virtual void AfterAction(ActionInfo actionInfo)
        {

        }

        #endregion
    }

    public class BarcodeFormHelper : FormHelper, IBarcodeFormHelper
    {
        #region IBarcodeFormHelper 成员

        public virtual bool SpliteRecord(DataRowView record)
        {
            return false;
        }

        public virtual bool UpdateSelectRecord(DataRowView rowView, string fieldName, object value)
        {
            return false;
        }

        public virtual void CopyRowFromQuery(DataRowView rowView, DataRowView queryRow)
        {
      
        }

        #endregion
    }
}
