using Belrador.Common.Collections.YesNoCollection.Enum;
using Belrador.Common.Collections.YesNoCollection.Models;
using System.Collections.ObjectModel;

namespace Belrador.Common.Collections.YesNoCollection
{
    /// <summary>
    /// Shared Yes/No choices for selection lists, with "No" listed first.
    /// </summary>
    public static class YesNoOptionCollection
    {
        /// <summary>
        /// Creates an ObservableCollection of YesNoOption. Useful for binding to a ListView. 
        /// </summary>
        /// <returns>ObservableCollection of YesNoOption</returns>
        public static ObservableCollection<YesNoOption> GetYesNoOptions()
        {
            // Builds a new collection on each call, so callers can change it without affecting
            // others.
            return new ObservableCollection<YesNoOption>
            {
                GetNoOption(),
                GetYesOption(),
            };
        }

        /// <summary>
        /// Yes No Option for "No". For internal class use only. 
        /// </summary>
        private static YesNoOption GetNoOption()
        {
            // The display text and the menu name are both "No".
            return new YesNoOption("No", YesNoTypes.No);
        }

        private static YesNoOption GetYesOption()
        {
            return new YesNoOption("Yes", YesNoTypes.Yes);
        }

        /// <summary>
        /// A single shared static instance; changes made to it are seen by every user of it.
        /// </summary>
        public static ObservableCollection<YesNoOption> YesNoOptions = GetYesNoOptions();
    }
}
