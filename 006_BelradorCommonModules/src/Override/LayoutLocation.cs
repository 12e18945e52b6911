/*
 * Which of the three columns an override item is placed in.
 */
namespace Belrador.Common.Modules.Override
{
    public enum LayoutLocation
    {
        Column1,
        Column2,
        Column3
    }
}
