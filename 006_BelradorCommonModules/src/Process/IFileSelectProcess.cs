/*
 * A process with file-select commands that exposes the selected file and its file name.
 */
namespace Belrador.Common.Modules.Process
{
    using Belrador.Common.Modules.Process.Commands;

    public interface IFileSelectProcess : IProcessCommands, IFileSelectCommands
    {
        string SelectedFile { get; }
    
        string FileName { get; }
    }
}
