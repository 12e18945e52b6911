/*
 * Creates OverrideItemParameters whose index comes from a per-factory counter, so the entries one
 * factory makes are numbered in creation order starting at 0. Overloads without a board number use
 * 0, and those without a port use FtdiChannel.None.
 */
namespace Belrador.Common.Modules.Override
{
    using Belrador.Ftdi;

    public sealed class OverrideItemParametersFactory
    {
        #region Constants and Fields

        /// <summary>
        /// Shared by all four Create overloads; as a byte, it wraps from 255 back to 0 after 256
        /// creations.
        /// </summary>
        private byte _Index = 0;

        #endregion

        #region Public Methods and Operators

        public OverrideItemParameters Create(string deviceName, string displayName, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return new OverrideItemParameters(this._Index++, deviceName, 0, displayName, FtdiChannel.None, layoutLocation);
        }

        public OverrideItemParameters Create(string deviceName, byte boardNumber, string displayName, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return new OverrideItemParameters(this._Index++, deviceName, boardNumber, displayName, FtdiChannel.None, layoutLocation);
        }

        public OverrideItemParameters Create(string deviceName, string displayName, FtdiChannel port, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return new OverrideItemParameters(this._Index++, deviceName, 0, displayName, port, layoutLocation);
        }

        public OverrideItemParameters Create(string deviceName, byte boardNumber, string displayName, FtdiChannel port, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return new OverrideItemParameters(this._Index++, deviceName, boardNumber, displayName, port, layoutLocation);
        }

        #endregion
    }
}
