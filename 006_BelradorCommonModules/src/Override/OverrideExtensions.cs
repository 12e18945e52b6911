/*
 * Declares a class with no members and no behavior.
 */
namespace Belrador.Common.Modules.Override
{
	class OverrideExtensions
	{
	}
}
