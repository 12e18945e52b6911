/*
 * Identifies the connected E7200 variant by matching FTDI device descriptions against a fixed
 * table of model descriptions. The static constructor builds the table and reads the device list
 * once, and nothing here reads the list again, so devices attached later are not seen. One method
 * returns the longest prefix match as text; the other returns an exact match as an enum.
 */
namespace Brivabex.Infrastructure.Utils
{
    using System;
    using System.Collections.Generic;
    using Belrador.Ftdi;
    using Brivabex.Infrastructure.Enums;

    internal static class InstrumentIdentifier
    {
        #region Fields

        /// <summary>
        /// Device descriptions from the FTDI driver, filled once when the class is first used.
        /// </summary>
        static List<string> _List;
        private static Dictionary<E7200Types, string> _Dictionary;

        #endregion

        #region Constructors

        static InstrumentIdentifier()
        {
            BuildDictionary();
            UpdateList();
        }

        #endregion

        #region Methods

        private static void UpdateList()
        {
            _List = BelradorFtdi.GetDeviceDescriptions();
        }

        private static void BuildDictionary()
        {
            _Dictionary = new Dictionary<E7200Types, string>
            {
                { E7200Types.Error, "Error" },
                { E7200Types.Is7200, "E7200 LN2 RV2" },
                { E7200Types.Is7200WithLoop, "E7200 LN2 RV3" },
                { E7200Types.Is7200Cts, "E7200 CTS" },
                { E7200Types.Is7200CtsC2, "E7200 CTS C2" },
                { E7200Types.Is7200CtsLN2, "E7200 CTS LN2" },
            };
        }

        /// <summary>
        /// Returns the longest dictionary description that starts a connected device's description,
        /// or the plain model name if none does.
        /// </summary>
        public static string GetDescriptionFromHub()
        {
            string defaultname = "E7200";
            string best = null;

            foreach (var kvp in _Dictionary)
            {
                if (!string.IsNullOrEmpty(kvp.Value))
                {
                    foreach (string device in _List)
                    {
                        // The longest prefix wins: for a device "E7200 CTS C2", both "E7200 CTS"
                        // and "E7200 CTS C2" match, and the 12-character entry replaces the
                        // 9-character one.
                        if (device.StartsWith(kvp.Value) && (best == null || kvp.Value.Length > best.Length))
                        {
                            //this is our description so far
                            best = kvp.Value;
                        }
                    }
                }
            }
            //return the longest match, or the default if nothing has been found
            return best ?? defaultname;
        }

        public static E7200Types GetE7200TypeFromHub()
        {
            foreach (KeyValuePair<E7200Types, string> kvp in _Dictionary)
            {
                // Needs an exact description match, unlike the prefix search above; with no match
                // the result falls back to Is7200WithLoop.
                if (_List.Contains(kvp.Value))
                {
                    return kvp.Key;
                }
            }

            return E7200Types.Is7200WithLoop;
        }
        #endregion
    }
}
