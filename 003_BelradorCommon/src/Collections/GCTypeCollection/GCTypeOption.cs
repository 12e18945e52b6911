/*
 * Builds the shared list of GC types offered for selection. Each GCTypeOption pairs a GCType with
 * its display name. The list holds nine entries, from Unknown to Closed in enum order, and leaves
 * out Error.
 */
using System.Collections.ObjectModel;

using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.GCTypeCollection
{
    public sealed class GCTypeOption : OptionModelBase<GCType>
    {
        public GCTypeOption()
        {

        }

        /// <summary>
        /// The label comes from GetDisplayName on the value, and is passed to the base constructor
        /// together with the value.
        /// </summary>
        public GCTypeOption(GCType value) : base(value.GetDisplayName(), value)
        {

        }
    }

    public static class GCTypeOptionCollection
    {
        private static ObservableCollection<GCTypeOption> GetGCTypeOptions()
        {
            return new ObservableCollection<GCTypeOption>()
            {
                new GCTypeOption(GCType.Unknown),
                new GCTypeOption(GCType.Agilent5890),
                new GCTypeOption(GCType.Agilent),
                new GCTypeOption(GCType.Shimadzu),
                new GCTypeOption(GCType.Thermo),
                new GCTypeOption(GCType.ThermoGCUltra),
                new GCTypeOption(GCType.Varian),
                new GCTypeOption(GCType.Open),
                new GCTypeOption(GCType.Closed),
            };
        }

        /// <summary>
        /// Built once by the static initializer, so every caller reads and changes this same list
        /// instance.
        /// </summary>
        public static ObservableCollection<GCTypeOption> GCTypeOptions = GetGCTypeOptions();
    }
}
