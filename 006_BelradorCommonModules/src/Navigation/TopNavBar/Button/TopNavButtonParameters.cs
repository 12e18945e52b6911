/*
 * Holds the immutable, top-nav-specific settings for one button on top of the shared base
 * parameters, and TopNavButton reads its image, type, name and last-button flag through
 * ITopNavButtonParameters. The two constructors differ only in whether a hide-behavior monitor
 * reaches the base class. Each construction draws a new id from GlobalGuidPool.Instance, so
 * building a second object with equal arguments still gives it its own id.
 */
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.Button.Base;
using Belrador.Common.Modules.Navigation.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;
using System.Windows.Media;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    /// <summary>
    /// Defines Button parameters specific to the <see cref="Belrador.Common.Modules.Navigation.TopNavBar.Button.TopNavButton{TView}"/>.
    /// </summary>
    /// <typeparam name="TView"></typeparam>
    public sealed class TopNavButtonParameters<TView> : NavButtonParametersBase<TView>, ITopNavButtonParameters<TView>
    {
        /// <summary>
        /// This variant passes the monitor to the base between the two header lines, which is the
        /// order of that base overload.
        /// </summary>
        public TopNavButtonParameters(TopNavButtonType topNavButton, string uniqueName, TView navigatesTo, bool navigatesToLeftNav,
            int index,  IHideBehaviorMonitor hideBehaviorMonitor, object buttonCheckedImage, object buttonUncheckedImage,
             string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
            : base(NavBarType.TopNav, GlobalGuidPool.Instance.GetNextUniqueGuid(), navigatesTo, index, headerLine1, hideBehaviorMonitor, headerLine2, isSelectedByDefault)
        {
            // These properties are get-only and set only in the constructors, so values are fixed
            // after construction; TopNavButton shows an image for any type except HeaderOnly.
            TopNavButtonType = topNavButton;
            UniqueName = uniqueName;
            NavigatesToLeftNav = navigatesToLeftNav;
            // Images are typed as object so either image kind can be stored;
            // TopNavButton.CurrentImage returns the checked image while selected, otherwise the
            // unchecked one.
            ButtonCheckedImage = buttonCheckedImage;
            ButtonUncheckedImage = buttonUncheckedImage;
            IsLastButton = isLastButton;
        }

        /// <summary>
        /// Variant without hide behavior; it uses the base overload that takes no monitor.
        /// </summary>
        public TopNavButtonParameters(TopNavButtonType topNavButton, string uniqueName, TView navigatesTo, bool navigatesToLeftNav,
            int index, object buttonCheckedImage, object buttonUncheckedImage,
            string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
            : base(NavBarType.TopNav, GlobalGuidPool.Instance.GetNextUniqueGuid(), navigatesTo, index, headerLine1, headerLine2, isSelectedByDefault)
        {
            // These six assignments mirror the other constructor and must be kept in step with it.
            TopNavButtonType = topNavButton;
            UniqueName = uniqueName;
            NavigatesToLeftNav = navigatesToLeftNav;
            ButtonCheckedImage = buttonCheckedImage;
            ButtonUncheckedImage = buttonUncheckedImage;
            IsLastButton = isLastButton;
        }

        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.ButtonCheckedImage"/>
        /// </summary>
        public object ButtonCheckedImage { get; }

        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.ButtonUncheckedImage"/>
        /// </summary>
        public object ButtonUncheckedImage { get; }


        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.IsLastButton"/>
        /// </summary>
        public bool IsLastButton { get; }

        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.NavigatesToLeftNav"/>
        /// </summary>
        public bool NavigatesToLeftNav { get; }

        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.TopNavButtonType"/>
        /// </summary>
        public TopNavButtonType TopNavButtonType { get; }

        /// <summary>
        /// See <see cref="ITopNavButtonParameters{TView}.UniqueName"/>
        /// </summary>
        public string UniqueName { get; }
    }
}
