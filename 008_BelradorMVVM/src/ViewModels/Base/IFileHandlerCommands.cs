/*
 * Exposes the load and save commands, each for a chosen file or for the default file.
 */
using Belrador.MVVM.Commands;

namespace Belrador.MVVM.ViewModels.Base
{
    public interface IFileHandlerCommands
    {
        BelradorCommand LoadCommand { get; }
        BelradorCommand LoadDefaultCommand { get; }
        BelradorCommand SaveCommand { get; }
        BelradorCommand SaveDefaultCommand { get; }
    }
}
