using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Belrador;
using Belrador.Common.Collections.OptionModels;
using Belrador.IMS;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Belrador.MVVM.Interfaces;

namespace Brivabex.Modules.Sequence.Models
{
    /// <summary>
    /// Represents the wizard model for sample sequences
    /// </summary>
    [Serializable]
    public class SequenceModel : CollectionModelBase<SequenceCollection, SequenceItem>, IFileModel<SequenceModel>, IShallowCloneable<SequenceModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceModel"/> class.
        /// </summary>
        public SequenceModel()
        {
        }

        /// <summary>
        /// Cast is needed because InternalShallowClone returns the base type.
        /// </summary>
        public SequenceModel ShallowClone()
        {
            return (SequenceModel) InternalShallowClone();
        }

        /// <summary>
        /// Intentionally has no effect; a SequenceModel keeps whatever defaults its base type gives
        /// it.
        /// </summary>
        public void SetDefaultValues()
        {
            
        }
    }
}
