// Stand-in for Microsoft.Practices.Unity.Configuration 1.x: small helpers reading the section's XML
// (element names are matched without their XML namespace, so xmlns on <unity> is allowed).
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Practices.Unity.Configuration
{
    internal static class Xml
    {
        public static string Attribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null || attribute.Value.Length == 0 ? null : attribute.Value;
        }

        public static string Required(XElement element, string name)
        {
            string value = Attribute(element, name);
            if (value == null)
                throw Error(element, "<" + element.Name.LocalName + "> needs the attribute " + name);
            return value;
        }

        public static IEnumerable<XElement> Children(XElement element, string name)
        {
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName != name)
                    throw Unknown(child);
                yield return child;
            }
        }

        public static ConfigurationErrorsException Unknown(XElement element)
        {
            return Error(element, "Unrecognized element <" + element.Name.LocalName + "> in <" + element.Parent.Name.LocalName + ">");
        }

        public static ConfigurationErrorsException Error(XElement element, string message)
        {
            var info = (IXmlLineInfo)element;
            return info.HasLineInfo()
                ? new ConfigurationErrorsException(message + " (line " + info.LineNumber + ")")
                : new ConfigurationErrorsException(message);
        }
    }
}
