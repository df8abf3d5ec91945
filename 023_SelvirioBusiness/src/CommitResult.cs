/*
 * Carries a result status, a message and an IgnoreCaseHashtable of extra properties that is
 * created once and has no setter.
 */
using Furious.Common;

namespace Selvirio.Business
{
    [System.Serializable]
    public class CommitResult
    {
        public ResultStatus Status { get; set; }
        public string Message { get; set; }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
    }
}
