// Written for the build from its callers: 010 FunctionalCommand runs a functional of open mode 6 by
// creating FullTypeName and calling ICommandExecute.Execute with the page's record; the commands
// (DepositCommand, HelpCommand, 010 AppPlugManagerCommand...) derive from CommandExecuteBase.
using Selvirio.Common;

namespace Selvirio.UI
{
    public interface ICommandExecute
    {
        void Execute(IgnoreCaseHashtable args);
    }

    public abstract class CommandExecuteBase : ICommandExecute
    {
        public abstract void Execute(IgnoreCaseHashtable args);
    }
}
