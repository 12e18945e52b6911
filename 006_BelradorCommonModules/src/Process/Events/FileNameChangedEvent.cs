using Prism.Events;

namespace Belrador.Common.Modules.Process.Events
{
	/// <summary>
	/// Event that states a change in the name of the current file
	/// </summary>
	public class FileNameChangedEvent : PubSubEvent<FileNameChangedEventArgs>
	{ }
}
