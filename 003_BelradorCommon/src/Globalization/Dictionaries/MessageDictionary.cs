/*
 * Holds a fixed table of status and prompt texts keyed by integer code. Some texts contain
 * composite-format placeholders such as {0}. GetMessage returns a text as it is.
 * GetMessageWithProvidedParameters fills the placeholders, first checking that the braces balance
 * and that their count equals the number of arguments. If those checks fail, it returns an
 * explanatory string instead of throwing. A key with no entry still throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    /// Global Message Dictionary for all instrument projects
    /// </summary>
    public static class MessageDictionary
    {
        /// <summary>
        /// Returns the same static instance every time, so changes made through it are shared by
        /// all callers.
        /// </summary>
        public static Dictionary<int, string> Messages
        {
            get
            {
                return _Messages;
            }
        }
        static Dictionary<int, string> _Messages = GetMessageDictionary();

        /// <summary>
        /// Gets the message from dictionary.
        /// </summary>
        /// <param name="key">The error key.</param>
        /// <returns></returns>
        public static string GetMessage(int key)
        {
            // Returns the stored text unchanged, since the "{0}" format only inserts it. Braces in
            // the stored text are not interpreted here.
            return string.Format("{0}", Messages[key]);
        }

        /// <summary>
        /// Gets the message from dictionary with the parameters provided
        /// </summary>
        /// <param name="key">The message dictionary key</param>
        /// <param name="args">values of equal number to the parameters within the message</param>
        /// <returns></returns>
        public static string GetMessageWithProvidedParameters(int key, params object[] args)
        {
            // Calling with no extra arguments passes an empty array, not null, so only an explicit
            // null reaches this branch.
            if (args == null)
            {
                return "Message Error: No parameters provided";
            }
            else
            {
                string message = GetMessage(key);
                
                // Counts raw brace characters, not placeholders. Message 311 has {0}, {1} and {2},
                // so it needs exactly three arguments. A plain message with no braces needs zero
                // arguments.
                int parameterOpeningBrackets = message.Count(c => c.Equals('{'));
                int parameterClosingBrackets = message.Count(c => c.Equals('}'));
                if(parameterOpeningBrackets != parameterClosingBrackets)
                {
                    return "Message Error: parameter brackets within message do not match";
                }
                else if(args.Count() != parameterOpeningBrackets)
                {
                    return "Message Error: provided number of parameters does not match the expected parameters within message";
                }
                else
                {
                    try
                    {
                        return string.Format(message, args);
                    }
                    catch
                    {
                        // When the counts match but string.Format still fails, the raw template is
                        // returned. For example, a text containing only "{1}" with one argument
                        // passes the count check, then throws FormatException because there is no
                        // index 1, so the caller gets the unformatted template.
                        return message;
                    }
                }
            }
        }

        #region Helpers
        /// <summary>
        /// Builds the message table once for the static field. Keys 305, 310 and 311 hold
        /// placeholders, and the others are plain text.
        /// </summary>
        private static Dictionary<int, string> GetMessageDictionary()
        {
            return new Dictionary<int, string>()
            {
                { 1,"Starting..."},
                { 2,"Homing the 7650."},
                { 3,"Starting Sequence."},
                { 4,"Caching Data."},
                { 5,"Saving Data."},
                { 6,"Processing."},
                { 7,"Finished."},
                { 8,"Aborted."},
                { 9,"Homing the 7410."},
                {301, "High Vac Pump Not Ready - Wait for Ready status then try again"},
                {302, "High Vac Not Started During Boot-up\rInstrument is a 3100A"},
                {303, "High Vac Not Started During Boot-up\rThe start during boot-up option is currently disabled" },
                {304, "High Vac Not Started During Boot-up\rHigh Vac Pump was not running at time of boot-up"},
                {305,"High Vac Not Started During Boot-up\rManifold psia is above minimum threshold of {0}"},
                {310, "Leak check PASSED - {0} mtorr reached"},
                {311, "Leak Check FAILED - Vacuum pressure did not reach {0} mtorr\rWhile maintaining a pressure drop of at least {1} mtorr/minute or {2} psia/minute"},
                {312, "Leak Check FAILED - Canister Port Open\rCap Off All Positions and Repeat Leakcheck"}
            };
        }
        #endregion Helpers
    }
}
