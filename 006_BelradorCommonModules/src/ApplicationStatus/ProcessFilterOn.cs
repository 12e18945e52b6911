/*
 * Which process fields a filter compares (name, group or both) and whether it uses exact equality
 * or a substring match.
 */
namespace Belrador.Common.Modules.ApplicationStatus
{
    public enum ProcessFilterOn
    {
        None,
        NameExact,
        GroupExact,
        NameAndGroupExact,
        NameContains,
        GroupContains,
        NameAndGroupContains,
    }
}
