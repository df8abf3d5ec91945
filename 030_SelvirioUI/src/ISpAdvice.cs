/*
 * Declares InitializeSpAdvice and AdviceSp, which returns an untyped object.
 */
namespace Selvirio.UI
{
    /// <summary>
    /// Sp相关业务接口
    /// </summary>
    public interface ISpAdvice
    {
        void InitializeSpAdvice();

        object AdviceSp();
    }
}
