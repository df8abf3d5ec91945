// Stand-in for ZeroC Ice's Properties, InitializationData and Util (communicator set-up, identities).
using System.Collections.Generic;
using System.Globalization;

namespace Ice
{
    public interface Properties
    {
        string getProperty(string key);

        int getPropertyAsIntWithDefault(string key, int value);

        void setProperty(string key, string value);
    }

    public class InitializationData
    {
        public Properties properties;
    }

    public sealed class Util
    {
        public static Properties createProperties()
        {
            return new PropertiesI();
        }

        public static Communicator initialize(InitializationData initData)
        {
            return new IceInternal.CommunicatorI(initData?.properties ?? createProperties());
        }

        /// <summary>"category/name" or "name".</summary>
        public static Identity stringToIdentity(string s)
        {
            // Unlike Ice, no backslash escapes are read and nothing is rejected: an empty name
            // passes through, and a second slash stays in the name, so "a/b/c" gives category "a"
            // and name "b/c".
            var slash = s.IndexOf('/');
            return slash < 0 ? new Identity(s, "") : new Identity(s.Substring(slash + 1), s.Substring(0, slash));
        }

        internal static string identityToString(Identity id)
        {
            if (id == null)
                return "";
            return string.IsNullOrEmpty(id.category) ? id.name : id.category + "/" + id.name;
        }
    }

    internal sealed class PropertiesI : Properties
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string getProperty(string key)
        {
            lock (values)
            {
                string v;
                return values.TryGetValue(key, out v) ? v : "";
            }
        }

        public int getPropertyAsIntWithDefault(string key, int value)
        {
            int v;
            return int.TryParse(getProperty(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : value;
        }

        public void setProperty(string key, string value)
        {
            lock (values)
            {
                if (string.IsNullOrEmpty(value))
                    values.Remove(key);
                else
                    values[key] = value;
            }
        }
    }
}
