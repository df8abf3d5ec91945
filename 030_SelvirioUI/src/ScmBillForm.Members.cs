// Written for the build from its callers: the part of ScmBillForm that its other files use and no
// other file holds (the backing field of CurrentSetting, the stock test,
// the helper), and the FFieldType kinds of a bill's detail columns (TypeFlag, named EditorFieldType by ScmBillForm.Editors.cs).
global using EditorFieldType = Selvirio.Business.TypeFlag;

using System;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.Terminals;

namespace Selvirio.Business
{
    /// <summary>
    /// The kind of a bill detail column (its metadata's FFieldType): the barcode, the outbound and
    /// inbound stock and stock place, the quality and protect fields.
    /// </summary>
    public enum TypeFlag
    {
        None = 0,
        BarCode = 1,
        OutStock = 2,
        OutSP = 3,
        InboundStock = 4,
        InboundSP = 5,
        Quality = 6,
        Protect = 7
    }
}

namespace Selvirio.UI
{
    public partial class ScmBillForm
    {
        private ScmBillSetting currentSetting;

        /// <summary>
        /// The helper that gives metadata its local names and builds source scripts.
        /// </summary>
        protected IHelper CommHelper
        {
            get { return CommonHelper; }
        }

        /// <summary>
        /// True when a barcode carries no stock: no value, or an empty one, or the ERP's 0.
        /// </summary>
        protected bool IsEmptyStock(object stock)
        {
            if (stock == null || stock == DBNull.Value)
            {
                return true;
            }
            string text = Convert.ToString(stock);
            return text.Length == 0 || text == "0";
        }
    }
}
