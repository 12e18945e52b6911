/*
 * Listens for FileSelectChangedEvent and stores the value as SelectedFile when the event's filter
 * and group match. The parameterless constructor passes a null aggregator and sets a design-time
 * placeholder.
 */
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Process.ViewModels
{
	public sealed class FileSelectedSub : ProcessFilteredViewModelBase<FileSelectChangedEvent, FileSelectChangedEventArgs>
	{
		private string _SelectedFile;

		public FileSelectedSub() : base(null)
		{
			SelectedFile = "Design Time";
		}

		public FileSelectedSub(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
		{
		}

		public string SelectedFile
		{
			// Unlike FileNameSub, null or blank values are returned as they are, with no fallback
			// text.
			get => _SelectedFile;
			private set => SetProperty(ref _SelectedFile, value);
		}

		protected override void OnChangeCallBack(FileSelectChangedEventArgs e)
		{
			if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) SelectedFile = e.Value;
		}
	}
}
