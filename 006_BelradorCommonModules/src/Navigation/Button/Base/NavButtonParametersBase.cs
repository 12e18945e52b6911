/*
 * Holds a navigation button's constructor inputs: bar, id, target view, index, header lines and
 * whether it starts selected. The shared inputs are passed to NavBarItemParametersBase. The two
 * constructors differ only in whether an IHideBehaviorMonitor is passed through to the base.
 */
namespace Belrador.Common.Modules.Navigation.Button.Base
{
    using System;
    using Belrador.Common.Modules.HideBehavior;
    using Belrador.Common.Modules.Navigation.Enums;
    using Belrador.Common.Modules.Navigation.Item.Base;

    public abstract class NavButtonParametersBase<TView>
        : NavBarItemParametersBase
        , INavButtonParameters<TView>
    {
        /// <summary>
        /// headerLine2 and isSelectedByDefault are optional (null and false), so a button is not
        /// selected at start unless asked.
        /// </summary>
        public NavButtonParametersBase(
            NavBarType navBar,
            Guid uniqueId,
            TView navigatesTo,
            int index,
            string headerLine1,
            string headerLine2 = null,
            bool isSelectedByDefault = false)
            : base(
                   navBar,
                   uniqueId,
                   index,
                   headerLine1,
                   headerLine2)
        {
            NavigatesTo = navigatesTo;

            IsSelectedByDefault = isSelectedByDefault;
        }

        public NavButtonParametersBase(
            NavBarType navBar,
            Guid uniqueId,
            TView navigatesTo,
            int index,
            string headerLine1,
            IHideBehaviorMonitor hideBehaviorMonitor,
            string headerLine2 = null,
            bool isSelectedByDefault = false)
            : base(
                   navBar,
                   uniqueId,
                   index,
                   headerLine1,
                   hideBehaviorMonitor,
                   headerLine2)
        {
            NavigatesTo = navigatesTo;

            IsSelectedByDefault = isSelectedByDefault;
        }


        /// <summary>
        /// NavButtonBase uses this to seed its remembered selection and to decide whether to
        /// reclaim the selection when its group has none. The private setter fixes it after
        /// construction.
        /// </summary>
        public bool IsSelectedByDefault
        {
            get;
            private set;
        }

        public TView NavigatesTo
        {
            get;
            private set;
        }
    }
}
