/*
 * Maps the preconcentrating and pressurizing indicators to LED components on the Unicard
 * controller. Each get and set looks the LED up by its ILEDs member name, and setting a property
 * drives the LED through SetValue.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.SL2.Interfaces;
    using Brivabex.Infrastructure.Interfaces;

    #region ILEDs

    internal class LEDs : ILEDs
    {
        #region Fields

        private IUnicardComponents _UnicardController;

        #endregion

        #region Constructors

        internal LEDs(IUnicardComponents controller)
        {
            this._UnicardController = controller;
        }

        #endregion

        #region Properties

        public bool Preconcentrating
        {
            // The key is the bare member name from nameof, so the controller must hold an LED
            // named "Preconcentrating".
            get { return this._UnicardController.GetLED(nameof(ILEDs.Preconcentrating)).Value; }
            set { this._UnicardController.GetLED(nameof(ILEDs.Preconcentrating)).SetValue(value); }
        }

        public bool Pressurizing
        {
            get { return this._UnicardController.GetLED(nameof(ILEDs.Pressurizing)).Value; }
            set { this._UnicardController.GetLED(nameof(ILEDs.Pressurizing)).SetValue(value); }
        }

        #endregion
    }

    #endregion
}
