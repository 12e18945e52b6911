/*
 * Turns a wait option into a label for display, and groups the two Step 2 variants so callers can
 * test for either with one call.
 */
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Extensions
{
    public static class GCReadyWaitOptionExtensions
    {
        #region Public Methods

        public static string GetDisplayName(this GCReadyWaitOption gcReadyWaitOption)
        {
            // Any value not listed, such as a number cast to the enum that has no case, falls back
            // to the same label as NoWait.
            switch (gcReadyWaitOption)
            {
                case GCReadyWaitOption.NoWait:
                    return "No Wait";

                case GCReadyWaitOption.Step2:
                    return "Step 2";

                case GCReadyWaitOption.Step2NoTimeOut:
                    return "Step 2 No Time Out";

                case GCReadyWaitOption.Step14:
                    return "Step 14";

                default:
                    return "No Wait";
            }
        }

        /// <summary>
        /// True for Step2 and Step2NoTimeOut alike; NoWait and Step14 give false.
        /// </summary>
        public static bool IsAnyStep2(this GCReadyWaitOption gcReadyWaitOption)
        {
            if (gcReadyWaitOption.Equals(GCReadyWaitOption.Step2))
                return true;
            else if (gcReadyWaitOption.Equals(GCReadyWaitOption.Step2NoTimeOut))
                return true;
            else 
                return false;
        }

        #endregion Public Methods
    }
}
