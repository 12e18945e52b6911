/*
 * Chooses whether matching an id shows the item or hides it.
 */
namespace Belrador.Common.Modules.HideBehavior
{
    public enum IdMatchBehavior
    {
        ShowOnIdMatch,
        HideOnIdMatch,
    }
}
