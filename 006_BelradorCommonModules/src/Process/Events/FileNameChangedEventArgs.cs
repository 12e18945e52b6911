using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.Process.Events
{
	/// <summary>
	/// Event argument class to tell the application there is a change in the FileName
	/// </summary>
	public class FileNameChangedEventArgs : ProcessFilteredEventArgsBase<string>
	{
		public FileNameChangedEventArgs() : base()
		{ }

		/// <summary>
		/// Fixes the property name to "FileName" so receivers can tell this change apart.
		/// </summary>
		public FileNameChangedEventArgs(string value, string processName, string processGroup, object sender = null) : base(value, processName, processGroup, "FileName", sender)
		{ }
	}
}
