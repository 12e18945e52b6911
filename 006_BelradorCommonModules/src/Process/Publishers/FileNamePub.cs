/*
 * Publishes FileNameChangedEvent with a string value. Each event's args carry this publisher's
 * Filter and ProcessGroup, so subscribers can match the event to a process.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Process.Publishers
{
	public sealed class FileNamePub : ProcessFilteredPubBase<FileNameChangedEvent, FileNameChangedEventArgs, string>
	{
		public FileNamePub(IEventAggregator eventAggregator) : base(eventAggregator)
		{
		}

		public FileNamePub(IEventAggregator eventAggregator, string processName, string processGroup) : base(eventAggregator, processName, processGroup)
		{
		}

		protected override FileNameChangedEventArgs CreateEventArgs(string value, string filter, string propertyName = null, object sender = null)
		{
			// The args class sets the property name "FileName". The sender is left at its default
			// null.
			return new FileNameChangedEventArgs(value, Filter, ProcessGroup);
		}
	}
}
