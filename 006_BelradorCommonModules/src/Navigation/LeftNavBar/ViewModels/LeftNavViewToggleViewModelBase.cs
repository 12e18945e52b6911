/*
 * Turns the selection state that a left bar toggle passes to ViewToggleCommand into IsVisible,
 * which only that command can change. Both constructors build the command. Disposing releases the
 * command once.
 */
using System;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    /// <summary>
    /// Base of a view that a left bar view toggle shows and hides: the toggle runs ViewToggleCommand
    /// with its selection state, which becomes IsVisible.
    /// </summary>
    public abstract class LeftNavViewToggleViewModelBase : BelradorViewModelBase, IDisposable
    {
        private bool _IsVisible;
        private bool _Disposed;

        public LeftNavViewToggleViewModelBase()
        {
            ViewToggleCommand = new BelradorCommand(ViewToggleExecute);
        }

        public LeftNavViewToggleViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            ViewToggleCommand = new BelradorCommand(ViewToggleExecute);
        }

        public bool IsVisible
        {
            get => _IsVisible;
            private set => SetProperty(ref _IsVisible, value);
        }

        public BelradorCommand ViewToggleCommand { get; }

        private void ViewToggleExecute(object isSelected)
        {
            // Only a boxed true shows the view. Null, a false, or any other object (such as the
            // string "True") hides it.
            IsVisible = isSelected is bool value && value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the command is disposed at most once.
            if (_Disposed)
                return;
            if (disposing)
                ViewToggleCommand.Dispose();
            _Disposed = true;
        }
    }
}
