using Prism.Events;

namespace Belrador.Common.Modules.Process.Events
{
	/// <summary>
	/// Event that states a change in the selected file
	/// </summary>
	public class FileSelectChangedEvent : PubSubEvent<FileSelectChangedEventArgs>
	{ }
}
