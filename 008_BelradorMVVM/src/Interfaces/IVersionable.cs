/*
 * Contract for a version string that can be read and written.
 */
namespace Belrador.MVVM.Interfaces
{
    public interface IVersionable
    {
        string Version { get; set; }
    }
}
