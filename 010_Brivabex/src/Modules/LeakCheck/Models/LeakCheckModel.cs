/*
 * Stores the timing and cycle settings for leak-check and flush runs, alongside the
 * LeakCheckCollection of items provided through CollectionModelBase. Every setter goes through
 * SetProperty so bound views see changes. LeakCheckProcess takes a shallow clone of this model
 * before each item, so a step reads the values that were current when its item started.
 */
using System;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;

namespace Brivabex.Modules.LeakCheck.Models
{
    [Serializable()]
    public class LeakCheckModel : CollectionModelBase<LeakCheckCollection, LeakCheckItem>, ILeakCheck, IFileModel<LeakCheckModel>, IShallowCloneable<LeakCheckModel>
    {
        private int _FlushCycles;
        private double _FlushEvacuationDuration;
        private double _FlushPressurizationDuration;
        private double _LeakCheckDuration;
        private double _LeakCheckEqualibrateDuration;
        private double _LeakCheckEvacuateDuration;

        public LeakCheckModel()
        {
        }

        /// <summary>
        /// The number of evacuate and pressurize passes LeakCheckProcess runs per item in flush
        /// mode. A value of 0 runs no passes, but the valve move and flush end steps still run.
        /// </summary>
        public int FlushCycles
        {
            get
            {
                return _FlushCycles;
            }

            set
            {
                SetProperty(ref _FlushCycles, value);
            }
        }

        public double FlushEvacuationDuration
        {
            get
            {
                return _FlushEvacuationDuration;
            }

            set
            {
                SetProperty(ref _FlushEvacuationDuration, value);
            }
        }

        public double FlushPressurizationDuration
        {
            get
            {
                return _FlushPressurizationDuration;
            }

            set
            {
                SetProperty(ref _FlushPressurizationDuration, value);
            }
        }

        public double LeakCheckDuration
        {
            get
            {
                return _LeakCheckDuration;
            }

            set
            {
                SetProperty(ref _LeakCheckDuration, value);
            }
        }

        public double LeakCheckEqualibrateDuration
        {
            get
            {
                return _LeakCheckEqualibrateDuration;
            }

            set
            {
                SetProperty(ref _LeakCheckEqualibrateDuration, value);
            }
        }

        public double LeakCheckEvacuateDuration
        {
            get
            {
                return _LeakCheckEvacuateDuration;
            }

            set
            {
                SetProperty(ref _LeakCheckEvacuateDuration, value);
            }
        }

        /// <summary>
        /// Hides the base ShallowClone with a version typed to LeakCheckModel. The cast relies on
        /// InternalShallowClone returning an instance of the same runtime type.
        /// </summary>
        public new LeakCheckModel ShallowClone()
        {
            return (LeakCheckModel)InternalShallowClone();
        }

        /// <summary>
        /// Sets each of the three leak-check durations to 30, both flush durations to 15 and flush
        /// cycles to 3. The item collection is left untouched.
        /// </summary>
        public void SetDefaultValues()
        {
            LeakCheckDuration = 30d;
            LeakCheckEqualibrateDuration = 30d;
            LeakCheckEvacuateDuration = 30d;
            FlushCycles = 3;
            FlushEvacuationDuration = 15d;
            FlushPressurizationDuration = 15d;
        }
    }
}
