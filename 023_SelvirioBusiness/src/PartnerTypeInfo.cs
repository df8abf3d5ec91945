/*
 * Wraps a PartnerType and gives its Chinese display label.
 */
using System;

namespace Selvirio.Business
{
    public class PartnerTypeInfo
    {
        public PartnerType CurrentType { get; set; }

        public override string ToString()
        {
            // Only Client and Supplier have labels, and any other value throws.
            switch (CurrentType)
            {
                case PartnerType.Client:
                    return "客户";
                case PartnerType.Supplier:
                    return "供应商";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public PartnerTypeInfo()
        {
            
        }

        public PartnerTypeInfo(PartnerType ruleType)
        {
            CurrentType = ruleType;
        }

        public PartnerTypeInfo(object ruleTypeValue)
        {
            // A value that can't be unboxed to PartnerType, such as null or a string, falls back
            // to Supplier.
            try
            {
                CurrentType = (PartnerType)ruleTypeValue;
            }
            catch
            {
                CurrentType = PartnerType.Supplier;
            }
        }
    }
}
