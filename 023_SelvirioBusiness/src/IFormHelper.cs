/*
 * Hooks around a form's initialization and actions; OnCanUseAction receives the current canUse
 * value and returns the decision.
 */
namespace Selvirio.Business
{
    public interface IFormHelper
    {
        void BeforeInitialization();

        void AfterInitialization();

        bool OnCanUseAction(ActionInfo actionInfo, bool canUse);

        /// <summary>
        /// handled is passed by ref, so the helper's setting reaches the caller.
        /// </summary>
        void BeforeAction(ActionInfo actionInfo, ref bool handled);

        void AfterAction(ActionInfo actionInfo);
    }
}
