/*
 * Declares writing into an XmlNode and reading a T back from one, both within a
 * DataExchangeDocument.
 */
using System.Xml;

namespace Furious.Common
{
    public interface IDataExchange<T>
    {
        void Export(DataExchangeDocument xmlDoc, XmlNode exportNode);

        T Import(DataExchangeDocument xmlDoc, XmlNode importNode);
    }
}
