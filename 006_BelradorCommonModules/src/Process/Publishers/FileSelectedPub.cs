/*
 * Publishes FileSelectChangedEvent with a string value. The args are built from this publisher's
 * Filter and ProcessGroup, so subscribers can tell which process selected the file.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Process.Publishers
{
	public sealed class FileSelectedPub : ProcessFilteredPubBase<FileSelectChangedEvent, FileSelectChangedEventArgs, string>
	{
		public FileSelectedPub(IEventAggregator eventAggregator) : base(eventAggregator)
		{
		}

		public FileSelectedPub(IEventAggregator eventAggregator, string processName, string processGroup) : base(eventAggregator, processName, processGroup)
		{
		}

		protected override FileSelectChangedEventArgs CreateEventArgs(string value, string filter, string propertyName = null, object sender = null)
		{
			// The args class sets the property name "FileSelect". The sender is left at its
			// default null.
			return new FileSelectChangedEventArgs(value, Filter, ProcessGroup);
		}
	}
}
