/*
 * Empty type used as the method model generic argument for the master cryo test.
 */
namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal class MethodModel
    {
    }
}
