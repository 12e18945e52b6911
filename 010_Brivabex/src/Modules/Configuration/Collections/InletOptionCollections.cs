/*
 * Builds one filtered list of inlet options for each of four inlet positions and keeps them in
 * step with the E7200 selection. The constructor fills the backing collections and wraps each one
 * in a WPF default collection view whose filter hides options with IsVisible false. It then
 * subscribes to PropertyChanged on a ConfigurationSub built from the same event aggregator. When
 * E7200Value changes, the E7032 and E7410 entries are shown or hidden according to
 * CanUse7032And7410, and the affected views are refreshed so the filter runs again.
 */
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models;
using Prism.Events;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Mvvm;
using Belrador.MVVM.Utils.DesignMode;

namespace Brivabex.Modules.Configuration.Collections
{
    public class InletOptionCollections : EventAggregatorBindableBase
    {
        private readonly ConfigurationSub _ConfigSub;

        private ObservableCollection<InletOption> _InletFour;
        private ObservableCollection<InletOption> _InletOne;
        private ObservableCollection<InletOption> _InletThree;
        private ObservableCollection<InletOption> _InletTwo;


        public InletOptionCollections(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // This must run before the subscription below, because the handler writes into
            // _InletOne and _InletTwo and refreshes their views.
            this.InitializeCollectionViews();
            _ConfigSub = new ConfigurationSub(eventAggregator);
            _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;
        }

        public ICollectionView InletOne { get; private set; }

        public ICollectionView InletTwo { get; private set; }

        public ICollectionView InletThree { get; private set; }

        public ICollectionView InletFour { get; private set; }

        /// <summary>
        /// Only changes to E7200Value are handled, and every other property name is ignored.
        /// Flipping IsVisible leaves the items in the collection, so each view only drops or
        /// restores them when Refresh re-runs its filter. Positions Three and Four hold neither
        /// E7032 nor E7410, so their views are not refreshed.
        /// </summary>
        private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertySupport.ExtractPropertyName<E7200Types>(() => _ConfigSub.E7200Value))
            {
                var isVisible = _ConfigSub.E7200Value.CanUse7032And7410();

                SetIsVisible(_InletOne, InletTypes.E7032, isVisible);
                SetIsVisible(_InletOne, InletTypes.E7410, isVisible);
                // Position Two lists E7032 but not E7410, so only one toggle is needed there.
                // E7032D is not toggled in either list.
                SetIsVisible(_InletTwo, InletTypes.E7032, isVisible);

                // The views are only assigned through this same helper in
                // InitializeCollectionViews, so refreshing them goes through it as well.
                DesignModeHelper.RunWpf(() =>
                {
                    this.InletOne.Refresh();
                    this.InletTwo.Refresh();
                });
            }
        }

        /// <summary>
        /// Each call builds new InletOption instances, so changing visibility in one position's
        /// list never touches another's. Empty and unknown positions return an empty collection.
        /// For example, position Three yields four items: Error, SingleCan, E7016CA2 and E7016D.
        /// </summary>
        ObservableCollection<InletOption> GetCollection(InletPositionTypes type)
        {
            var result = new ObservableCollection<InletOption>();

            switch (type)
            {
                case InletPositionTypes.Empty:
                    break;

                case InletPositionTypes.One:
                    result.Add(new InletOption(InletTypes.Error));
                    result.Add(new InletOption(InletTypes.SingleCan));
                    result.Add(new InletOption(InletTypes.E7016CA2));
                    result.Add(new InletOption(InletTypes.E7016D));
                    result.Add(new InletOption(InletTypes.E7032));
                    result.Add(new InletOption(InletTypes.E7032D));
                    result.Add(new InletOption(InletTypes.E7410));
                    result.Add(new InletOption(InletTypes.E7650));
                    break;

                case InletPositionTypes.Two:
                    result.Add(new InletOption(InletTypes.Error));
                    result.Add(new InletOption(InletTypes.SingleCan));
                    result.Add(new InletOption(InletTypes.E7016CA2));
                    result.Add(new InletOption(InletTypes.E7016D));
                    result.Add(new InletOption(InletTypes.E7032));
                    result.Add(new InletOption(InletTypes.E7032D));
                    break;

                case InletPositionTypes.Three:
                    result.Add(new InletOption(InletTypes.Error));
                    result.Add(new InletOption(InletTypes.SingleCan));
                    result.Add(new InletOption(InletTypes.E7016CA2));
                    result.Add(new InletOption(InletTypes.E7016D));
                    break;

                case InletPositionTypes.Four:
                    result.Add(new InletOption(InletTypes.Error));
                    result.Add(new InletOption(InletTypes.SingleCan));
                    break;

                default:
                    break;
            }

            // Every option starts visible, so until E7200Value changes, the E7032 and E7410
            // entries are shown.
            foreach (var item in result)
            {
                item.IsVisible = true;
            }

            return result;
        }

        void InitializeCollectionViews()
        {
            // The backing collections are filled outside the helper, so SetIsVisible always has
            // lists to work on even when the views are not created.
            _InletOne = GetCollection(InletPositionTypes.One);
            _InletTwo = GetCollection(InletPositionTypes.Two);
            _InletThree = GetCollection(InletPositionTypes.Three);
            _InletFour = GetCollection(InletPositionTypes.Four);

            DesignModeHelper.RunWpf(() =>
            {
                this.InletOne = CollectionViewSource.GetDefaultView(_InletOne);
                this.InletTwo = CollectionViewSource.GetDefaultView(_InletTwo);
                this.InletThree = CollectionViewSource.GetDefaultView(_InletThree);
                this.InletFour = CollectionViewSource.GetDefaultView(_InletFour);

                // Each view shows only the options that are visible.
                this.InletOne.Filter = this.InletTwo.Filter = this.InletThree.Filter = this.InletFour.Filter = q => ((InletOption)q).IsVisible;
            });
        }

        /// <summary>
        /// Matching is by Value, so every entry of that type is set, and a type missing from the
        /// list changes nothing.
        /// </summary>
        void SetIsVisible(ObservableCollection<InletOption> collection, InletTypes type, bool value)
        {
            foreach (var item in collection)
            {
                if (item.Value == type)
                    item.IsVisible = value;
            }
        }
    }
}
