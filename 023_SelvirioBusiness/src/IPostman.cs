/*
 * Declares sending to one address string, either with a ready body or with a template plus
 * arguments.
 */
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 消息投递员
    /// </summary>
    public interface IPostman
    {
        void SendMessage(string address, string subject, string messageBody);

        void SendMessage(string address, string subject, string messageTemplate, IgnoreCaseHashtable templteArgs);
    }
}
