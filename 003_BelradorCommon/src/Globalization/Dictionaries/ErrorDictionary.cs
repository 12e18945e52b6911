/*
 * Holds one fixed table of error texts keyed by integer code, built once when the type is first
 * used. Public helpers look up a code and wrap its text in a standard "Error: code. text" format,
 * optionally with a custom prefix, a value and its allowed range, or an actual value and its
 * setpoint. Every helper indexes the table directly, so a code with no entry throws
 * KeyNotFoundException instead of returning a fallback. The codes are grouped in numeric blocks by
 * area, with gaps between them: 5 is followed by 6 and then 8, and there is no 7. New codes must
 * not repeat an existing key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    /// Global Error Dictionary for all instrument projects
    /// </summary>
    public static class ErrorDictionary
    {
        /// <summary>
        /// Built once by the static initializer from GetErrorDictionary, and the same Dictionary
        /// instance is returned on every access. Because it is exposed as a mutable Dictionary, an
        /// entry a caller adds or removes is seen by every later lookup in the process. A duplicate
        /// key in the initializer would make Add throw while the type initializes, and every member
        /// would then fail on first use.
        /// </summary>
        public static Dictionary<int, string> Errors { get; } = GetErrorDictionary();

        /// <summary>
        /// Gets the error message from dictionary.
        /// </summary>
        /// <param name="key">The error key.</param>
        /// <returns></returns>
        public static string GetErrorMessage(int key)
        {
            // The key appears both as a number and through its text. For example, key 2 gives
            // "Error: 2. Instrument is not communicating." A missing key throws
            // KeyNotFoundException, which callers are not shielded from.
            return string.Format("Error: {0}. {1}", key, Errors[key]);
        }

        /// <summary>
        /// Expression-bodied, so the string is rebuilt on every read rather than cached. The result
        /// is "Error: 2." followed by the text for key 2.
        /// </summary>
        public static string NotCommunicating => $"{GetErrorMessage(2)}";
        /// <summary>
        /// Same pattern for key 1, giving "Error: 1. Critical Step Exception."
        /// </summary>
        public static string CriticalStepException => $"{GetErrorMessage(1)}";

        /// <summary>
        /// Gets the error message from dictionary with a custom prefix added.
        /// </summary>
        /// <param name="key">The error key.</param>
        /// <param name="customPrefix">A custom prefix like PlateHeater, Trap1, or NeedleHeater prefixed in the message</param>
        /// <returns></returns>
        public static string GetErrorMessage(int key, string customPrefix)
        {
            // A null, empty or whitespace-only prefix falls back to the plain "Error:" form, so
            // callers can pass an optional zone name without checking it.
            if (string.IsNullOrWhiteSpace(customPrefix))
            {
                // Falls back to the plain form, so a blank prefix still yields the standard
                // "Error: key. text" string.
                return GetErrorMessage(key);
            }
            else
                return string.Format("{0}: {1}. {2}", customPrefix, key, Errors[key]);
        }

        /// <summary>
        /// String overload for values that are already formatted. The caller decides the number
        /// format, and this method only places the parts.
        /// </summary>
        public static string GetRangeErrorMessage(int key, string value, string min, string max, string unitOfMeasure = "")
        {
            // Placeholder {5} (the unit) appears twice, after the value and after the max. For
            // example, key 3 with value "12.5", min "0", max "10" and unit "psia" gives "Error: 3.
            // Out of range. 12.5 psia Range: 0 to 10 psia". With the default empty unit, the
            // result keeps a double space after the value and ends with a trailing space.
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Integer overload with the same layout. The numbers are formatted with the current
        /// culture's rules by string.Format.
        /// </summary>
        public static string GetRangeErrorMessage(int key, int value, int min, int max, string unitOfMeasure = "")
        {
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Double overload. Values are written with the default ToString of double under the
        /// current culture, so a decimal comma can appear on machines set to such a culture. Round
        /// the values first if fewer digits are wanted.
        /// </summary>
        public static string GetRangeErrorMessage(int key, double value, double min, double max, string unitOfMeasure = "")
        {
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Places the measured value before the setpoint in parentheses. For example, key 3 with
        /// actual "105" and setpoint "100" gives "Error: 3. Out of range. 105 (100)".
        /// </summary>
        public static string GetSetpointErrorMessage(int key, string actual, string setpoint)
        {
            // Actual and setpoint are passed as strings, so any unit or precision has to be
            // included by the caller.
            return string.Format("Error: {0}. {1} {2} ({3})", key, Errors[key], actual, setpoint);
        }
        /// <summary>
        /// Builds the whole table in one collection initializer, which the static property calls
        /// exactly once. The region names only group the codes and do not affect lookups. Some
        /// texts (300 to 305) embed a carriage return so they show as two lines, and 305 and 311 in
        /// the message table use the same style. Several zones reuse similar wording under
        /// different code blocks, so the code, not the text, identifies the source.
        /// </summary>
        private static Dictionary<int, string> GetErrorDictionary()
        {
            // A new Dictionary is returned each time this method runs, but only the static
            // initializer calls it, so the table exists once per process.
            return new Dictionary<int, string>
            {
                {1,"Critical Step Exception."},
                {2,"Instrument is not communicating."},
                {3,"Out of range."},
                {4,"Instrument 7200 is not communicating."},
                {5,"Instrument 7650 is not communicating."},
                {6, "Invalid Configuration File Loaded"},
                {8, "Instrument 7410 is not communicating."},
                {42,"The meaning of life is 42."},
                #region A
                #region B - Zones
                {100,"PlateHeater: Overheated. turning off zone."},
                {101,"PlateHeater: Negative temperature detected turning off zone."},
                {102,"Trap: Overheated. turning off zone."},
                {103,"Trap: Negative temperature detected turning off zone."},
                {105,"Took longer than 15 minutes to cool traps."},
                #endregion B - Zones

                #region C - Lists
                {106,"Unable to find sequence item."},
                {107,"Sequence status is incorrect."},
                #endregion C - Lists

                #region D - Error messages that rely on strings
                {108,"Method not selected."},
                {109,"Unable to load method."},
                {110,"GC Timed Out."},
                {111,"Invalid Method Extension."},
                {112,"Inlet must be selected for sample volumes greater than zero."},
                {113,"Invalid Position."},
                {114,"Invalid Heated Sample Analysis."},
                {115,"Invalid Sample Analysis."},
                #endregion D - Error messages that rely on strings
                #endregion A

                #region V3_Z80-1 7100 Specific Errors
                {206,"No Samples Can Be Ran"},
                #endregion V3_Z80-1 7100 Specific Errors

                #region START GRAVIMETRIC CONTROL ERROR (300 - 500)
                {300, "High Vac Pump Overheat\rSafety Tripped"},
                {301, "Possible Rough Pump Valve Leak\rSafety Tripped" },
                {302, "Low RPM Duration Exceeded\rSafety Tripped" },
                {303, "Above Max Allowed Psia\rSafety Tripped" },
                {304,"Unable to load method file" },
                {305,"A cleaning run requires at least 1 cycle"},


                #region DilutionMethod GRAVIMETRICDILUENT control (400 - 419)
                {400, "Load Method or Select New Method to begin a new dilution.  The current dilution report will be lost unless saved" },
                {401, "Dilution Method - Method Channel configuration mismatch - use the update button or load a matching channel configuration" },
                {402, "Dilution Method - Current psia must be below the target psia to proceed" },
                {403, "Dilution Method - Target Final Psia must be at least 15 psia" },
                {404, "Dilution Method - Target Final Psia can be no greater than 50 psia" },
                {405, "Dilution Method - Target Psid cannot be below 0.47, increase target final psia or lower the dilution factor" },
                {406, "Dilution Method - The current method contains only diluent - use Pressurize for diluent only fills" },
                {407, "Dilution Method - Current psia must be between 5 and 15 psia to top off standard" },
                {408, "Dilution Method - Current psia must be below 1 psia for a standard dilution or between 5 and 15 psia to top off" },
                {409, "Dilution Method - Final Diluent Psid must be at least 1 psid. Increase Dilution Factor or increase Target Final Psia" },

                #endregion DilutionMethod

                #region Flush Method GRAVIMETRICDILUENT control(410-419) 
                {410,"Flush Method - At least one channel must be selected before running a flush" },
                {411, "Flush Method - All flush durations are 0.  Input a duration greater than zero to run a flush" },

                #endregion Flush Method

                #region Pressurize Method GRAVIMETRICDILUENT control(420-429) 
                {420, "Pressurize Method - Select a container type to continue"},
                {421, "Pressurize Method - Select how to pressurize to continue"},
                {422, "Pressurize Method = Select a factor option to continue"},
                {423, "Pressurize Method - Target Pressure must be greater than 0 psia"},
                {424, "Pressurize Method - Target Pressure for glass bottles cannot exceed 22 psia"},
                {425, "Pressurize Method - Target Pressure cannot exceed 50 psia"},
                {426, "Pressurize Method - Target Pressure must be greater than current pressure"},
                #endregion Pressurize Method

                #region Spike Method GRAVIMETRICDILUENT control(430-437) 
                {430, "Spike Method - Select a container type to continue"},
                {431, "Spike Method - Select how to spike to continue"},
                {432, "Spike Method = Select a factor option to continue"},
                {433, "Spike Method - Target Pressure must be greater than 0 psia"},
                {434, "Spike Method - Target Pressure for glass bottles cannot exceed 22 psia"},
                {435, "Spike Method - Target Pressure cannot exceed 50 psia"},
                {436, "Spike Method - Target Pressure must be greater than current pressure"},
                {437, "Spike Method - At least one channel must be selected to continue"},
                #endregion Spike Method

                #region Manual Control Error 440
                {440, "Manual Control - At least one channel must be selected" },
                #endregion Manual Control Error GRAVIMETRICDILUENT control (440-449)
                
                #region Sampler QA method 450
                { 450, "Sampler QA Method - MFC Max Flow Rate must be between 5 to 55 cc/min" },
                #endregion Sampler QA method 450


                #region System 499
                { 499, "System - Current pressure has exceeded the maximum allowed psia.  Reduce pressure to resume operation" },
                #endregion System 499

                #endregion START GRAVIMETRIC CONTROL ERROR (300 - 500)

                #region START KP SUBZONES ERRORS (Flavor = "7200") (700 - 799)
                {700, "Gripper: Overheated. turning off zone."},
                {701,"Gripper: Negative temperature detected turning off zone."},
                {702, "Transfer Line: Overheated. turning off zone."},
                {703,"Transfer Line: Negative temperature detected turning off zone."},
                {704, "Oven: Overheated. turning off zone."},
                {705,"Oven: Negative temperature detected turning off zone."},
                {706, "Chiller A: Overheated. turning off zone."},
                {707,"Chiller A: Negative temperature detected turning off zone."},
                {708, "Chiller B: Overheated. turning off zone."},
                {709,"Chiller B: Negative temperature detected turning off zone."},
                {710, "Injector: Overheated. turning off zone."},
                {711,"Injector: Negative temperature detected turning off zone."},
                {712,"Homing Failed."},
                {713,"Saving Injection Time."},
                {714,"Saving Header."},
                {715,"Saving Sample Data."},
                #endregion END KP SUBZONES ERRORS (Flavor = "7200") (700 - 799)

                #region START KP SUBZONES ERRORS (Flavor = "Belrador 7200") (716- 732)
                {716,"PlateHeater: Overheated. Turning off zone." },
                {717, "PlateHeater: Negative temperature Detected Turning off zone."},
                {718, "DehydrationTrap: Overheated. Turning off zone." },
                {719, "DehydrationTrap: Negative temperature Detected Turning off zone."},
                {720, "TenaxFan: Overheated. Turning off zone."},
                {721, "TenaxFan: Negative temperature Detected Turning off zone."},
                {722, "TenaxTrapHeater: Overheated. Turning off zone."},
                {723, "TenaxTrapHeater: Negative temperature Detected Turning off zone."},
                {724, "TransferLineToGC: Overheated. Turning off zone."},
                {725, "TransferLineToGC: Negative temperature Detected Turning off zone."},
                {726, "Dehydration Trap: Overheated. Turning off zone."},
                {727, "Loop Block: Overheated. turning off zone."},
                {728, "Loop Block: Negative temperature detected turning off zone."},
                {729, "Line to Junction: Overheated. turning off zone."},
                {730, "Line to Junction: Negative temperature detected turning off zone."},
                {731, "Transfer Line to 7200: Overheated. turning off zone."},
                {732, "Transfer Line to 7200: Negative temperature detected turning off zone."},
                #endregion END KP SUBZONES ERRORS (Flavor = "Belrador 7200") (716- 732)

                #region START SUBZONES ERRORS (Flavor = "Belrador 7050") (1001- 1016)
                {1001, "Trap 1: Overheated. turning off zone."},
                {1002, "Trap 1: Negative temperature detected turning off zone."},
                {1003, "Trap 2: Overheated. turning off zone."},
                {1004, "Trap 2: Negative temperature detected turning off zone."},
                {1005, "Trap 3: Overheated. turning off zone."},
                {1006, "Trap 3: Negative temperature detected turning off zone."},
                {1007, "InletToTraps: Overheated. turning off zone."},
                {1008, "InletToTraps: Negative temperature detected turning off zone."},
                {1009, "TransferLineToTraps: Overheated. turning off zone."},
                {1010, "TransferLineToTraps: Negative temperature detected turning off zone."},
                {1011, "Focuser: Overheated. turning off zone."},
                {1012, "LoopValvePlate: Overheated. turning off zone."},
                {1013, "LoopValvePlate: Negative temperature detected turning off zone."},
                {1014, "H1H2: Overheated. turning off zone."},
                {1015, "H1H2: Negative temperature detected turning off zone."},
                {1016, "Oven required for heated analysis."},
                #endregion END SUBZONES ERRORS (Flavor = "Belrador 7050") (1001- 1016)

                #region START SUBZONES ERRORS (Flavor = "Teledyne 7200") (2000- 2099)
                {2000, "7200 Error code not found."},
                {2001, "Trap 1: Overheated. Turning off zone."},
                {2002, "Trap 2: Overheated. Turning off zone."},
                {2003, "M1 BulkHead: Overheated. Turning off zone."},
                {2004, "M1 BulkHead: Negative temperature detected turning off zone."},
                {2005, "M2 BulkHead: Overheated. Turning off zone."},
                {2006, "M2 BulkHead: Negative temperature detected turning off zone."},
                {2007, "Front Rotary: Overheated. Turning off zone."},
                {2008, "Front Rotary: Negative temperature detected turning off zone."},
                {2009, "Back Rotary: Overheated. Turning off zone."},
                {2010, "Back Rotary: Negative temperature detected turning off zone."},
                {2011, "GC Transfer Line: Overheated. Turning off zone."},
                {2012, "GC Transfer Line: Negative temperature detected turning off zone."},
                {2013, "Sample Transfer Line: Overheated. Turning off zone."},
                {2014, "Sample Transfer Line: Negative temperature detected turning off zone."},
                #endregion END SUBZONES ERRORS (Flavor = "Teledyne 7200") (2000- 2099)

                #region START KP SUBZONES ERRORS (Flavor = "7850") (4000- 4099)
                {4001, "Rotary Valve: Overheated.  Turning off zone"},
                {4002, "Rotary Valve: Negative temperature detected turning off zone."},
                {4003, "Transfer Line: Overheated.  Turning off zone"},
                {4004, "Transfer Line: Negative temperature detected turning off zone."},
                {4005, "Sample: Overheated.  Turning off zone"},
                {4006, "Sample: Negative temperature detected turning off zone."}
                #endregion END KP SUBZONES ERRORS (Flavor = "7850") (4000- 4099)
            };

        }
    }
}
