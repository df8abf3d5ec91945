/*
 * Reads or writes a config value, typed as object, under a given parent XmlNode.
 */
using System.Xml;

namespace Selvirio.Business.SystemParameter
{
    public interface ISystemParameterStore
    {
        object ReadConfig(XmlNode parentNode);

        void WriteConfig(XmlNode parentNode, object configValue);
    }
}
