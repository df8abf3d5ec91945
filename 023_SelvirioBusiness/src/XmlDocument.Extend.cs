/*
 * Extension methods on XmlDocument. One turns the element selected by an XPath into an
 * IgnoreCaseHashtable through Global.ConvertXmlNodeToHashtable. The other writes attributes onto
 * an element addressed by a slash-separated path and creates missing elements along the way.
 */
using System.Xml;
using Selvirio.Common;

namespace Selvirio.Business
{
	public static class XmlDocumentExtend
	{
		public static IgnoreCaseHashtable GetAttributies(this XmlDocument xmlDoc,
			string xPath, bool addXmlNode = false)
		{
			// A null document, or an XPath matching no element, yields an empty table rather than
			// null.
			if (xmlDoc == null) 
				return new IgnoreCaseHashtable();
			var element = xmlDoc.SelectSingleNode(xPath) as XmlElement;
			if (element == null) 
				return new IgnoreCaseHashtable();
			return Global.ConvertXmlNodeToHashtable(element, addXmlNode);
		}

		public static void SetAttributes(this XmlDocument xmlDoc,string fullPath, IgnoreCaseHashtable attributes)
		{
			var paths = fullPath.Split(new char[]{'/'},System.StringSplitOptions.RemoveEmptyEntries);
			//先从根节点开始
			var parent = xmlDoc.DocumentElement;
			if (parent == null) 
				throw new SelvirioException("xmlFile is empty");
			var firstNode = true;
			foreach (var xmlPath in paths)
			{
				// The first segment may name the root itself: for root <cfg>, both "cfg/db" and
				// "db" reach or create <db> under <cfg>.
				XmlElement xmlNode = parent.Name.Equals (xmlPath) & firstNode ? 
					parent : parent.SelectSingleNode(xmlPath) as XmlElement;
				firstNode = false;
				if (xmlNode == null)
				{
					xmlNode = xmlDoc.CreateElement(xmlPath);
					parent.AppendChild(xmlNode);
				}
				parent = xmlNode;
			}
			foreach (var item in attributes)
			{
				parent.SetAttribute(item.Key,item.Value?.ToString()??string.Empty);
			}	
		}
	}
}
