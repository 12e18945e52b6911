/*
 * Holds the settings of one inlet: its position, its type and six boolean flags, each raising
 * PropertyChanged through Prism's SetProperty only when the value actually changes. Items are
 * built through InletItemFactory or the internal constructors, copied value by value from any
 * IInletItem, or duplicated with ShallowClone.
 */
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Infrastructure.Models.Inlet {
    public sealed class InletItem :Prism.Mvvm.BindableBase, IInletItem{
     
        private bool _Is7016D;
        private bool _Is7032;
        private bool _Is7032D;
        private bool _Is7410;
        private bool _Is7650;
        private bool _IsTower;

        private InletTypes _Type;

        private InletPositionTypes _Position;

        /// <summary>
        /// Chains to the position constructor, so a parameterless item has Position Empty, the
        /// default type SingleCan, and all six flags false.
        /// </summary>
        public InletItem () : this (InletPositionTypes.Empty)  { }

        internal InletItem(InletPositionTypes position, InletTypes type = InletTypes.SingleCan) {
            Position = position;
            Type = type;
        }

        /// <summary>
        /// Assigns through the public setters, but no handler can be attached while the constructor
        /// runs, so these change notifications reach no listener.
        /// </summary>
        internal InletItem(IInletItem copyFrom) {
            Position = copyFrom.Position;
            Type = copyFrom.Type;
            Is7016D = copyFrom.Is7016D;
            Is7032 = copyFrom.Is7032;
            Is7032D = copyFrom.Is7032D;
            Is7410 = copyFrom.Is7410;
            Is7650 = copyFrom.Is7650;
            IsTower = copyFrom.IsTower;
        }

        #region Properties
        public bool Is7016D {
            get { return _Is7016D; }
            set { this.SetProperty(ref _Is7016D, value); }
        }

        public bool Is7032 {
            get { return _Is7032; }
            set { this.SetProperty(ref _Is7032, value); }
        }

        public bool Is7032D {
            get { return _Is7032D; }
            set { this.SetProperty(ref _Is7032D, value); }
        }

        public bool Is7410 {
            get { return _Is7410; }
            set { this.SetProperty(ref _Is7410, value); }
        }

        public bool Is7650 {
            get { return _Is7650; }
            set { this.SetProperty(ref _Is7650, value); }
        }
        public bool IsTower {
            get { return _IsTower; }
            set { this.SetProperty(ref _IsTower, value); }
        }

        public InletPositionTypes Position {
            get { return _Position; }
            set { this.SetProperty(ref _Position, value); }
        }

        public InletTypes Type {
            get { return _Type; }
            set { this.SetProperty(ref _Type, value); }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies every field directly, so the clone starts with the same position,
        /// type and flag values without going through the setters.
        /// </summary>
        public InletItem ShallowClone() {
            return (this.MemberwiseClone() as InletItem);
        }

        #region IInletItem
        IInletItem IInletItem.ShallowClone () {
            return ShallowClone();
        }
        #endregion
    }

    public static class InletItemFactory {
        public static InletItem CreateDesignTime() {
            return new InletItem();
        }

        /// <summary>
        /// Public route to the internal constructor, letting code outside this assembly create an
        /// item for a given position and type.
        /// </summary>
        public static InletItem Create(InletPositionTypes position, InletTypes type = InletTypes.SingleCan) {
            return new InletItem(position, type);
        }
    }
}
