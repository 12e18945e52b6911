using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;

namespace Belrador.Instruments.AutoSamplers.E7650.Interfaces
{
    /// <summary>
    /// Interface for the AutoSampler position
    /// </summary>
    public interface IPosition
    {
        /// <summary>                                                                                                                       
        /// Gets the tray for this position
        /// </summary>
        TrayOptions Tray { get; }

        /// <summary>                                                                                                                       
        /// Gets the name of the position
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the X and Y position on the tray platform
        /// </summary>
        Point Point { get; }
    }
}
