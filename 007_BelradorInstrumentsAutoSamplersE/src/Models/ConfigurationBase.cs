/*
 * Holds the autosampler's settings: valve and fixed-rack switches, GC and oven types, X/Y run
 * currents, tray A/B selections and one Z-axis setting per vial or position kind. Every property
 * writes through Prism's SetProperty, which stores the value and raises PropertyChanged only when
 * it differs from the stored one, so bound views refresh on real changes alone. SetDefaultValues
 * pushes its defaults through those same setters, so calling it on a bound instance notifies for
 * each value it actually changes.
 */
using System;
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.SL2.Interfaces;
using Prism.Mvvm;

namespace Belrador.Instruments.AutoSamplers.E7650.Models
{
	[Serializable]
	public class ConfigurationBase : BindableBase, IConfiguration, IGCConfiguration
	{
		#region Const

		/// <summary>
		/// Default for every Z-axis setting in SetDefaultValues.
		/// </summary>
		const int ZERO = 0;

		#endregion

		#region Fields

		bool _DontTurnOff4way2wayValves;
		bool _IsFixedCEnabled;
		bool _IsFixedDEnabled;
		GCType _GCType;
		OvenTypes _Oven;
		int _RunCurrentX;
		int _RunCurrentY;
		TrayOptions _TrayA;
		TrayOptions _TrayB;
		int _ZAxis125ml;
		int _ZAxis1400ml;
		int _ZAxis1400mlTov;
		int _ZAxis1400mlTovOven;
		int _ZAxis20ml;
		int _ZAxis250ml;
		int _ZAxis40ml;
		int _ZAxis500ml;
		int _ZAxis50mlHDS;
		int _ZAxis60ml;
		int _ZAxisF1;
		int _ZAxisFixedCD;
		int _ZAxisNoSample;
		int _ZAxisOven;

		#endregion

		#region Constructors

		public ConfigurationBase()
		{
			
		}

		#endregion

		#region Properties

		public bool DontTurnOff4way2wayValves
		{
			get => _DontTurnOff4way2wayValves;
			set => SetProperty(ref _DontTurnOff4way2wayValves, value);
		}

		public bool IsFixedCEnabled
		{
			get => _IsFixedCEnabled;
			set => SetProperty(ref _IsFixedCEnabled, value);
		}

		public bool IsFixedDEnabled
		{
			get => _IsFixedDEnabled;
			set => SetProperty(ref _IsFixedDEnabled, value);
		}

		public GCType GCType
		{
			get => _GCType;
			set => SetProperty(ref _GCType, value);
		}

		public OvenTypes OvenType
		{
			get => _Oven;
			set => SetProperty(ref _Oven, value);
		}

		public int RunCurrentX
		{
			get => _RunCurrentX;
			set => SetProperty(ref _RunCurrentX, value);
		}

		public int RunCurrentY
		{
			get => _RunCurrentY;
			set => SetProperty(ref _RunCurrentY, value);
		}

		public TrayOptions TrayA
		{
			get => _TrayA;
			// When SetProperty reports a change, also notifies for LastTrayAPosition and
			// IsSixLTrayEnabled, names not declared in this class, so listeners that depend on
			// tray A re-read them; setting an unchanged value raises nothing at all.
			set
			{
				if (SetProperty(ref _TrayA, value))
				{
					RaisePropertyChanged("LastTrayAPosition");
					RaisePropertyChanged("IsSixLTrayEnabled");
				}
			}
		}

		public TrayOptions TrayB
		{
			get => _TrayB;
			// Same pattern as TrayA, but only LastTrayBPosition is notified.
			set
			{
				if (SetProperty(ref _TrayB, value))
					RaisePropertyChanged("LastTrayBPosition");
			}
		}

		public int ZAxis125ml
		{
			get => _ZAxis125ml;
			set => SetProperty(ref _ZAxis125ml, value);
		}

		public int ZAxis1400ml
		{
			get => _ZAxis1400ml;
			set => SetProperty(ref _ZAxis1400ml, value);
		}

		public int ZAxis1400mlTov
		{
			get => _ZAxis1400mlTov;
			set => SetProperty(ref _ZAxis1400mlTov, value);
		}

		public int ZAxis1400mlTovOven
		{
			get => _ZAxis1400mlTovOven;
			set => SetProperty(ref _ZAxis1400mlTovOven, value);
		}

		public int ZAxis20ml
		{
			get => _ZAxis20ml;
			set => SetProperty(ref _ZAxis20ml, value);
		}

		public int ZAxis250ml
		{
			get => _ZAxis250ml;
			set => SetProperty(ref _ZAxis250ml, value);
		}

		public int ZAxis40ml
		{
			get => _ZAxis40ml;
			set => SetProperty(ref _ZAxis40ml, value);
		}

		public int ZAxis500ml
		{
			get => _ZAxis500ml;
			set => SetProperty(ref _ZAxis500ml, value);
		}

		public int ZAxis50mlHDS
		{
			get => _ZAxis50mlHDS;
			set => SetProperty(ref _ZAxis50mlHDS, value);
		}

		public int ZAxis60ml
		{
			get => _ZAxis60ml;
			set => SetProperty(ref _ZAxis60ml, value);
		}

		public int ZAxisF1
		{
			get => _ZAxisF1;
			set => SetProperty(ref _ZAxisF1, value);
		}

		public int ZAxisFixedCD
		{
			get => _ZAxisFixedCD;
			set => SetProperty(ref _ZAxisFixedCD, value);
		}

		public int ZAxisNoSample
		{
			get => _ZAxisNoSample;
			set => SetProperty(ref _ZAxisNoSample, value);
		}

		public int ZAxisOven
		{
			get => _ZAxisOven;
			set => SetProperty(ref _ZAxisOven, value);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Virtual, so a subclass override can replace or extend these defaults. Resets the
		/// switches to false, the oven to Disabled and all fourteen Z-axis values to zero; GCType,
		/// TrayA and TrayB keep whatever they held.
		/// </summary>
		public virtual void SetDefaultValues()
		{
			DontTurnOff4way2wayValves = false;
			IsFixedCEnabled = false;
			IsFixedDEnabled = false;
			OvenType = OvenTypes.Disabled;
			ZAxis20ml = ZERO;
			ZAxis40ml = ZERO;
			ZAxis50mlHDS = ZERO;
			ZAxis60ml = ZERO;
			ZAxis125ml = ZERO;
			ZAxis250ml = ZERO;
			ZAxis500ml = ZERO;
			ZAxis1400ml = ZERO;
			ZAxis1400mlTov = ZERO;
			ZAxisOven = ZERO;
			ZAxis1400mlTovOven = ZERO;
			ZAxisNoSample = ZERO;
			ZAxisF1 = ZERO;
			ZAxisFixedCD = ZERO;
			// The run currents start at 50, the only non-zero numeric defaults here.
			RunCurrentX = 50;
			RunCurrentY = 50;
		}

		#endregion
	}
}
