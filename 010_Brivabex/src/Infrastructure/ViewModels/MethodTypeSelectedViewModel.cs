/*
 * Turns the current method type, delivered through MethodTypeChangedEvent, into a group of
 * mutually exclusive boolean flags plus a visibility flag for the method navigation buttons. Each
 * callback first sets the navigation visibility and then writes all seven type flags, so exactly
 * one of them is true. Every setter goes through SetProperty, so bindings can follow the
 * selection. Before any event arrives, all type flags are false and the buttons are visible.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Methods;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public sealed class MethodTypeSelectedViewModel : SubViewModelBase<MethodTypeChangedEvent, MethodTypeChangedEventArgs>, IMethodTypeSelected
    {
        #region Fields

        /// <summary>
        /// The seven type flags form a one-hot group: after each callback exactly one of them is
        /// true, and before the first callback none is.
        /// </summary>
        private bool _IsCtsC2;
        private bool _IsCtsLN2;
        private bool _IsCtd;
        private bool _IsCts;
        private bool _IsLp1;
        private bool _IsMil;
        private bool _IsMpt;
        private bool _AreMethodNavigationButtonsVisible;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The buttons start visible, which matches the rule in
        /// SetAreMethodNavigationButtonsVisible for any type other than MIL or LP1.
        /// </summary>
        internal MethodTypeSelectedViewModel(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
            AreMethodNavigationButtonsVisible = true;
        }

        #endregion Constructors

        #region Properties

        public bool IsCtd
        {
            get => _IsCtd;
            private set => SetProperty(ref _IsCtd, value);
        }

        public bool IsCts
        {
            get => _IsCts;
            private set => SetProperty(ref _IsCts, value);
        }

        public bool IsCtsC2
        {
            get => _IsCtsC2;
            private set => SetProperty(ref _IsCtsC2, value);
        }

        public bool IsCtsLN2
        {
            get => _IsCtsLN2;
            private set => SetProperty(ref _IsCtsLN2, value);
        }

        public bool IsLp1
        {
            get => _IsLp1;
            private set => SetProperty(ref _IsLp1, value);
        }

        public bool IsMil
        {
            get => _IsMil;
            private set => SetProperty(ref _IsMil, value);
        }

        public bool IsMpt
        {
            get => _IsMpt;
            private set => SetProperty(ref _IsMpt, value);
        }

        public bool AreMethodNavigationButtonsVisible
        {
            get => _AreMethodNavigationButtonsVisible;
            private set => SetProperty(ref _AreMethodNavigationButtonsVisible, value);
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Only MIL and LP1 hide the navigation buttons, and every other value shows them,
        /// including values the switch below does not list. Example: CTS gives true, while LP1
        /// gives false.
        /// </summary>
        private void SetAreMethodNavigationButtonsVisible(MethodTypes currentMethodType)
        {
            if (currentMethodType == MethodTypes.MIL || currentMethodType == MethodTypes.LP1)
                AreMethodNavigationButtonsVisible = false;
            else
                AreMethodNavigationButtonsVisible = true;
        }

        #endregion Private Methods

        /// <summary>
        /// Visibility is set before the flags, so a binding that reacts to a flag change already
        /// sees the matching button visibility.
        /// </summary>
        protected override void OnChangeCallBack(MethodTypeChangedEventArgs e)
        {
            SetAreMethodNavigationButtonsVisible(e.Value);

            // Each case writes all seven flags rather than only the one it turns on, so the flag
            // left over from the previous method type is cleared.
            switch (e.Value)
            {
                case MethodTypes.CTD:
                    IsCtd = true;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.MPT:
                    IsCtd = false;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = true;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.MIL:
                    IsCtd = false;
                    IsCts = false;
                    IsMil = true;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.LP1:
                    IsCtd = false;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = true;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.CTS:
                    IsCtd = false;
                    IsCts = true;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.CTSC2:
                    IsCtd = false;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = true;
                    IsCtsLN2 = false;
                    break;

                case MethodTypes.CTSLN2:
                    IsCtd = false;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = true;
                    break;

                // An unrecognised method type falls back to the CTD selection, so one flag is
                // still set. Its buttons stay visible because the value is neither MIL nor LP1.
                default:
                    IsCtd = true;
                    IsCts = false;
                    IsMil = false;
                    IsMpt = false;
                    IsLp1 = false;
                    IsCtsC2 = false;
                    IsCtsLN2 = false;
                    break;
            }
        }
    }
}
