/*
 * A bar item that takes up an empty slot in the bar. It has no behaviour and no properties beyond
 * the base item, which handles position and visibility from its parameters.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Spacer
{
    public sealed class LeftNavBarSpacer : LeftNavBarItemBase, ILeftNavBarSpacerParameters
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region constructor
        public LeftNavBarSpacer(IEventAggregator eventAggregator, ILeftNavBarSpacerParameters parameters)
            :
                base(eventAggregator, parameters)
        {
            
        }
        #endregion

        /// <summary>
        /// Deliberately empty: a spacer needs no reaction when its visibility changes.
        /// </summary>
        protected override void OnIsVisibleChanged()
        {
            
        }

        //*************************************************************************
        //Properties and Fields
        //*************************************************************************
        #region Fields
        private ILeftNavBarSpacerParameters Parameters => base.Parameters as ILeftNavBarSpacerParameters;
        #endregion
    }
}
