/*
 * Builds the inlet choices for a sequence: a visible blank entry followed by one option per inlet
 * position, each first labelled as a single-can inlet. A ConfigurationSub built from the event
 * aggregator reports configuration changes. Each change to an inlet's value relabels that option
 * with the new inlet type, or hides the option when the value is Error. The collection owns the
 * ConfigurationSub, and on Dispose it detaches from it and disposes it.
 */
#region Namespace Imports

using System;
using System.ComponentModel;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Infrastructure.Enums;
using Prism.Events;
using Belrador.MVVM.Models.Base;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;

#endregion // Namespace Imports



namespace Brivabex.Modules.Sequence.ViewModels
{
    /// <summary>
    /// The sequence inlet option collection.
    /// </summary>
    public class SequenceInletOptionCollection : CollectionBase<SequenceInletOption>
    {
        #region Fields

        /// <summary>
        /// The _config sub model.
        /// </summary>
        private readonly ConfigurationSub _ConfigSubModel;

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceInletOptionCollection"/> class.
        /// </summary>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        internal SequenceInletOptionCollection(IEventAggregator eventAggregator)
        {
            // The ConfigurationSub's current inlet values are never read here, so the labels stay
            // at the single-can default until a change notification arrives.
            _ConfigSubModel = new ConfigurationSub(eventAggregator);
            // The options must be created before the collection is filled, because the fill adds
            // the option properties and would otherwise add nulls.
            InitializeInletOptions();
            InitializeInletOptionCollection();
            // Subscribing last means the handler never runs against options that are not yet
            // built.
            SubscribeToInletsSubModel();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Inlet Option One.
        /// </summary>
        public SequenceInletOption InletOptionOne { get; private set; }

        /// <summary>
        /// Gets the Inlet Option Two.
        /// </summary>
        public SequenceInletOption InletOptionTwo { get; private set; }

        /// <summary>
        /// Gets the Inlet Option Three.
        /// </summary>
        public SequenceInletOption InletOptionThree { get; private set; }

        /// <summary>
        /// Gets the Inlet Option Four.
        /// </summary>
        public SequenceInletOption InletOptionFour { get; private set; }

        #endregion

        #region Methods

        private void InitializeInletOptionCollection()
        {
            // The blank entry has no position and an empty menu name, and it is added first so
            // that index 0 is the empty choice. Configuration events never change its visibility.
            SequenceInletOption blankInletOption = new SequenceInletOption();
            blankInletOption.SetMenuItemName(string.Empty);
            blankInletOption.IsVisible = true;
            base.Add(blankInletOption);
            base.Add(InletOptionOne);
            base.Add(InletOptionTwo);
            base.Add(InletOptionThree);
            base.Add(InletOptionFour);
        }

        private void InitializeInletOptions()
        {
            // Each option's menu name is the position's integer value, a dash and the single-can
            // display name; its display name is the integer alone. If One's value were 1, its
            // display name would be "1".
            InletOptionOne = new SequenceInletOption(InletPositionTypes.One);
            InletOptionOne.SetMenuItemName(InletPositionTypes.One.ToInt32() + " - " + InletTypes.SingleCan.GetDisplayName());
            InletOptionOne.SetDisplayName(InletPositionTypes.One.ToInt32().ToString());
            InletOptionOne.IsVisible = true;

            InletOptionTwo = new SequenceInletOption(InletPositionTypes.Two);
            InletOptionTwo.SetMenuItemName(InletPositionTypes.Two.ToInt32() + " - " + InletTypes.SingleCan.GetDisplayName());
            InletOptionTwo.SetDisplayName(InletPositionTypes.Two.ToInt32().ToString());
            InletOptionTwo.IsVisible = true;

            InletOptionThree = new SequenceInletOption(InletPositionTypes.Three);
            InletOptionThree.SetMenuItemName(InletPositionTypes.Three.ToInt32() + " - " + InletTypes.SingleCan.GetDisplayName());
            InletOptionThree.SetDisplayName(InletPositionTypes.Three.ToInt32().ToString());
            InletOptionThree.IsVisible = true;

            InletOptionFour = new SequenceInletOption(InletPositionTypes.Four);
            InletOptionFour.SetMenuItemName(InletPositionTypes.Four.ToInt32() + " - " + InletTypes.SingleCan.GetDisplayName());
            InletOptionFour.SetDisplayName(InletPositionTypes.Four.ToInt32().ToString());
            InletOptionFour.IsVisible = true;
        }

        private void ConfigSubModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A quick prefix test runs before the switch. Names that start with Inlet but are not
            // one of the four listed are ignored, as are all other names, including an empty one.
            if (e.PropertyName.StartsWith("Inlet"))
            {
                switch (e.PropertyName)
                {
                    case "InletOneValue":

                        // An Error value hides the option without touching its menu name. When a
                        // valid type arrives, the option is shown again and relabelled, so the
                        // label is refreshed whenever an event makes it visible again.
                        if (this._ConfigSubModel.InletOneValue == InletTypes.Error)
                        {
                            InletOptionOne.IsVisible = false;
                        }
                        else
                        {
                            InletOptionOne.IsVisible = true;
                            // The display name set at construction stays as the bare number; only
                            // the menu name carries the inlet type.
                            InletOptionOne.SetMenuItemName(InletPositionTypes.One.ToInt32() + " - " + this._ConfigSubModel.InletOneValue.GetDisplayName());
                        }
                        break;
                    case "InletTwoValue":
                        if (this._ConfigSubModel.InletTwoValue == InletTypes.Error)
                        {
                            InletOptionTwo.IsVisible = false;
                        }
                        else
                        {
                            InletOptionTwo.IsVisible = true;
                            InletOptionTwo.SetMenuItemName(InletPositionTypes.Two.ToInt32() + " - " + this._ConfigSubModel.InletTwoValue.GetDisplayName());

                        }
                        break;
                    case "InletThreeValue":
                        if (this._ConfigSubModel.InletThreeValue == InletTypes.Error)
                        {
                            InletOptionThree.IsVisible = false;
                        }
                        else
                        {
                            InletOptionThree.IsVisible = true;
                            InletOptionThree.SetMenuItemName(InletPositionTypes.Three.ToInt32() + " - " + this._ConfigSubModel.InletThreeValue.GetDisplayName());

                        }
                        break;
                    case "InletFourValue":
                        if (this._ConfigSubModel.InletFourValue == InletTypes.Error)
                        {
                            InletOptionFour.IsVisible = false;
                        }
                        else
                        {
                            InletOptionFour.IsVisible = true;
                            InletOptionFour.SetMenuItemName(InletPositionTypes.Four.ToInt32() + " - " + this._ConfigSubModel.InletFourValue.GetDisplayName());

                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void SubscribeToInletsSubModel()
        {
            // The same method group is used for adding and removing the handler, so
            // UnsubscribeFromInletsSubModel detaches exactly this handler.
            this._ConfigSubModel.PropertyChanged += ConfigSubModel_PropertyChanged;
        }

        private void UnsubscribeFromInletsSubModel()
        {
            this._ConfigSubModel.PropertyChanged -= ConfigSubModel_PropertyChanged;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes unsubscribing and disposing the ConfigurationSub happen at most once
            // even if Dispose is called repeatedly; base.Dispose is still called every time.
            if (!this._Disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    this.UnsubscribeFromInletsSubModel();
                    // Unsubscribing comes before disposal, so no change event reaches this
                    // collection while its source is being disposed.
                    this._ConfigSubModel?.Dispose();
                }
                this._Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
