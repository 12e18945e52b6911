using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// Inlet Options functionality, should be similar to
    /// ReservoirOptions
    /// </summary>
    /// <remarks>
    /// Creates all inlet options as static collections
    /// </remarks>
    public static class InletOptionCollection
    {
        /// <summary>
        /// Gets this InletOption for the 7016CA Port
        /// </summary>
        /// <returns>7016CA InletOption</returns>
        private static InletOption Get7016CA2InletOption()
        {
            // Each factory returns a new instance, so no option object is shared between position
            // lists.
            return new InletOption(InletTypes.E7016CA2);
        }

        /// <summary>
        /// Gets this InletOption for the 7016D Port
        /// </summary>
        /// <returns>7016D InletOption</returns>
        private static InletOption Get7016DInletOption()
        {
            return new InletOption(InletTypes.E7016D);
        }

        /// <summary>
        /// Gets this InletOption for the 7032 Port
        /// </summary>
        /// <returns>7032 InletOption</returns>
        private static InletOption Get7032InletOption()
        {
            return new InletOption(InletTypes.E7032);
        }

        /// <summary>
        /// Gets this InletOption for the 7410 Port
        /// </summary>
        /// <returns>7410 InletOption</returns>
        private static InletOption Get7410InletOption()
        {
            return new InletOption(InletTypes.E7410);
        }

        /// <summary>
        /// Gets this InletOption for the 7650 Port
        /// </summary>
        /// <returns>7650 InletOption</returns>
        private static InletOption Get7650InletOption()
        {
            return new InletOption(InletTypes.E7650);
        }

        /// <summary>
        /// Get the Error-State InletOption for set-up when not visible
        /// to user
        /// </summary>
        /// <returns>Error-State InletOption</returns>
        private static InletOption GetErrorInletOption()
        {
            // Error is the first entry of every position list, acting as the "nothing chosen"
            // value.
            return new InletOption(InletTypes.Error);
        }

        /// <summary>
        /// Get the List of Inlet Five
        /// </summary>
        /// <returns>inlet five Options</returns>
        private static ObservableCollection<InletOption> GetInletFiveOptions()
        {
            // Positions four and five offer only Error and SingleCan.
            return new ObservableCollection<InletOption>()
            {
                  GetErrorInletOption()
                ,GetSingleCanInletOption()
            };
        }

        /// <summary>
        /// Get the List of Inlet Four
        /// </summary>
        /// <returns>inlet four Options</returns>
        private static ObservableCollection<InletOption> GetInletFourOptions()
        {
            return new ObservableCollection<InletOption>()
            {
                  GetErrorInletOption()
                ,GetSingleCanInletOption()
            };
        }

        /// <summary>
        /// Get the List of Inlet One
        /// </summary>
        /// <returns>Inlet One Options</returns>
        private static ObservableCollection<InletOption> GetInletOneOptions()
        {
            // The order here differs from the instance-based InletOptionCollections: E7650 comes
            // before E7410 and E7032D is missing, so the two sources do not list the same options.
            return new ObservableCollection<InletOption>()
            {
                GetErrorInletOption(),
                GetSingleCanInletOption(),
                Get7016CA2InletOption(),
                Get7016DInletOption(),
                Get7032InletOption(),
                Get7650InletOption(),
                Get7410InletOption()
            };
        }

        /// <summary>
        /// Get the list of Inlet Three
        /// </summary>
        /// <returns>Inlet 3 Options</returns>
        private static ObservableCollection<InletOption> GetInletThreeOptions()
        {
            return new ObservableCollection<InletOption>()
            {     
                GetErrorInletOption(),
                GetSingleCanInletOption(),
                Get7016CA2InletOption(),
                Get7016DInletOption()
            };
        }

        /// <summary>
        /// Get the list of Inlet Two
        /// </summary>
        /// <returns>Inlet 2 Options</returns>
        private static ObservableCollection<InletOption> GetInletTwoOptions()
        {
            // Position two offers E7032 but not E7410 or E7650.
            return new ObservableCollection<InletOption>()
            {
                GetErrorInletOption(),
                GetSingleCanInletOption(),
                Get7016CA2InletOption(),
                Get7016DInletOption(),
                Get7032InletOption()
            };
        }

        /// <summary>
        /// Get this InletOption for the SingleCan Port
        /// </summary>
        /// <returns>Single Can InletOption</returns>
        private static InletOption GetSingleCanInletOption()
        {
            return new InletOption(InletTypes.SingleCan);
        }

        /// <summary>
        /// List of Inlet 5 Options
        /// </summary>
        public static ObservableCollection<InletOption> InletFiveOptions = GetInletFiveOptions();

        /// <summary>
        /// List of Inlet 4 Options
        /// </summary>
        public static ObservableCollection<InletOption> InletFourOptions = GetInletFourOptions();

        /// <summary>
        /// List of Inlet 1 Options
        /// </summary>
        public static ObservableCollection<InletOption> InletOneOptions = GetInletOneOptions();

        /// <summary>
        /// List of Inlet 3 Options
        /// </summary>
        public static ObservableCollection<InletOption> InletThreeOptions = GetInletThreeOptions();

        /// <summary>
        /// List of Inlet 2 Options
        /// </summary>
        public static ObservableCollection<InletOption> InletTwoOptions = GetInletTwoOptions();
    }
}
