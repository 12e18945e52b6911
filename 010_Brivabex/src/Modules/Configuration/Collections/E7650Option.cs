/*
 * Specializes the generic option model for E7650Types, pairing a display name with one enum value.
 */
using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Configuration.Collections
{
    public class E7650Option : OptionModelBase<E7650Types>
    {
        public E7650Option() { }

        /// <summary>
        /// Both arguments go unchanged to the base constructor; this class adds no state.
        /// </summary>
        public E7650Option(string displayName, E7650Types value) : base(displayName, value) { }
    }
}
