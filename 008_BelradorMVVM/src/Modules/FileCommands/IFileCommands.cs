/*
 * Command set for file actions: load or save the default file or a chosen one, and start a new
 * file.
 */
using Belrador.MVVM.Commands;

namespace Belrador.MVVM.Modules.FileCommands
{
    public interface IFileCommands
    {
        BelradorCommand LoadDefaultCommand { get; }
        BelradorCommand LoadCommand { get; }
        BelradorCommand SaveDefaultCommand { get; }
        BelradorCommand SaveCommand { get; }
        BelradorCommand NewFileCommand { get; }
    }
}
