using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// Extension option collections
    /// </summary>
    public static class ExtensionOptionCollection
    {
        /// <summary>
        /// Add extension option to device
        /// </summary>
        /// <param name="extensionType">The .extension type to be added to the device</param>
        /// <param name="extensionOptionCollection">The current collection of extension options</param>
        public static void AddExtensionOptionToCollection(ExtensionTypes extensionType, 
            ObservableCollection<ExtensionOption> extensionOptionCollection)
        {
            // Failures are logged and traced and then swallowed, so the caller never sees an
            // exception and the collection is simply left as it was.
            try
            {
                var _ExtensionOption = GetExtensionOption(extensionType);
                // Contains relies on ExtensionOption equality. GetExtensionOption always builds a
                // new instance, so this duplicate check works only if OptionModelBase compares by
                // value rather than by reference.
                bool isAlreadyAdded = CheckIsExtensionOptionInCollection(_ExtensionOption, extensionOptionCollection);

                // Adding twice is a no-op, which keeps each extension in the collection at most
                // once.
                if (isAlreadyAdded) { return; }

                extensionOptionCollection.Add(_ExtensionOption);

            }
            catch (Exception ex)
            {
                // An unsupported type, such as NONE, throws an ArgumentException in
                // GetExtensionOption and lands here.
                var path = Paths.Current.Logs;
                DebugLog.WriteToLog(path, ex, "");

                Trace.WriteLine("ExtensionOptionCollection");
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Remove Extension Option from device
        /// </summary>
        /// <param name="extensionType">The .extension type to be removed from the device</param>
        /// <param name="extensionOptionCollection">The port's current collection of extension options</param>
        public static void RemoveExtensionOptionFromCollection(ExtensionTypes extensionType, 
            ObservableCollection<ExtensionOption> extensionOptionCollection)
        {
            try
            {
                var _ExtensionOption = GetExtensionOption(extensionType);
                bool isInCollection = CheckIsExtensionOptionInCollection(_ExtensionOption, extensionOptionCollection);

                if (isInCollection)
                {
                    // Remove depends on the same equality as Contains, because the instance passed
                    // in is a new one, not the one held in the collection.
                    extensionOptionCollection.Remove(_ExtensionOption);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                var path = Paths.Current.Logs;
                DebugLog.WriteToLog(path, ex, "");

                Trace.WriteLine("ExtensionOptionCollection");
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Check if extension option is already assigned to device's option collection
        /// </summary>
        /// <param name="extensionOption">The extension option to be checked</param>
        /// <param name="extensionOptionCollection">The device's current collection of extension options</param>
        /// <returns>
        /// False-not in collection, we can add it now 
        /// True-already in collection, don't add it
        /// </returns>
        private static bool CheckIsExtensionOptionInCollection(ExtensionOption extensionOption, 
            ObservableCollection<ExtensionOption> extensionOptionCollection)
        {
            bool result = false;

            try
            {
                // A null collection throws here; the public callers catch and log that exception.
                result = extensionOptionCollection.Contains(extensionOption);
            }
            catch
            {
                throw;
            }

            return result;
        }

        private static ExtensionOption GetCTDExtensionOption()
        {
            // The label is a dot followed by the enum name, for example CTD3 gives ".CTD3".
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.CTD3.ToString()), ExtensionTypes.CTD3);
        }

        /// <summary>
        /// Get the default value of the collection
        /// </summary>
        /// <returns>
        /// collection of Extension Options
        /// </returns>
        private static ObservableCollection<ExtensionOption> GetDefaultExtensionOptions()
        {
            // "--Select--" is first as the placeholder. CTSLN2 can be added later through
            // AddExtensionOptionToCollection but is not in the defaults.
            return new ObservableCollection<ExtensionOption>()
            {
                GetErrorExtensionOption(),
                GetCTDExtensionOption(),
                GetMPTExtensionOption(),
                GetMILExtensionOption(),
                GetCTSExtensionOption(),
                GetCTSC2ExtensionOption()
            };
        }

        /// <summary>
        /// Get the default "--Select--" extension option
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetErrorExtensionOption()
        {
            // The NONE placeholder has no case in GetExtensionOption, so it cannot be added or
            // removed through the public methods.
            return new ExtensionOption("--Select--", ExtensionTypes.NONE);
        }

        /// <summary>
        /// Get an extension option, by extension type
        /// </summary>
        /// <param name="extensionType">
        /// extension type from .extension file
        /// </param>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetExtensionOption(ExtensionTypes extensionType)
        {
            try
            {
                switch (extensionType)
                {
                    case ExtensionTypes.CTD3:
                        return GetCTDExtensionOption();
                    case ExtensionTypes.MPT3:
                        return GetMPTExtensionOption();
                    case ExtensionTypes.MIL3:
                        return GetMILExtensionOption();
                    case ExtensionTypes.CTS:
                        return GetCTSExtensionOption();
                    case ExtensionTypes.CTSC2:
                        return GetCTSC2ExtensionOption();
                    case ExtensionTypes.CTSLN2:
                        return GetCTSLN2ExtensionOption();
                    default:
                        // NONE and any other unlisted value end up here.
                        throw new ArgumentException("Invalid extension type requested, cannot return ExtensionOption");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Get the Extension option for the CTS Probe
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetCTSExtensionOption()
        {
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.CTS.ToString()), ExtensionTypes.CTS);
        }

        /// <summary>
        /// Get the Extension option for the CTSC2 Probe
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetCTSC2ExtensionOption()
        {
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.CTSC2.ToString()), ExtensionTypes.CTSC2);
        }

        /// <summary>
        /// Get the Extension option for the CTSLN2 Probe
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetCTSLN2ExtensionOption()
        {
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.CTSLN2.ToString()), ExtensionTypes.CTSLN2);
        }

        /// <summary>
        /// Get the extension option for the MIL Probe
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetMILExtensionOption()
        {
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.MIL3.ToString()), ExtensionTypes.MIL3);
        }

        /// <summary>
        /// Get the extension option for the MPT Probe
        /// </summary>
        /// <returns>
        /// ExtensionOption
        /// </returns>
        private static ExtensionOption GetMPTExtensionOption()
        {
            return new ExtensionOption(string.Format(".{0}", ExtensionTypes.MPT3.ToString()), ExtensionTypes.MPT3);
        }

        /// <summary>
        /// collection of extension options
        /// </summary>
        public static ObservableCollection<ExtensionOption> DefaultExtensionOptions = GetDefaultExtensionOptions();
    }
}
