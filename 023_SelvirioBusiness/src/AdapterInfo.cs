/*
 * Configuration entry for one adapter that AdapterCreator builds and registers.
 */
namespace Selvirio.Business
{
    public class AdapterInfo
    {
        public AdapterType AdapterType { get; set; }

        public string AdpaterInterfaceType { get; set; }

        public string  AdapterInstanceType { get; set; }
    }
}
