namespace Selvirio.Properties
{
    /// <summary>
    /// Messages of SmartSource shown to the user.
    /// </summary>
    internal static class MessageResources
    {
        /// <summary>{0} value, {1} column caption, {2} maximum length.</summary>
        internal static string SmartSource_001
        {
            get { return "The value '{0}' of {1} is longer than {2} characters."; }
        }

        /// <summary>{0} error message.</summary>
        internal static string SmartSource_003
        {
            get { return "Saving the changes failed: {0}"; }
        }

        internal static string SmartSource_004
        {
            get { return "The changes cannot be saved while rows have errors."; }
        }

        /// <summary>{0} column caption.</summary>
        internal static string SmartSource_005
        {
            get { return "{0} must not be empty."; }
        }

        /// <summary>{0} column caption, {1} value.</summary>
        internal static string SmartSource_006
        {
            get { return "{0} '{1}' already exists."; }
        }
    }
}
