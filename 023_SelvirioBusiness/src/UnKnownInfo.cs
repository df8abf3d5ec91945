/*
 * Single shared sentinel object; the private constructor allows no other instance.
 */
namespace Selvirio.Business
{
    public class UnKnownInfo
    {
        public static readonly UnKnownInfo Instance = new UnKnownInfo();

        private UnKnownInfo() { }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
