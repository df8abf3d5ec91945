/*
 * Opens the language editor as a modal dialog; Execute ignores its arguments and returns only
 * after the dialog closes.
 */
using System.Windows.Forms;
using Selvirio.Common;

namespace Selvirio.UI
{
    public class LanguageEditorCommand : CommandExecuteBase
    {
        #region Overrides of CommandExecuteBase

        /// <summary>
        /// 执行命令内容
        /// </summary>
        /// <param name="args">参数</param>
        public override void Execute(IgnoreCaseHashtable args)
        {
            new LanguageEditorForm().ShowDialog();
        }

        #endregion
    }
}
