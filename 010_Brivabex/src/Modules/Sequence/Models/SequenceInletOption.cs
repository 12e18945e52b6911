using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Sequence.Models
{
    /// <summary>
    /// Represents an Inlet Option
    /// </summary>
    public class SequenceInletOption : OptionModelBase<InletPositionTypes>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceInletOption"/> class.
        /// </summary>
        public SequenceInletOption()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceInletOption"/> class.
        /// </summary>
        public SequenceInletOption(InletPositionTypes inletID) :
            base(string.Empty, inletID)
        {
        }
    }
}
