/*
 * Turns a percentage into a byte DAC level and switches the mixing-oven output on a time schedule.
 * Start only stores the level and the start time; the output changes only when Agitate runs. Each
 * Agitate call writes DAC continuously for the first 15 s. After that it writes DAC during seconds
 * 0–30 of each wall-clock minute and 0 during the rest. Stop writes 0 at once.
 */
using Belrador.MVVM.Models;
using System;

namespace Brivabex.Models.Instruments.E7650
{
    internal class MixingOvenController
    {
		private readonly MixingOven _MixingOven;
		private double _Percentage = 0d;
		private DateTime? _StartTime = null;

		public MixingOvenController(MixingOven mixingOven)
		{
			_MixingOven = mixingOven;
		}

		public byte DAC { get; private set; }

		public bool IsMixing { get; private set; }


		public void Agitate()
		{
			if (!IsMixing)
				return;

			// The 15 s burst counts from the last Start; afterwards the on/off phase follows the
			// system clock, not the start time.
			if (_StartTime.HasValue && DateTime.Now.Subtract(_StartTime.Value).TotalSeconds < 15)
			{
				_MixingOven.MixingOvenDAC.SetValue(DAC);
			}
			else if (DateTime.Now.Second <= 30)
				_MixingOven.MixingOvenDAC.SetValue(DAC);
			else
				_MixingOven.MixingOvenDAC.SetValue(0);
		}

		/// <summary>
		/// Scales percent to 0–255 and rounds: 50 gives 0.5 × 255 = 127.5, which Math.Round rounds
		/// to even, 128; 100 gives 255.
		/// </summary>
		public void Start(double percentage)
		{
			_Percentage = percentage;

			var d = _Percentage / 100d;

			DAC = (byte)Math.Round((d * 255), 0);

			_StartTime = DateTime.Now;

			IsMixing = true;
		}

		public void Stop()
		{
			_MixingOven.MixingOvenDAC.SetValue(0);

			IsMixing = false;
		}
	}
}
