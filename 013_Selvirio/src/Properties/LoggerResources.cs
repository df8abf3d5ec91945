namespace Selvirio.Properties
{
    /// <summary>
    /// Log and exception texts of the formatter and the remote calls.
    /// </summary>
    internal static class LoggerResources
    {
        /// <summary>{0} type tag, {1} type, {2} type already registered under the tag.</summary>
        internal static string DEBUG_0001
        {
            get { return "Type tag {0} for {1} is already registered for {2}."; }
        }

        /// <summary>{0} type tag.</summary>
        internal static string ERROR_0001
        {
            get { return "The type of type tag {0} is null."; }
        }

        /// <summary>{0} type tag, {1} type.</summary>
        internal static string ERROR_0002
        {
            get { return "The serializer of type tag {0} ({1}) is null."; }
        }

        /// <summary>{0} type.</summary>
        internal static string ERROR_0003
        {
            get { return "No serializer is registered for type {0}."; }
        }

        /// <summary>{0} type tag.</summary>
        internal static string ERROR_0004
        {
            get { return "Unknown type tag {0}."; }
        }

        /// <summary>{0} method name.</summary>
        internal static string ERROR_0006
        {
            get { return "Generic method {0} cannot be called remotely."; }
        }
    }
}
