/*
 * Exposes the two GC ready inputs and the two GC start outputs through component lookups by
 * logical name. The names match the keys Map16 registers with nameof. StartGC and StopGC always
 * drive both start outputs together. Refresh re-reads only the two ready inputs.
 */
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;

namespace Brivabex.Models.Instruments.E7650
{
    internal class GCReady : IIsGCReady, IGCStart, IRefreshable
	{
		private readonly IUnicardComponents _UnicardComponents;

		internal GCReady(IUnicardComponents components)
		{
			_UnicardComponents = components;
		}

		public bool IsGCReadyA
		{
			get => _UnicardComponents.GetGCIn("IsGCReadyA").Value;
		}

		public bool IsGCReadyB
		{
			get => _UnicardComponents.GetGCIn("IsGCReadyB").Value;
		}

		public bool GCStartA
		{
			get
			{
				return _UnicardComponents.GetGCOut("GCStartA").Value;
			}
			set
			{
				_UnicardComponents.GetGCOut("GCStartA").SetValue(value);
			}
		}

		public bool GCStartB

		{
			get
			{
				return _UnicardComponents.GetGCOut("GCStartB").Value;
			}
			set
			{
				_UnicardComponents.GetGCOut("GCStartB").SetValue(value);
			}
		}

		public void StopGC()
		{
			GCStartA = false;
			GCStartB = false;
		}

		public void StartGC()
		{
			GCStartA = true;
			GCStartB = true;
		}

		/// <summary>
		/// Refreshes only the two inputs; the start outputs are left as last written.
		/// </summary>
		public void Refresh()
		{
			_UnicardComponents.RefreshComponent("IsGCReadyA");
			_UnicardComponents.RefreshComponent("IsGCReadyB");
		}
	}
}
