namespace Furious.Design.Properties
{
    /// <summary>
    /// The resources the code reads. The licence public key is not shipped: without it no active
    /// code verifies, so CheckCopyright never passes through CheckCode.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Hex of the RSA public key blob that signs the active codes; not part of this build.
        /// </summary>
        internal static string publicKey
        {
            get { return null; }
        }

        internal static string MessageBox_Tips
        {
            get { return "Tips"; }
        }

        /// <summary>{0} the column's field name.</summary>
        internal static string SmartColumnListPropertyFrame_LookupToColumn
        {
            get { return "Change the lookup column '{0}' into a plain column?"; }
        }

        /// <summary>{0} the column's field name.</summary>
        internal static string SmartColumnListPropertyFrame_ColumnToLookup
        {
            get { return "Change the plain column '{0}' into a lookup column?"; }
        }

        internal static string SmartColumnListPropertyFrame_ColumnConvertError
        {
            get { return "The type of this column cannot be changed."; }
        }
    }
}
