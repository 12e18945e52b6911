/*
 * Holds eight UnicardCommunicationViewModel instances, each built with the same event aggregator
 * and a fixed card number: 4 to 9, 16 and 17. The view binds to them through the read-only
 * properties.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Display.ViewModels
{
    public class LinkActiveViewModel : BelradorViewModelBase
    {
        #region Constructors

        /// <summary>
        /// The parameterless constructor leaves every Unicard property null.
        /// </summary>
        public LinkActiveViewModel()
        {
            if (IsDesignTime) { }
        }

        public LinkActiveViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // At design time the constructor returns before creating any card view model, so every
            // property stays null.
            if (IsDesignTime) return;
            // The number passed is the only thing that tells the instances apart. Unicard16, for
            // example, receives 16, and the property name carries the same number.
            Unicard4 = new UnicardCommunicationViewModel(eventAggregator, 4);
            Unicard5 = new UnicardCommunicationViewModel(eventAggregator, 5);
            Unicard6 = new UnicardCommunicationViewModel(eventAggregator, 6);
            Unicard7 = new UnicardCommunicationViewModel(eventAggregator, 7);
            Unicard8 = new UnicardCommunicationViewModel(eventAggregator, 8);
            Unicard9 = new UnicardCommunicationViewModel(eventAggregator, 9);
            Unicard16 = new UnicardCommunicationViewModel(eventAggregator, 16);
            Unicard17 = new UnicardCommunicationViewModel(eventAggregator, 17);
        }

        #endregion // Constructors

        #region Properties

        public UnicardCommunicationViewModel Unicard4 { get; private set; }

        public UnicardCommunicationViewModel Unicard5 { get; private set; }

        public UnicardCommunicationViewModel Unicard6 { get; private set; }

        public UnicardCommunicationViewModel Unicard7 { get; private set; }

        public UnicardCommunicationViewModel Unicard8 { get; private set; }

        public UnicardCommunicationViewModel Unicard9 { get; private set; }

        public UnicardCommunicationViewModel Unicard16 { get; private set; }

        public UnicardCommunicationViewModel Unicard17 { get; private set; }

        #endregion //Properties
    }
}
