/*
 * Holds the logo object that the views bind to and swaps it when the E7200 type in the
 * configuration changes. The internal constructor creates a ConfigurationSub on the event
 * aggregator. Initialize then finds the merged application resource dictionary holding the logos,
 * shows the plain E7200 logo and subscribes to the sub's PropertyChanged. After that each change
 * of E7200Value runs ShowLogo, which looks up a logo by key in that same dictionary. The public
 * parameterless constructor does none of this, so its CurrentLogo stays null.
 */
using Prism.Events;
using Prism.Mvvm;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Belrador.MVVM.Utils.DesignMode;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Images
{
    public class MasterLogoViewModel : BindableBase
    {
        #region Variables

        private object _CurrentLogo;
        private ResourceDictionary _LogoDictionary;
        /// <summary>
        /// Source of E7200Value, and the object whose PropertyChanged this view model listens to.
        /// </summary>
        private ConfigurationSub _SubConfig;

        #endregion

        #region Enums

        /// <summary>
        /// Member names double as resource keys: ToString gives the name, such as "E7200Logo", so a
        /// renamed member must match its key in the resource dictionary.
        /// </summary>
        private enum LogoTypes
        {
            E7200Logo,
            E7200CTSLogo,
            E7200CTSC2Logo,
            E7200CTSLN2Logo
        }

        #endregion

        #region Constructors

        public MasterLogoViewModel() { }

        internal MasterLogoViewModel( IEventAggregator eventAggregator )
        {
            _SubConfig = new ConfigurationSub( eventAggregator );

            Initialize();
        }

        #endregion

        #region Properties

        public object CurrentLogo
        {
            get { return _CurrentLogo; }
            private set { SetProperty( ref _CurrentLogo, value ); }
        }

        #endregion

        #region Private Methods

        private void CreateDictionary()
        {
            // The logo dictionary is recognised by holding a string key equal to "E7200Logo"; if
            // several merged dictionaries hold it, the first in MergedDictionaries is taken, and
            // if none does, _LogoDictionary stays null.
            var dictionaries = Application.Current.Resources.MergedDictionaries.Where( x =>
                x.Keys.OfType<string>().Contains( LogoTypes.E7200Logo.ToString() ) );

            if (dictionaries.Count() > 0)
            _LogoDictionary = dictionaries.First();
        }

        private void Initialize()
        {
            // The logos are WPF resources; where the WPF runtime is not installed (the test
            // machines) there are none, and the logo stays null.
            DesignModeHelper.RunWpf(() =>
            {
                CreateDictionary();

                // This lookup and every later ShowLogo call read _LogoDictionary, so
                // CreateDictionary has to run first.
                CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
            });

            // Subscription sits outside RunWpf, so the handler is attached even where the WPF
            // block is skipped; the handler wraps ShowLogo in RunWpf in the same way.
            SubscribeToEvents();
        }

        #endregion

        #region Eventing

        private void SubConfig_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Only changes of E7200Value swap the logo; every other property change on the sub is
            // ignored.
            if (e.PropertyName.Equals( nameof( ConfigurationSub.E7200Value ) ))
                DesignModeHelper.RunWpf(ShowLogo);
        }

        private void ShowLogo()
        {
            // Error, IsNot7200, Is7200, Is7200WithLoop and any unlisted value show the plain E7200
            // logo; each CTS variant has its own key, e.g. Is7200CtsC2 looks up "E7200CTSC2Logo".
            switch (_SubConfig.E7200Value)
            {
                case E7200Types.Error:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
                    break;
                case E7200Types.IsNot7200:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
                    break;
                case E7200Types.Is7200:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
                    break;
                case E7200Types.Is7200WithLoop:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
                    break;
                case E7200Types.Is7200Cts:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200CTSLogo.ToString()];
                    break;
                case E7200Types.Is7200CtsC2:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200CTSC2Logo.ToString()];
                    break;
                case E7200Types.Is7200CtsLN2:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200CTSLN2Logo.ToString()];
                    break;
                default:
                    CurrentLogo = _LogoDictionary[LogoTypes.E7200Logo.ToString()];
                    break;
            }
        }

        private void SubscribeToEvents()
        {
            _SubConfig.PropertyChanged += SubConfig_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            // Detaches exactly the handler that SubscribeToEvents attaches, so afterwards
            // E7200Value changes no longer alter CurrentLogo.
            _SubConfig.PropertyChanged -= SubConfig_PropertyChanged;
        }

        #endregion
    }
}
