/*
 * Supplies path strings for the program's application data, configuration, logs and other stored
 * files. CreateDirectories makes those directories on disk.
 */
namespace Belrador.Common.Directories
{
    public interface IPaths
    {
        string ApplicationData { get; }
        string Applications { get; }
        string Calibration { get; }
        string Configuration { get; }
        string Data { get; }
        string Database { get; }
        string Logs { get; }
        string Methods { get; }
        string Sequences { get; }
        string SmartLabs { get; }

        void CreateDirectories();
    }
}
