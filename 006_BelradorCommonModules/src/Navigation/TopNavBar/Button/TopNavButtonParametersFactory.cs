/*
 * Builds the parameters of one top bar button, each public method pairing a navigation kind with
 * an image source. A button that navigates passes the caller's view and a left-nav flag of false.
 * A left bar parent passes default(TView) and a flag of true. The variants without a monitor
 * forward null to their WithHideBehavior twin. Bitmap buttons take both check-state images from
 * TopNavButtonImageMap. Vector buttons turn the button type into two resource keys and look each
 * one up, and header-only buttons pass no images. The type name becomes the unique name, except
 * for header-only buttons, which use the caller's.
 */
using System.Windows;
using System.Windows.Media;
using Belrador.Common.Modules.HideBehavior;
using Belrador.MVVM.Utils.DesignMode;
using Belrador.Common.Modules.Navigation.TopNavBar.Constants;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Utils;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    /// <summary>
    /// Builds top bar button parameters. A button either navigates to a view or is the parent of a
    /// left bar section (it then navigates to no view); its images are bitmaps from
    /// TopNavButtonImageMap, drawing images found by their resource key, or none (header only).
    /// </summary>
    public static class TopNavButtonParametersFactory<TView>
    {
        /// <summary>
        /// Groups the builders by image source. Each nested class offers the same four entry
        /// points, so a caller picks the image kind first and the navigation kind second.
        /// </summary>
        public static class CreateParameters
        {
            public static class BitmapImage
            {
                /// <summary>
                /// Forwards a null monitor, so the resulting parameters carry no hide behavior
                /// monitor.
                /// </summary>
                public static TopNavButtonParameters<TView> NavigatesToView(TopNavButtonType topNavButton, int index, TView navigatesTo, bool isLastButton = false, bool isSelectedByDefault = false)
                    => NavigatesToViewWithHideBehavior(topNavButton, index, navigatesTo, null, isLastButton, isSelectedByDefault);

                public static TopNavButtonParameters<TView> NavigatesToViewWithHideBehavior(TopNavButtonType topNavButton, int index, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, bool isLastButton = false, bool isSelectedByDefault = false)
                    => Create(topNavButton, index, navigatesTo, false, hideBehaviorMonitor, isLastButton, isSelectedByDefault);

                public static TopNavButtonParameters<TView> ParentOfLeftNav(TopNavButtonType topNavButton, int index, bool isLastButton = false, bool isSelectedByDefault = false)
                    => ParentOfLeftNavWithHideBehavior(topNavButton, index, null, isLastButton, isSelectedByDefault);

                /// <summary>
                /// default(TView) is null for a reference view type and the zero value for a value
                /// type. The left-nav flag, not navigatesTo, is what tells the two kinds of button
                /// apart.
                /// </summary>
                public static TopNavButtonParameters<TView> ParentOfLeftNavWithHideBehavior(TopNavButtonType topNavButton, int index, IHideBehaviorMonitor hideBehaviorMonitor, bool isLastButton = false, bool isSelectedByDefault = false)
                    => Create(topNavButton, index, default(TView), true, hideBehaviorMonitor, isLastButton, isSelectedByDefault);

                /// <summary>
                /// Bitmap buttons carry no header text, so both header lines are null. The
                /// checked-state image is passed before the unchecked one, in the same slots that
                /// the vector builder fills with the on image and the off image.
                /// </summary>
                private static TopNavButtonParameters<TView> Create(TopNavButtonType topNavButton, int index, TView navigatesTo, bool navigatesToLeftNav, IHideBehaviorMonitor hideBehaviorMonitor, bool isLastButton, bool isSelectedByDefault)
                    => new TopNavButtonParameters<TView>(topNavButton, topNavButton.ToString(), navigatesTo, navigatesToLeftNav, index, hideBehaviorMonitor,
                        TopNavButtonImageMap.GetImageByTopNavButtonAndCheckState(topNavButton, true), TopNavButtonImageMap.GetImageByTopNavButtonAndCheckState(topNavButton, false),
                        null, null, isLastButton, isSelectedByDefault);
            }

            public static class VectorImage
            {
                /// <summary>
                /// Both header lines are optional, so a vector button may show text beside its
                /// image or none at all.
                /// </summary>
                public static TopNavButtonParameters<TView> NavigatesToView(TopNavButtonType topNavButton, int index, TView navigatesTo, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
                    => NavigatesToViewWithHideBehavior(topNavButton, index, navigatesTo, null, headerLine1, headerLine2, isLastButton, isSelectedByDefault);

                public static TopNavButtonParameters<TView> NavigatesToViewWithHideBehavior(TopNavButtonType topNavButton, int index, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
                    => Create(topNavButton, index, navigatesTo, false, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);

                public static TopNavButtonParameters<TView> ParentOfLeftNav(TopNavButtonType topNavButton, int index, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
                    => ParentOfLeftNavWithHideBehavior(topNavButton, index, null, headerLine1, headerLine2, isLastButton, isSelectedByDefault);

                public static TopNavButtonParameters<TView> ParentOfLeftNavWithHideBehavior(TopNavButtonType topNavButton, int index, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
                    => Create(topNavButton, index, default(TView), true, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);

                private static TopNavButtonParameters<TView> Create(TopNavButtonType topNavButton, int index, TView navigatesTo, bool navigatesToLeftNav, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2, bool isLastButton, bool isSelectedByDefault)
                {
                    // The key lookup comes first. A button type with no drawing image gets null
                    // keys, and therefore null for both images.
                    GetDrawingImageKeys(topNavButton, out string onKey, out string offKey);
                    return new TopNavButtonParameters<TView>(topNavButton, topNavButton.ToString(), navigatesTo, navigatesToLeftNav, index, hideBehaviorMonitor,
                        FindDrawingImage(onKey), FindDrawingImage(offKey), headerLine1, headerLine2, isLastButton, isSelectedByDefault);
                }
            }

            /// <summary>
            /// Header-only buttons always use TopNavButtonType.HeaderOnly. Several of them are told
            /// apart only by uniqueName, so the caller must keep those names distinct.
            /// </summary>
            public static class HeaderOnly
            {
                /// <summary>
                /// A header-only button has no image; with hideSeparator it is drawn like the last
                /// button, with no separator after it.
                /// </summary>
                public static TopNavButtonParameters<TView> NavigatesToView(string uniqueName, int index, TView navigatesTo, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
                    => NavigatesToViewWithHideBehavior(uniqueName, index, navigatesTo, null, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);

                /// <summary>
                /// hideSeparator fills the isLastButton slot of the parameters. With its default of
                /// true, every header-only button is marked as a last button unless the caller
                /// passes false.
                /// </summary>
                public static TopNavButtonParameters<TView> NavigatesToViewWithHideBehavior(string uniqueName, int index, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
                    => new TopNavButtonParameters<TView>(TopNavButtonType.HeaderOnly, uniqueName, navigatesTo, false, index, hideBehaviorMonitor, null, null, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);

                public static TopNavButtonParameters<TView> ParentOfLeftNav(string uniqueName, int index, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
                    => ParentOfLeftNavWithHideBehavior(uniqueName, index, null, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);

                /// <summary>
                /// This works like the view variant, but passes default(TView) and a left-nav flag
                /// of true. headerLine1 has no default here either, so the caller must always
                /// supply it.
                /// </summary>
                public static TopNavButtonParameters<TView> ParentOfLeftNavWithHideBehavior(string uniqueName, int index, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
                    => new TopNavButtonParameters<TView>(TopNavButtonType.HeaderOnly, uniqueName, default(TView), true, index, hideBehaviorMonitor, null, null, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);
            }
        }

        /// <summary>
        /// The drawing image resource keys of a button type; a type with no drawing image gets none.
        /// </summary>
        private static void GetDrawingImageKeys(TopNavButtonType topNavButton, out string onKey, out string offKey)
        {
            // A button type gets no vector image until it has a case here. Without one it falls to
            // the default branch and its vector button shows no image.
            switch (topNavButton)
            {
                case TopNavButtonType.Analysis: onKey = DrawingImageConstants.TOP_MENU_ANALYSIS_ON; offKey = DrawingImageConstants.TOP_MENU_ANALYSIS_OFF; break;
                case TopNavButtonType.Dilution: onKey = DrawingImageConstants.TOP_MENU_DILUTION_ON; offKey = DrawingImageConstants.TOP_MENU_DILUTION_OFF; break;
                case TopNavButtonType.Home: onKey = DrawingImageConstants.TOP_MENU_HOME_ON; offKey = DrawingImageConstants.TOP_MENU_HOME_OFF; break;
                case TopNavButtonType.LeakCheck: onKey = DrawingImageConstants.TOP_MENU_LEAKCHECK_ON; offKey = DrawingImageConstants.TOP_MENU_LEAKCHECK_OFF; break;
                case TopNavButtonType.Monitors: onKey = DrawingImageConstants.TOP_MENU_MONITORS_ON; offKey = DrawingImageConstants.TOP_MENU_MONITORS_OFF; break;
                case TopNavButtonType.Procedure: onKey = DrawingImageConstants.TOP_MENU_PROCEDURE_ON; offKey = DrawingImageConstants.TOP_MENU_PROCEDURE_OFF; break;
                case TopNavButtonType.Reports: onKey = DrawingImageConstants.TOP_MENU_REPORT_ON; offKey = DrawingImageConstants.TOP_MENU_REPORT_OFF; break;
                case TopNavButtonType.SamplePrep: onKey = DrawingImageConstants.TOP_MENU_SAMPLEPREP_ON; offKey = DrawingImageConstants.TOP_MENU_SAMPLEPREP_OFF; break;
                case TopNavButtonType.Sequence: onKey = DrawingImageConstants.TOP_MENU_SEQUENCE_ON; offKey = DrawingImageConstants.TOP_MENU_SEQUENCE_OFF; break;
                case TopNavButtonType.Settings: onKey = DrawingImageConstants.TOP_MENU_SETTINGS_ON; offKey = DrawingImageConstants.TOP_MENU_SETTINGS_OFF; break;
                case TopNavButtonType.Vase: onKey = DrawingImageConstants.TOP_MENU_VASE_ON; offKey = DrawingImageConstants.TOP_MENU_VASE_OFF; break;
                case TopNavButtonType.View: onKey = DrawingImageConstants.TOP_MENU_VIEW_ON; offKey = DrawingImageConstants.TOP_MENU_VIEW_OFF; break;
                // HeaderOnly and every unlisted type land here. For example, HeaderOnly gives
                // onKey = offKey = null, and FindDrawingImage then returns null without any
                // lookup.
                default: onKey = null; offKey = null; break;
            }
        }

        /// <summary>
        /// Looks the key up in the application's resources; a key that no dictionary holds gives no
        /// image. Where the WPF runtime is not installed (the test machines) there are no resources.
        /// </summary>
        private static object FindDrawingImage(string key)
        {
            // The image is assigned only inside the action. It therefore stays null when the key
            // is null, when the action does not run, or when the found resource is not an
            // ImageSource.
            object image = null;
            if (key != null)
                DesignModeHelper.RunWpf(() => image = Application.Current?.TryFindResource(key) as ImageSource);
            return image;
        }
    }
}
