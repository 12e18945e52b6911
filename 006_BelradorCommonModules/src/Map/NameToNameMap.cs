/*
 * Two string-keyed maps built on GenericMapBase: one maps names to names, the other maps names to
 * arbitrary objects.
 */
namespace Belrador.Common.Modules.Map
{
    using Belrador.Common.Modules.Map.Base;

    public sealed class NameToNameMap : GenericMapBase<string, string>
    {
        public void MapNameToName(string key, string value)
        {
            AddMapItem(key, value);
        }
    }

    public class UniqueIDMap : GenericMapBase<string, object>
    {
        public void MapNameToObject(string name, object obj) => AddMapItem(name, obj);

    }
}
