/*
 * IPostman whose two overloads both throw NotSupportedException, so a send routed here fails.
 */
using Selvirio.Common;

namespace Selvirio.Business
{
    public class InfoPostman : IPostman
    {
        public void SendMessage(string address, string subject, string messageBody)
        {
            throw new System.NotSupportedException();
        }
        public void SendMessage(string address, string subject, string messageTemplate, IgnoreCaseHashtable templteArgs)
        {
            throw new System.NotSupportedException();
        }
    }
}
