/*
 * Groups four InletItem objects with six summary booleans, and each boolean raises PropertyChanged
 * through SetProperty only on change. The four item properties are plain auto-properties that
 * raise no notification. Nothing here derives the summary flags from the items; they are only
 * stored and copied. ShallowClone goes through the copy constructor, so it returns fresh InletItem
 * copies rather than shared ones.
 */
using Prism.Mvvm;
using System;
using System.Runtime.CompilerServices;

namespace Brivabex.Infrastructure.Models.Inlet {
    [Serializable]
    public sealed class Inlets : BindableBase, IInlets {
        private bool _IsAnyInletA7410;
        private bool _IsAnyInletA7032;
        private bool _IsAnyInletA7650;
        private bool _IsAnyInletATower;
        private bool _IsAnyInletATowerOr7032;
        private bool _IsAnyInletA7032D;


        /// <summary>
        /// Leaves all four items null and every flag false.
        /// </summary>
        public Inlets () { }

        /// <summary>
        /// Deep-copies the four items and copies the summary flags.
        /// </summary>
        internal Inlets(IInlets copyFrom) {
            // Reads members from each source item, so all four must be non-null; an Inlets built
            // with the parameterless constructor and never filled in cannot be copied.
            Inlet1 = new InletItem(copyFrom.Inlet1);
            Inlet2 = new InletItem(copyFrom.Inlet2);
            Inlet3 = new InletItem(copyFrom.Inlet3);
            Inlet4 = new InletItem(copyFrom.Inlet4);

            IsAnyInletA7410 = copyFrom.IsAnyInletA7410;
            IsAnyInletA7032 = copyFrom.IsAnyInletA7032;
            IsAnyInletA7650 = copyFrom.IsAnyInletA7650;
            IsAnyInletA7032D = copyFrom.IsAnyInletA7032D;
            IsAnyInletATower = copyFrom.IsAnyInletATower;
            IsAnyInletATowerOr7032 = copyFrom.IsAnyInletATowerOr7032;
        }

        #region IInlets
        /// <summary>
        /// The explicit interface members hand out the concrete items typed as IInletItem.
        /// </summary>
        IInletItem IInlets.Inlet1 {
            get { return Inlet1; }
        }

        IInletItem IInlets.Inlet2 {
            get { return Inlet2; }
        }

        IInletItem IInlets.Inlet3 {
            get { return Inlet3; }
        }

        IInletItem IInlets.Inlet4 {
            get { return Inlet4; }
        }
        #endregion

        #region Properities
        public InletItem Inlet1 { get; set; }

        public InletItem Inlet2 { get; set; }

        public InletItem Inlet3 { get; set; }

        public InletItem Inlet4 { get; set; }

        public bool IsAnyInletA7410 {
            get { return _IsAnyInletA7410; }
            set { this.SetProperty(ref _IsAnyInletA7410, value); }
        }

        public bool IsAnyInletA7032 {
            get { return _IsAnyInletA7032; }
            set { this.SetProperty(ref _IsAnyInletA7032, value); }
        }

        public bool IsAnyInletA7650 {
            get { return _IsAnyInletA7650; }
            set { this.SetProperty(ref _IsAnyInletA7650, value); }
        }

        public bool IsAnyInletATower {
            get { return _IsAnyInletATower; }
            set { this.SetProperty(ref _IsAnyInletATower, value); }
        }

        public bool IsAnyInletATowerOr7032 {
            get { return _IsAnyInletATowerOr7032; }
            set { this.SetProperty(ref _IsAnyInletATowerOr7032, value); }
        }

        public bool IsAnyInletA7032D {
            get { return _IsAnyInletA7032D; }
            set { this.SetProperty(ref _IsAnyInletA7032D, value); }
        }
        #endregion

        IInlets IInlets.ShallowClone() {
            return ShallowClone();
        }

        /// <summary>
        /// Builds a new Inlets from this one, so changes made to the clone's items do not reach the
        /// originals.
        /// </summary>
        public Inlets ShallowClone () {
            return new Inlets(this);
        }
    }
}
