using Belrador.Common;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
	/// <summary>
	/// Overriden pressure converter extensions.
	/// </summary>
	public static class PressureConverterExtensions
	{
		/// <summary>
		/// Standard atmosphere in psi, available to callers as the default atmospheric pressure for
		/// gauge and absolute conversions.
		/// </summary>
		public const double SEA_LEVEL_PSIA = 14.7;

		#region To Psi

		/// <summary>
		/// Converts to psi from inchhg.
		/// </summary>
		/// <returns>The psi from inch hg.</returns>
		/// <param name="inHg">In hg.</param>
		public static double ConvertToPsiFromInchHg(this double inHg)
		{
			return PressureConverter.ConvertToPsiFromInchHg(inHg);
		}

		/// <summary>
		/// Converts to psi from kilopascal.
		/// </summary>
		/// <returns>The psi from kilopascal.</returns>
		/// <param name="kPa">K pa.</param>
		public static double ConvertToPsiFromKiloPascal(this double kPa)
		{
			return PressureConverter.ConvertToPsiFromKiloPascal(kPa);
		}

		/// <summary>
		/// Converts to psi from millibar.
		/// </summary>
		/// <returns>The psi from millibar.</returns>
		/// <param name="mbar">Mbar.</param>
		public static double ConvertToPsiFromMillibar(this double mbar)
		{
			return PressureConverter.ConvertToPsiFromMillibar(mbar);
		}

		/// <summary>
		/// Converts to psi from millimeterhg.
		/// </summary>
		/// <returns>The psi from millimeter hg.</returns>
		/// <param name="mmHg">Mm hg.</param>
		public static double ConvertToPsiFromMillimeterHg(this double mmHg)
		{
			return PressureConverter.ConvertToPsiFromMillimeterHg(mmHg);
		}

		/// <summary>
		/// Converts to psi from torr.
		/// </summary>
		/// <returns>The psi from torr.</returns>
		/// <param name="torr">Torr.</param>
		public static double ConvertToPsiFromTorr(this double torr)
		{
			return PressureConverter.ConvertToPsiFromTorr(torr);
		}

		#endregion

		#region From Psi

		/// <summary>
		/// Converts to inchhg from psi.
		/// </summary>
		/// <returns>The inch hg from psi.</returns>
		/// <param name="psi">Psi.</param>
		public static double ConvertToInchHgFromPsi(this double psi)
		{
			return PressureConverter.ConvertToInchHgFromPsi(psi);
		}

		/// <summary>
		/// Converts to kilopascal from psi.
		/// </summary>
		/// <returns>The kilo pascal from psi.</returns>
		/// <param name="psi">Psi.</param>
		public static double ConvertToKiloPascalFromPsi(this double psi)
		{
			return PressureConverter.ConvertToKiloPascalFromPsi(psi);
		}

		/// <summary>
		/// Converts to millibar from psi.
		/// </summary>
		/// <returns>The millibar from psi.</returns>
		/// <param name="psi">Psi.</param>
		public static double ConvertToMillibarFromPsi(this double psi)
		{
			return PressureConverter.ConvertToMillibarFromPsi(psi);
		}

		/// <summary>
		/// Converts to millimeterhg from psi.
		/// </summary>
		/// <returns>The millimeter hg from psi.</returns>
		/// <param name="psi">Psi.</param>
		public static double ConvertToMillimeterHgFromPsi(this double psi)
		{
			return PressureConverter.ConvertToMillimeterHgFromPsi(psi);
		}

		/// <summary>
		/// Converts to torr from psi.
		/// </summary>
		/// <returns>The torr from psi.</returns>
		/// <param name="psi">Psi.</param>
		public static double ConvertToTorrFromPsi(this double psi)
		{
			return PressureConverter.ConvertToTorrFromPsi(psi);
		}

		#endregion

		#region Gauge

		/// <summary>
		/// Converts absolute pressure to gauge pressure.
		/// </summary>
		/// <returns>The converted pressure.</returns>
		/// <param name="absolutePressure">Absolute pressure.</param>
		/// <param name="atmosphericPressure">Atmospheric pressure.</param>
		public static double ConvertToGaugeFromAbsolute(this double absolutePressure, double atmosphericPressure)
		{
			// Delegates to a method spelled ConvertToGaugeFromAbsoute in PressureConverter, so the
			// call must match that spelling.
			return PressureConverter.ConvertToGaugeFromAbsoute(absolutePressure, atmosphericPressure);
		}

		/// <summary>
		/// Converts gauge pressure to absolute pressure.
		/// </summary>
		/// <returns>The converted pressure.</returns>
		/// <param name="gaugePressure">Gauge pressure.</param>
		/// <param name="atmosphericPressure">Atmospheric pressure.</param>
		public static double ConvertToAbsoluteFromGauge(this double gaugePressure, double atmosphericPressure)
		{
			// Gauge and absolute conversions take atmosphericPressure in the same unit as the
			// pressure value; no unit conversion happens here.
			return PressureConverter.ConvertToAbsoluteFromGauge(gaugePressure, atmosphericPressure);
		}

		#endregion

		#region From PSI

		/// <summary>
		/// Converts to other from psi.
		/// </summary>
		/// <returns>The other from psi.</returns>
		/// <param name="psi">Psi.</param>
		/// <param name="unitOfMeasure">Unit of measure.</param>
		public static double ConvertToOtherFromPsi(this double psi, PressureUnitOfMeasure unitOfMeasure)
		{
			// Every path assigns a value, so the zero initial value is never returned.
			double convertedPressure = 0; 

			// Psi and any unlisted unit both return the psi value unchanged, so a new enum member
			// will silently read as psi until it gets a case.
			switch (unitOfMeasure)
			{
				// PSI
				case PressureUnitOfMeasure.Psi:
					convertedPressure = psi;
					break;

				// InHg
				case PressureUnitOfMeasure.InHg:
					convertedPressure = psi.ConvertToInchHgFromPsi();
					break;

				// MmHg
				case PressureUnitOfMeasure.MmHg:
					convertedPressure = psi.ConvertToMillimeterHgFromPsi();
					break;

				// KPa
				case PressureUnitOfMeasure.KPa:
					convertedPressure = psi.ConvertToKiloPascalFromPsi();
					break;

				// Millibar
				case PressureUnitOfMeasure.Millibar:
					convertedPressure = psi.ConvertToMillibarFromPsi();
					break;

				// Torr
				case PressureUnitOfMeasure.Torr:
					convertedPressure = psi.ConvertToTorrFromPsi();
					break;

                // Default
                default:
                    convertedPressure = psi;
                    break;
			}

			return convertedPressure;
		}

		/// <summary>
		/// Converts to psi from other.
		/// </summary>
		/// <returns>The psi from other.</returns>
		/// <param name="pressure">Pressure.</param>
		/// <param name="unitOfMeasure">Unit of measure.</param>
		public static double ConvertToPsiFromOther(this double pressure, PressureUnitOfMeasure unitOfMeasure)
		{
			// Inverse of ConvertToOtherFromPsi; a round trip through the same unit should give
			// back the starting value, within floating point error.
			switch (unitOfMeasure)
			{
				// PSI
				case PressureUnitOfMeasure.Psi:
					return pressure;

                // InHg
                case PressureUnitOfMeasure.InHg:
					return pressure.ConvertToPsiFromInchHg();

                // MmHg
                case PressureUnitOfMeasure.MmHg:
					return pressure.ConvertToPsiFromMillimeterHg();

                // KPa
                case PressureUnitOfMeasure.KPa:
					return pressure.ConvertToPsiFromKiloPascal();

                // Millibar
                case PressureUnitOfMeasure.Millibar:
					return pressure.ConvertToPsiFromMillibar();

                // Torr
                case PressureUnitOfMeasure.Torr:
					return pressure.ConvertToPsiFromTorr();
			}

			// Unlisted units fall through unconverted, the same as Psi.
			return pressure;
		}

		#endregion
	}
}
