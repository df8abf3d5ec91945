/*
 * Serializable holder pairing a Guid Id with a user name and time.
 */
using System;

namespace Selvirio.Business.PrintService
{
    [Serializable]
    public class TemplatePublisher
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public DateTime Time { get; set; }
    }
}
