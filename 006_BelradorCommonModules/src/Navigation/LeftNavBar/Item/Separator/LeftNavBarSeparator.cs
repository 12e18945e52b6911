/*
 * A bar item that marks a visual separation and has no behaviour of its own. It reads ContainerId
 * and IsChild from its parameter object on each access, so a value set on that object later
 * through SetContainerId is still seen.
 */
using System;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Separator
{
    public sealed class LeftNavBarSeparator : LeftNavBarItemBase, ILeftNavBarSeparatorParameters
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region constructor
        public LeftNavBarSeparator(IEventAggregator eventAggregator, ILeftNavBarSeparatorParameters parameters)
            :
                base(eventAggregator, parameters)
        {
            
        }
        #endregion

        /// <summary>
        /// Deliberately empty: a separator needs no reaction when its visibility changes.
        /// </summary>
        protected override void OnIsVisibleChanged()
        {
            
        }

        //*************************************************************************
        //Properties and Fields
        //*************************************************************************
        #region Fields
        private ILeftNavBarSeparatorParameters Parameters => base.Parameters as ILeftNavBarSeparatorParameters;

        public Guid ContainerId => Parameters.ContainerId;

        /// <summary>
        /// True only after the parameters have been assigned to a container.
        /// </summary>
        public bool IsChild => Parameters.IsChild;
        #endregion
    }
}
