/*
 * How many columns, from one to three, an override layout uses.
 */
namespace Belrador.Common.Modules.Override
{
    public enum OverrideLayout
    {
        SingleColumn,
        DoubleColumn,
        TripleColumn
    }
}
