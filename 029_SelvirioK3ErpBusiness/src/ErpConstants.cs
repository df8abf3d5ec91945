/*
 * Defines reserved key names for submitted barcode data and checks whether a key is reserved or
 * counts as a description key.
 */
using System;

namespace Selvirio.K3ErpBusiness
{
    public static class ErpConstants
    {
        public const string Sys_SubmitBarcodeKey = "__@GroupBarcodeList";
        public const string Sys_BarcodePackage = "___@PackageParent";
        public const string Sys_BarcodeSrcQuantity = "___@SrcQuantity";
        public const string Sys_BarcodeStatus = "___@Status";
        public const string Sys_BarcodeSubType = "___@SubBarcodeType";
        public const string Sys_BarcodeRowId = "___@RowId";
        public const string Sys_BarcodeIsPackage = "___@FIsPackage";
        public const string Sys_DescriptionPrefix = "___@";

        /// <summary>
        /// Keys starting with "__@" or "___@" are reserved.
        /// </summary>
        public static bool IsSystemPreserve(string key)
        {
            if (string.IsNullOrEmpty(key)) return false;
            return key.StartsWith("__@") || key.StartsWith(Sys_DescriptionPrefix);
        }

        /// <summary>
        /// Keys starting with "___@", or FRowId in any case, count as descriptions, except
        /// "___@SrcQuantity". "__@GroupBarcodeList" has only two underscores, so it is not one.
        /// </summary>
        public static bool IsDescription(string key)
        {
            if (string.IsNullOrEmpty(key)) return false;
            if (key.Equals(Sys_BarcodeSrcQuantity)) return false;

            return key.StartsWith(Sys_DescriptionPrefix) || key.Equals("FRowId", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
