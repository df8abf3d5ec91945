/*
 * Sends one message over every channel whose bit is set in sendType: 1 is Info, 16 is Sms and 256
 * is Email. Each bit maps to a named IPostman resolved from the container. It also maps to the
 * receiver field, named by MessageCenterDoc.AddressArgName, that holds that channel's address. The
 * template overload loads MessageTemplate.xml from the system domain's configs and picks the
 * per-channel text from the template with the given id. Both log query methods throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Selvirio.Business.DataModel;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class MessageCenter:IMessageCenter
    {
        /// <summary>
        /// Keys are bit flags. For example, sendType 257 (256 + 1) selects Email and Info, and 17
        /// selects Sms and Info.
        /// </summary>
        protected readonly Dictionary<int,string> PostmanNames = new Dictionary<int, string>{
            {1,"InfoPostman"},
            {16,"SmsPostman"},
            {256,"EmailPostman"},
        };
        protected readonly Dictionary<int, string> TemplateNode = new Dictionary<int, string>
            {
                {1, "Info"},
                {16, "Sms"},
                {256, "Email"},
            };
        protected IFileServices FileService
        {
            get{
                return Global.Instance.Container.Resolve<IFileServices>("ServerObj");
            }
        }
        public void SendMessage(IgnoreCaseHashtable receiver, int sendType, string subject, string templateName, IgnoreCaseHashtable templateArgs)
        {
            var templatecontent = FileService.LoadFile("LabelCloud_System", "configs", "MessageTemplate.xml");
            var templateDoc = new XmlDocument();
            templateDoc.Load(new MemoryStream(templatecontent));
            foreach (var postman in PostmanNames)
            {
                // The channel is skipped unless all bits of its key are set in sendType.
                if ((sendType & postman.Key) != postman.Key)
                    continue;
                // For templateName "Reg" on the Email channel the query is
                // "Templates/Template[@id='Reg']/Email"; the name is inserted into the XPath
                // unescaped.
                var templateNodes = templateDoc.SelectSingleNode("Templates/Template[@id='" + templateName + "']/" + TemplateNode[postman.Key]);
                // A template without a node for this channel skips that channel silently.
                if (templateNodes == null) continue;
                var userArgName = MessageCenterDoc.AddressArgName[postman.Key];
                if (!string.IsNullOrEmpty(userArgName))
                {
                    // The node text goes in as messageTemplate. SmsPostman sends that text as the
                    // provider's templateId, and EmailPostman uses it as the body pattern.
                    Global.Instance.Container.Resolve<IPostman>(postman.Value).SendMessage(receiver.GetString(userArgName), subject, templateNodes.InnerText, templateArgs);
                }
            }
        }
        public void SendMessage(IgnoreCaseHashtable receiver, int sendType, string subject, string messageBody)
        {
            foreach (var postman in PostmanNames)
            {
                if ((sendType & postman.Key) != postman.Key)
                    continue;
                var userArgName = MessageCenterDoc.AddressArgName[postman.Key];
                if (!string.IsNullOrEmpty(userArgName))
                {
                    // With the postmen shown, only the email channel accepts a raw body; the Info
                    // and Sms postmen throw NotSupportedException for this overload.
                    Global.Instance.Container.Resolve<IPostman>(postman.Value).SendMessage(receiver.GetString(userArgName), subject, messageBody);
                }
            }
        }
        
        public DataTable GetSendMessageLog(string domainNumber, IgnoreCaseHashtable filter)
        {
            throw new NotSupportedException();
        }

        public DataTable GetReceiveMessageLog(string domainNumber, IgnoreCaseHashtable filter)
        {
            throw new NotSupportedException();
        }
    }
}
