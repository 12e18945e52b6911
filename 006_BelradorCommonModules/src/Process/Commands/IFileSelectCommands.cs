/*
 * Process commands plus a command for choosing a file.
 */
namespace Belrador.Common.Modules.Process.Commands
{
    using Belrador.MVVM.Commands;

    public interface IFileSelectCommands : IProcessCommands
    {
        BelradorCommand FileSelectCommand { get; }
    }
}
