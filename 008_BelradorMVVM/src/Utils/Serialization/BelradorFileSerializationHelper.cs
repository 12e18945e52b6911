using System.Xml.Serialization;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Utils.FileBackUp;
using Belrador.MVVM.Utils.Serialization;
using Belrador.Logging;

namespace Belrador.MVVM.Utils.Serialization
{
    /// <summary>
    /// This public, non-generic class is just a helper class that allows calling
    /// serialize and deserialize on any file, the class that asks for an BelradorFileSerializaionHelper
    /// only needs to have a serialize and deserialize method, it doesn't need to have the same type
    /// of TModel.  BelradorFileSerializationHelper&lt;TModel&gt; is a genericized class that carries type.
    /// </summary>
    public sealed class BelradorFileSerializationHelper
    {
        /// <summary>
        /// Each call builds a new typed helper, so one instance can handle any model type with no
        /// per-type state.
        /// </summary>
        public DeserializeResult<TModel> Deserialize<TModel>(string path) where TModel : class, new()
        {
            BelradorFileSerializationHelper<TModel> helper = new BelradorFileSerializationHelper<TModel>();
            return helper.Deserialize(path);
        }

        public SerializeResult Serialize<TModel>(string path, TModel model) where TModel : class, new()
        {
            BelradorFileSerializationHelper<TModel> helper = new BelradorFileSerializationHelper<TModel>();
            return helper.Serialize(path, model);
        }
    }
}
