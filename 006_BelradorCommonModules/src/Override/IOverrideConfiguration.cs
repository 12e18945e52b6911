/*
 * Display name, board number, Comport byte and enabled flag for one override setup.
 */
namespace Belrador.Common.Modules.Override
{
    public interface IOverrideConfiguration
    {
        string DisplayName { get; }

        byte BoardNumber { get; }

        byte Comport { get; }
        
        bool IsOverrideEnabled { get; }
    }
}
