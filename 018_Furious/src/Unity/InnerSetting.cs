using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     注入配置(注入信息)
    /// </summary>
    public abstract class InnerSetting
    {
    }
}
