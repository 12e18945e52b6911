/*
 * Base for maps that key override parameter sets by their Index. Subclasses create parameter sets
 * through the CreateParameters overloads, which draw indexes from one factory per map. They
 * register the sets with AddOverrideItem and attach child sets with SetChildren. Because indexes
 * come from a counter, each entry's key follows the order in which CreateParameters was called.
 */
namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Belrador.Common.Modules.Map.Base;
    using Belrador.Ftdi;

    public abstract class OverrideMapBase : GenericMapBase<byte, IOverrideItemParameters>
    {
        #region Constructors and Destructors

        public OverrideMapBase(OverrideLayout overrideLayout = OverrideLayout.SingleColumn)
        {
            this.OverrideLayout = overrideLayout;
        }

        #endregion

        #region Constants and Fields

        /// <summary>
        /// One counter per map instance, so each map numbers its entries from 0 on its own.
        /// </summary>
        private readonly OverrideItemParametersFactory _Factory = new OverrideItemParametersFactory();

        #endregion

        #region Public Properties

        public OverrideLayout OverrideLayout { get; }

        #endregion

        #region Properties

        protected void AddOverrideItem(IOverrideItemParameters parameters)
        {
            // The key is the parameter set's own Index, and a null parameters argument throws
            // NullReferenceException here.
            this.AddMapItem(parameters.Index, parameters);
        }

        protected IOverrideItemParameters CreateParameters(string deviceName, string displayName, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return this._Factory.Create(deviceName, displayName, layoutLocation);
        }

        protected IOverrideItemParameters CreateParameters(string deviceName, byte boardNumber, string displayName, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return this._Factory.Create(deviceName, boardNumber, displayName, layoutLocation);
        }

        protected IOverrideItemParameters CreateParameters(string deviceName, string displayName, FtdiChannel port, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return this._Factory.Create(deviceName, displayName, port, layoutLocation);
        }

        protected IOverrideItemParameters CreateParameters(string deviceName, byte boardNumber, string displayName, FtdiChannel port, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            return this._Factory.Create(deviceName, boardNumber, displayName, port, layoutLocation);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the children here as well, then delegates to IParent.SetChildren, which
        /// OverrideItemParameters implements.
        /// </summary>
        protected void SetChildren(IOverrideItemParameters parentItem, IEnumerable<IOverrideItemParameters> children)
        {
            if ((children == null) || !children.Any())
                throw new ArgumentException("SetChildren: children cannot be null or empty", nameof(children));

            // A null parentItem, or one that does not implement IParent, yields null here and
            // leads to InvalidOperationException.
            var parent = parentItem as IParent;

            if (parent != null)
                parent.SetChildren(children);
            else
                throw new InvalidOperationException($"{nameof(parentItem)} must implement {nameof(IParent)}");
        }

        #endregion
    }
}
