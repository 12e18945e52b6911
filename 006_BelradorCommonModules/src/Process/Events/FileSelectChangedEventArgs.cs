using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.Process.Events
{
	/// <summary>
	/// Event argument class to tell the application there is a change in the Selected FileName
	/// </summary>
	public class FileSelectChangedEventArgs : ProcessFilteredEventArgsBase<string>
	{
		public FileSelectChangedEventArgs() : base()
		{ }

		/// <summary>
		/// Fixes the property name to "FileSelect" so receivers can tell this change apart.
		/// </summary>
		public FileSelectChangedEventArgs(string value, string processName, string processGroup, object sender = null) :
			base(value, processName, processGroup, "FileSelect", sender)
		{ }
	}
}
