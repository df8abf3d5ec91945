/*
 * Base for Mono.Options option sets that adds checks for required values. A failed check logs
 * through the subclass's Logger, then throws OptionException naming the option, so the bad value
 * stops the parse.
 */
using log4net;
using Mono.Options;

namespace Selvirio.Common
{
    /// <summary>
    /// 命令行参数解析（Mono.Options），附带必填值的检查
    /// </summary>
    public abstract class OptionSet : Mono.Options.OptionSet
    {
        protected abstract ILog Logger { get; }

        protected string RequiredValue(string value, string optionName)
        {
            if (string.IsNullOrEmpty(value))
            {
                Logger.ErrorFormat("参数：{0} 不能为空", optionName);
                throw new OptionException(string.Format("参数：{0} 不能为空", optionName), optionName);
            }
            return value;
        }

        protected int RequiredInt(string value, string optionName)
        {
            int result;
            // Empty input fails as missing rather than as non-integer, because RequiredValue runs
            // before the parse.
            if (!int.TryParse(RequiredValue(value, optionName), out result))
            {
                Logger.ErrorFormat("参数：{0} 必须为整数", optionName);
                throw new OptionException(string.Format("参数：{0} 必须为整数", optionName), optionName);
            }
            return result;
        }
    }
}
