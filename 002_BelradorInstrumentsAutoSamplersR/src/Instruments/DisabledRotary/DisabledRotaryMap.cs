using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary
{
    /// <summary>
    /// Maps no board items, so a disabled inlet exposes no sensors or valves.
    /// </summary>
    public sealed class DisabledRotaryMap : RotaryMapBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DisabledRotaryMap" /> class.
        /// </summary>
        public DisabledRotaryMap(string calibrationPath, string settingsPath) : base(calibrationPath, settingsPath)
        {
            //Empty
        }

        #endregion
    }
}
