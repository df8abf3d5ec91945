/*
 * Declares starting and stopping services, either all of them or one selected by instance key.
 */
namespace LabelCloud.Business.DomainContainer
{
    public interface IContainerControl
    {
        void StartServices();

        void StartService(string instanceKey);

        void StopService(string instanceKey);

        void StopServices();
    }
}
