/*
 * Provides one shared set of application folders rooted at C:\, with this application's data in a
 * 7650 folder and the tray files in a folder beneath it.
 */
using Belrador.Common.Directories;

namespace Belrador.Instruments.AutoSamplers.E7650.Directories
{
	public sealed class Paths : PathsBase
	{
		private Paths()
			:base("C:\\")
		{
		}

		static Paths()
		{
			Current = new Paths();
		}

		public static Paths Current { get; private set; }

		public override string ApplicationData => Combine(Data, "7650\\");

		public string Trays => Combine(ApplicationData, "Trays\\");

		/// <summary>
		/// ApplicationData is created after Data and Trays is created last, because each of these
		/// paths is built from the one before it.
		/// </summary>
		public override void CreateDirectories()
		{
			CreateDirectory(SmartLabs);
			CreateDirectory(Applications);
			CreateDirectory(Data);
			CreateDirectory(ApplicationData);
			CreateDirectory(Calibration);
			CreateDirectory(Configuration);
			CreateDirectory(Trays);
		}
	}
}
