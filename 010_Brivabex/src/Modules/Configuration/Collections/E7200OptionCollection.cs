using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// E7200 option collection
    /// </summary>
    public static class E7200OptionCollection
    {
        /// <summary>
        /// Get all 7200 Options
        /// </summary>
        /// <returns>
        /// E7200 Option collection
        /// </returns>
        private static ObservableCollection<E7200Option> Get7200Options()
        {
            // Error comes first as the default entry. Is7200CtsLN2 has a factory below but is left
            // out of this list, so it cannot be chosen here.
            return new ObservableCollection<E7200Option>
            {
                GetError7200Option(),
                GetIs7200Option(),
                GetIs7200WithLoopOption(),
                GetIs7200CtsOption(),
                GetIs7200CtsC2Option()
            };
        }

        /// <summary>
        /// Get the default option, Error, for the 7200 options
        /// </summary>
        /// <returns>
        /// E7200Option
        /// </returns>
        private static E7200Option GetError7200Option()
        {
            // Error stands for "no model chosen" and is the default, first entry of the list.
            return new E7200Option(E7200Types.Error);
        }

        private static E7200Option GetIs7200CtsOption()
        {
            return new E7200Option(E7200Types.Is7200Cts);
        }

        /// <summary>
        /// Get the 7200 CTSC2 Option for the 7200 options
        /// </summary>
        /// <returns>
        /// E7200Option
        /// </returns>
        private static E7200Option GetIs7200CtsC2Option()
        {
            return new E7200Option(E7200Types.Is7200CtsC2);
        }

        /// <summary>
        /// Get the 7200 CTSLN2 Option for the 7200 options
        /// </summary>
        /// <returns>
        /// E7200Option
        /// </returns>
        private static E7200Option GetIs7200CtsLN2Option()
        {
            return new E7200Option(E7200Types.Is7200CtsLN2);
        }

        /// <summary>
        /// Get the 7200 Option for the 7200 options
        /// </summary>
        /// <returns>
        /// E7200Option
        /// </returns>
        private static E7200Option GetIs7200Option()
        {
            return new E7200Option(E7200Types.Is7200);
        }

        /// <summary>
        /// Get the 7200 With Loop Option for the 7200 options
        /// </summary>
        /// <returns>
        /// E7200Option
        /// </returns>
        private static E7200Option GetIs7200WithLoopOption()
        {
            return new E7200Option(E7200Types.Is7200WithLoop);
        }

        /// <summary>
        /// E7200 collection of options
        /// </summary>
        public static ObservableCollection<E7200Option> E7200Options = Get7200Options();
    }
}
