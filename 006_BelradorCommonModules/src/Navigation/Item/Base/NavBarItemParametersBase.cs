/*
 * Holds a navigation item's settings in get-only properties that are each set once by one of two
 * constructors. The first constructor never has a hide behavior. The second sets HasHideBehavior
 * only when a non-null monitor is passed, so for this type HasHideBehavior true means
 * HideBehaviorMonitor is not null.
 */
using System;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.Enums;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Navigation.Item.Base
{
    public abstract class NavBarItemParametersBase : BindableBase, INavBarItemParameters
    {
        #region Properties

        public bool HasHideBehavior
        {
            get;
        }

        public string HeaderLine1
        {
            get;
        }

        public string HeaderLine2
        {
            get;
        }

        public IHideBehaviorMonitor HideBehaviorMonitor
        {
            get;
        }

        public int Index
        {
            get;
        }

        public bool IsMultiLineHeader
        {
            get;
        }

        public NavBarType NavBar
        {
            get;
        }

        public Guid UniqueId
        {
            get;
        }

        #endregion Properties

        #region Constructors

        public NavBarItemParametersBase(NavBarType navBar, Guid uniqueId, int index, string headerLine1, string headerLine2 = null)
        {
            NavBar = navBar;
            UniqueId = uniqueId;
            Index = index;
            HeaderLine1 = headerLine1;
            HeaderLine2 = headerLine2;
            // True only when the second line has visible characters: null, "" and "   " all give a
            // single-line header.
            IsMultiLineHeader = !string.IsNullOrWhiteSpace(headerLine2);
            HasHideBehavior = false;
        }

        public NavBarItemParametersBase(NavBarType navBar, Guid uniqueId, int index, string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine2 = null)
        {
            NavBar = navBar;
            UniqueId = uniqueId;
            Index = index;
            HeaderLine1 = headerLine1;
            HeaderLine2 = headerLine2;
            IsMultiLineHeader = !string.IsNullOrWhiteSpace(headerLine2);
            // A null monitor leaves HideBehaviorMonitor null and HasHideBehavior false, the same
            // result as the first constructor.
            if(hideBehaviorMonitor != null)
            {
                HasHideBehavior = true;
                HideBehaviorMonitor = hideBehaviorMonitor;
            }
            else
                HasHideBehavior = false;
        }

        #endregion Constructors
    }
}
