/*
 * Listens for FileNameChangedEvent and stores the value as FileName when the event's filter and
 * group match, as the base class decides. The parameterless constructor passes a null aggregator
 * and shows a design-time placeholder.
 */
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Process.ViewModels
{
	public sealed class FileNameSub : ProcessFilteredViewModelBase<FileNameChangedEvent, FileNameChangedEventArgs>
	{
		private string _FileName;

		public FileNameSub() : base(null)
		{
			FileName = "Design Time";
		}

		public FileNameSub(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
		{
		}

		public string FileName
		{
			get
			{
				// A null or blank name shows "No File Loaded". For example, an event with value ""
				// leaves the field empty, but the display shows that text.
				if (string.IsNullOrWhiteSpace(_FileName)) return "No File Loaded";
				return _FileName;
			}
			private set => SetProperty(ref _FileName, value);
		}

		protected override void OnChangeCallBack(FileNameChangedEventArgs e)
		{
			if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) FileName = e.Value;
		}
	}
}
