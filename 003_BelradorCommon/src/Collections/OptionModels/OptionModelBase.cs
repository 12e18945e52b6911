/*
 * Base for bindable menu options: a Value fixed at construction, a menu name and a display name
 * that can be replaced later, and IsVisible and IsEnabled flags. Only the two flags raise change
 * notifications through Prism's SetProperty. SetMenuItemName and SetDisplayName change the backing
 * fields without notifying, so bound views show new names only when they read the properties
 * again.
 */
using Prism.Mvvm;

namespace Belrador.Common.Collections.OptionModels
{
    public abstract class OptionModelBase<TValue> : BindableBase
    {
        private string _MenuItemName;
        private string _DisplayName;
        private readonly TValue _Value;
        private bool _IsVisible;
        private bool _IsEnabled;

        /// <summary>
        /// Names start as empty strings and Value as default(TValue); both flags start false.
        /// </summary>
        public OptionModelBase()
        {
            _MenuItemName = "";
            _DisplayName = "";
            _Value = default(TValue);
        }

        /// <summary>
        /// The display name is seeded from the menu name, so both read the same until
        /// SetDisplayName is called.
        /// </summary>
        public OptionModelBase(string menuItemName, TValue value)
        {
            _MenuItemName = menuItemName;
            _DisplayName = menuItemName;
            _Value = value;
        }

        public OptionModelBase(string menuItemName, string displayName, TValue value)
        {
            _MenuItemName = menuItemName;
            _DisplayName = displayName;
            _Value = value;
        }

        public void SetMenuItemName(string menuItemName)
        {
            _MenuItemName = menuItemName;
        }

        public void SetDisplayName(string displayName)
        {
            _DisplayName = displayName;
        }

        /// <summary>
        /// User Friendly Name for the Volume.
        /// Example -> "Small Volume"
        /// </summary>
        public string MenuItemName
        {
            get { return _MenuItemName; }
        }

        /// <summary>
        /// Used for displaying the volume to the user.
        /// Example -> "400.6 mL"
        /// </summary>
        public string DisplayName
        {
            get { return _DisplayName; }
        }

        /// <summary>
        /// Volume value.
        /// </summary>
        public TValue Value
        {
            get { return _Value; }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            // SetProperty stores the value and raises PropertyChanged only when it differs from
            // the current one.
            set { SetProperty(ref _IsVisible, value); }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { SetProperty(ref _IsEnabled, value); }
        }
    }
}
