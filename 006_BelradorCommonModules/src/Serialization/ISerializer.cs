/*
 * Reads and writes a payload file by path and reports the file's version. TPayload must be a class
 * with a parameterless constructor.
 */
namespace Belrador.Common.Modules.Serialization
{
    public interface ISerializer<TPayload>
        where TPayload : class, new()
    {
        DeserializeResult<TPayload> Deserialize(string path);
        
        SerializeResult Serialize(string path, TPayload payload);

        string GetFileVersion(string path);
    }
}
