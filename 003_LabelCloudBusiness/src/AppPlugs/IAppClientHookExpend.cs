/*
 * Declares the single callback for objects registered under the "appClientHook" key, which takes
 * channel and plug-in hashtables.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;

    public interface IAppClientHookExpend
    {
        void OnFocusChannelChanged(IgnoreCaseHashtable channelInfo, IgnoreCaseHashtable appPlugInfo);
    }
}
