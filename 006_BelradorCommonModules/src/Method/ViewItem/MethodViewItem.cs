/*
 * Represents one view of one method and decides whether that view is shown. MethodViewItem copies
 * its descriptive values from MethodViewItemParameters and tracks two conditions. The first is
 * whether its method is current, learned from the shared CurrentMethodChangedSubscriber. The
 * second is whether its navigation button is selected, learned from that button's PropertyChanged.
 * IsVisible is recomputed whenever either changes and stays false until ConnectNavigation supplies
 * a button.
 */
namespace Belrador.Common.Modules.Method.ViewItem
{
    using Belrador.Common.Modules.Method.Models;
    using Belrador.Common.Modules.Navigation.Button;
    using Belrador.MVVM.Models.Base;
    using Belrador.MVVM.ViewModels.Base;
    using Prism.Events;
    using Prism.Mvvm;
    using System;
    using System.ComponentModel;

    public sealed class MethodViewItem<TMethodType, TViewType> : EventAggregatorBindableBase, IMethodViewItem<TMethodType, TViewType>
    {
        #region Fields

        private readonly IMethodViewItemParameters<TMethodType, TViewType> _Parameters;
        private CurrentMethodChangedSubscriber _CurrentMethodChangedSubscriber;
        /// <summary>
        /// Set by the latest non-blank current-method event; false until one arrives.
        /// </summary>
        private bool _IsCurrentMethod;
        private bool _IsVisible;
        private INavButton _NavButton;

        #endregion Fields

        #region Constructors

        public MethodViewItem(IEventAggregator eventAggregator, INotifyPropertyChanged viewModel, IMethodViewItemParameters<TMethodType, TViewType> parameters, CurrentMethodChangedSubscriber currentMethodChangedSubscriber)
            : base(eventAggregator)
        {
            ViewModel = viewModel;
            _Parameters = parameters;
            // Subscribing here means the item tracks current-method changes from construction,
            // before any navigation button is connected.
            SetCurrentMethodChangedSubscriber(currentMethodChangedSubscriber);
        }

        #endregion Constructors

        #region Properties

        public string Extension => _Parameters.Extension;
        public bool IsVisible
        {
            get => _IsVisible;
            private set
            {
                SetProperty(ref _IsVisible, value);
            }
        }

        public TMethodType MethodType => _Parameters.MethodType;
        public INotifyPropertyChanged ViewModel { get; }
        public string NavButtonHeader => _Parameters.NavButtonHeader;
        public string TemplateName => _Parameters.TemplateName;
        public string ViewTitle => _Parameters.ViewTitle;
        public TViewType ViewType => _Parameters.ViewType;
        public bool IsDefault => _Parameters.IsDefault;
        public int Index => _Parameters.Index;

        #endregion Properties

        #region Methods

        /// <summary>
        /// The item can only become visible after this is called. It also evaluates visibility at
        /// once from the current state.
        /// </summary>
        public void ConnectNavigation(INavButton navButton)
        {
            _NavButton = navButton;
            _NavButton.PropertyChanged += _NavButton_PropertyChanged;
            SetIsVisible();
        }

        private void SetCurrentMethodChangedSubscriber(CurrentMethodChangedSubscriber currentMethodChangedSubscriber)
        {
            _CurrentMethodChangedSubscriber = currentMethodChangedSubscriber;
            _CurrentMethodChangedSubscriber.CurrentMethodChanged += OnCurrentMethodChanged;
        }

        private void _NavButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected affects visibility; other property changes are ignored.
            if (e.PropertyName == "IsSelected") SetIsVisible(); 
        }

        private void OnCurrentMethodChanged(object sender, string e)
        {
            // Blank extensions are ignored and leave the previous current-method state unchanged.
            if (string.IsNullOrWhiteSpace(e)) return;
            // Case-insensitive match using the current culture: an event carrying abc makes an
            // item whose extension is ABC current.
            _IsCurrentMethod = e.ToUpper() == Extension.ToUpper();
            SetIsVisible();
        }

        private void SetIsVisible()
        {
            // Without a button, IsVisible keeps its last value, which is false before
            // ConnectNavigation.
            if (_NavButton == null) return;
            // Current method true but button not selected gives false; only both true gives true.
            IsVisible = _IsCurrentMethod && _NavButton.IsSelected;
        }
        #endregion Methods

    }

    /// <summary>
    /// Immutable holder of one view's settings, built by MethodItemViewMapBase.
    /// </summary>
    public sealed class MethodViewItemParameters<TMethodType, TViewType> : BindableBase, IMethodViewItemParameters<TMethodType,TViewType>
    {
        #region Constructors

        public MethodViewItemParameters(int index, TMethodType methodType, TViewType viewType, string extension, string navButtonHeader, string templateName, string viewTitle, bool isDefault = false)
        {
            Index = index;
            MethodType = methodType;
            ViewType = viewType;
            Extension = extension;
            NavButtonHeader = navButtonHeader;
            TemplateName = templateName;
            ViewTitle = viewTitle;
            IsDefault = isDefault;
        }

        #endregion Constructors

        #region Properties

        public string Extension { get; }
        public TMethodType MethodType { get; }
        public string TemplateName { get; }
        public string ViewTitle { get; }
        public TViewType ViewType { get; }
        public string NavButtonHeader { get; }
        public bool IsDefault { get; }
        public int Index { get; }

        #endregion Properties
    }
}
