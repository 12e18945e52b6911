/*
 * Wraps a serial port number as a selectable option, labelled by a menu item name and optionally a
 * separate display name.
 */
using Belrador.Common.Collections.OptionModels;

namespace Belrador.Common.Collections.LengthUnitOfMeasure
{
    public sealed class ComportOption : OptionModelBase<byte>
    {
        public ComportOption()
        {
        }

        public ComportOption(byte comport, string menuItemName) : base(menuItemName, comport)
        {
        }

        /// <summary>
        /// The base constructor takes menuItemName first and displayName second, the reverse of
        /// this constructor's parameter order.
        /// </summary>
        public ComportOption(byte comport, string displayName, string menuItemName) : base(menuItemName, displayName, comport)
        {
        }
    }
}
