/*
 * Builds the list of method-type options once, when the type is initialized: a placeholder first,
 * then one entry per listed method type. Each entry after the placeholder is labelled with a
 * leading dot and an extension name. The public static field is set from this builder, so it holds
 * that single collection for every reader.
 */
using System.Collections.ObjectModel;

namespace Brivabex.Infrastructure.Collections.MethodTypes
{
    using Belrador.Common.Data.E7200.Enums;

    public static class MethodTypesOptionCollection
    {
        /// <summary>
        /// The order here is the order of the list: the --Select-- placeholder, then CTD, MPT, MIL,
        /// CTS and CTSC2. A method type left out of this initializer has no option.
        /// </summary>
        private static ObservableCollection<MethodTypesOption> GetDefaultExtensionOptions()
        {
            return new ObservableCollection<MethodTypesOption>
            {
                GetErrorExtensionOption(),
                GetCTDExtensionOption(),
                GetMPTExtensionOption(),
                GetMILExtensionOption(),
                GetCTSExtensionOption(),
                GetCTSC2ExtensionOption()
            };
        }

        // 20210219 - Adding new Instruments in 3.1.8
        private static MethodTypesOption GetCTDExtensionOption()
            => new MethodTypesOption($".{MethodTypes.CTD.GetExtensionsString()}", MethodTypes.CTD);

         // 20210219 - Adding new Instruments in 3.1.8
        private static MethodTypesOption GetCTSC2ExtensionOption()
            => new MethodTypesOption($".{nameof(MethodTypes.CTSC2)}", MethodTypes.CTSC2);

        /// <summary>
        /// Uses the enum member name, so the label is literally ".CTS" rather than a
        /// GetExtensionsString result.
        /// </summary>
        private static MethodTypesOption GetCTSExtensionOption()
            => new MethodTypesOption($".{nameof(MethodTypes.CTS)}", MethodTypes.CTS);

        // 20210219 - Adding new Instruments in 3.1.8
        private static MethodTypesOption GetCTSLN2ExtensionOption()
            => new MethodTypesOption($".{nameof(MethodTypes.CTSLN2)}", MethodTypes.CTSLN2);

        /// <summary>
        /// The only entry without a leading dot; it maps to MethodTypes.NONE.
        /// </summary>
        private static MethodTypesOption GetErrorExtensionOption()
            => new MethodTypesOption($"--Select--", MethodTypes.NONE);

        private static MethodTypesOption GetMILExtensionOption()
            => new MethodTypesOption($".{MethodTypes.MIL.GetExtensionsString()}", MethodTypes.MIL);

        /// <summary>
        /// Like CTD and MIL, the label is a dot followed by the value's GetExtensionsString result.
        /// </summary>
        private static MethodTypesOption GetMPTExtensionOption()
            => new MethodTypesOption($".{MethodTypes.MPT.GetExtensionsString()}", MethodTypes.MPT);

        /// <summary>
        /// Should be a singleton type of instance with 
        /// limited reference. We ensure that all instances are limited to
        /// this instance.
        /// </summary>
        public static ObservableCollection<MethodTypesOption> DefaultExtensionOptions
               = GetDefaultExtensionOptions();
    }
}
