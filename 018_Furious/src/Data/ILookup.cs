/*
 * Lookuping and Lookuped are settable delegate properties, not events, so assigning either
 * replaces any handler set before.
 */
namespace Furious.Data
{
    public interface ILookup
    {
        SmartSource CurrentSource { get; set; }
        LookupColumn CurrentColumn { get; set; }

        LookupResultEventHandler Lookuping { get; set; }

        LookupResultEventHandler Lookuped { get; set; }

        bool LookupNow(object value);
    }
}
