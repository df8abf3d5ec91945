// Written from its caller in Program (the "config" command) and MsDbTool.UpdateConnectionConfig: sets one
// attribute of one node of an XML configuration file.
using System.Xml;

namespace Selvirio.InstallTool
{
    public static class ConfigTool
    {
        /// <summary>Sets attribute key of the element at xpath in file to value and saves the file.</summary>
        public static void ModifyConfig(string file, string xpath, string key, string value)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(file);
            var node = (XmlElement)doc.SelectSingleNode(xpath);
            if (node == null)
            {
                throw new XmlException(string.Format("No node '{0}' in '{1}'.", xpath, file));
            }
            node.SetAttribute(key, value);
            doc.Save(file);
        }
    }
}
