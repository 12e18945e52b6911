using Belrador.Common.Modules.Navigation.Button.Base;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Prism.Events;
using System.Windows;
using System.Windows.Media;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    /// <summary>
    /// Defines normal, unskinned TopNavButton behavior.
    /// </summary>
    public sealed class TopNavButton<TView> : NavButtonBase<TView>, ITopNavButtonParameters<TView>
    {
        /// <summary>
        /// The button is made visible as soon as it is constructed. A hide behavior monitor held by
        /// the parameters can hide it later.
        /// </summary>
        public TopNavButton(IEventAggregator eventAggregator, ITopNavButtonParameters<TView>  parameters) : base(eventAggregator, parameters)
        {
            // Visibility starts as true, so a button with no hide monitor is always shown.
            SetIsVisible(true);
        }

        /// <summary>
        /// Indicates whether or not the <see cref="ITopNavButtonParameters{TView}"/> has an Image to display; <see langword="true"/> for all <see cref="TopNavButtonType"/>s 
        /// that are not <see cref="TopNavButtonType.HeaderOnly"/>, <see langword="false"/> otherwise.
        /// </summary>
        public bool IsImageVisible => Parameters.TopNavButtonType != TopNavButtonType.HeaderOnly;


        /// <summary>
        /// Returns the Checked state Image as defined by the <see cref="ITopNavButtonParameters{T}"/> object.
        /// </summary>
        public object ButtonCheckedImage => Parameters.ButtonCheckedImage;

        /// <summary>
        /// Returns the Unchecked state Image as defined by the <see cref="ITopNavButtonParameters{T}"/> object.
        /// </summary>
        public object ButtonUncheckedImage => Parameters.ButtonUncheckedImage;


        /// <summary>
        /// Returns the Checked/Unchecked state Image that currently is in-use by the user.
        /// </summary>
        public object CurrentImage
        {
            // This reads IsSelected on every call and caches nothing. The UI only refreshes it
            // because OnIsSelectedChanged raises a change notification for CurrentImage.
            get
            {
                if (IsSelected)
                    return ButtonCheckedImage;
                else
                    return ButtonUncheckedImage;
            }
        }



        /// <summary>
        /// See <see cref="NavButtonBase{T}.OnIsSelectedChanged"/>
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            // CurrentImage is computed from IsSelected, so WPF bindings to it update only when
            // this notification is raised. If this line is removed, the image stays at its first
            // state.
            RaisePropertyChanged(nameof(CurrentImage));
        }



        /// <summary>
        /// Indicates whether or not the <see cref="ITopNavButtonParameters{TView}"/> is the last button in the <see cref="TopNavButtonMap"/> AND the <see cref="MenuExpansionState"/> is 
        /// <see cref="MenuExpansionState.Expanded"/>; the expanded state causes the button to visually attach to the <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>; 
        /// <see langword="true"/> if the button is the last button in the <see cref="TopNavButtonMap"/>, <see langword="false"/> otherwise.
        /// </summary>
        public bool IsLastButton => Parameters.IsLastButton;

        /// <summary>
        /// Indicates whether or not the <see cref="ITopNavButtonParameters{TView}"/> 'Navigates To' a <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>.
        /// </summary>
        public bool NavigatesToLeftNav => Parameters.NavigatesToLeftNav;


        /// <summary>
        /// Returns the <see cref="TopNavButtonType"/> for this parameter object.
        /// </summary>
        public TopNavButtonType TopNavButtonType => Parameters.TopNavButtonType;

        /// <summary>
        /// Returns, as an <see cref="ITopNavButtonParameters{T}"/> object, the <see cref="NavButtonBase{T}.Parameters"/>.
        /// </summary>
        private ITopNavButtonParameters<TView> Parameters => base.Parameters as ITopNavButtonParameters<TView>;

        /// <summary>
        /// Returns the unique name for this <see cref="ITopNavButtonParameters{T}"/> object as defined via the <see cref="ITopNavButtonParameters{T}"/> creation method.
        /// </summary>
        public string UniqueName => Parameters.UniqueName;

        #region Dispose Methods

        private bool _Disposed;

        /// <summary>
        /// Overrides <see cref="DispatcherNotifyObject.Dispose(bool)"/>.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // This guard makes Dispose idempotent, so a second call neither reruns base disposal
            // nor repeats any cleanup.
            if (_Disposed) return;

            if (disposing)
            {

            }

            base.Dispose(disposing);
            // The flag is set only after base disposal completes. If base.Dispose throws, the next
            // call retries it.
            _Disposed = true;
        }

        #endregion 
    }
}
