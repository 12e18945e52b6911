using Belrador.Common;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
    /// <summary>
    /// Overriden volume converter extensions.
    /// </summary>
	public static class VolumeConverterExtensions
	{
		#region To cc

		/// <summary>
		/// Converts to cubiccentimeter from liters.
		/// </summary>
		/// <returns>The cubic centimeter from liters.</returns>
		/// <param name="liters">Liters.</param>
        public static double ConvertToCubicCentimeterFromLiters(this double liters)
        {
            return VolumeConverter.ConvertToCubicCentimeterFromLiters(liters);
        }

        /// <summary>
		/// Converts to cc from other.
		/// </summary>
		/// <returns>The cc from other.</returns>
		/// <param name="volume">Volume.</param>
		/// <param name="unitOfMeasure">Unit of measure.</param>
		public static double ConvertToCubicCentimetersFromOther(this double volume, VolumeUnitOfMeasure unitOfMeasure)
		{
			// The result is always in cubic centimeters; CubicCentimeter and any unlisted unit
			// return the input unchanged.
			switch (unitOfMeasure)
			{
                // mL
                case VolumeUnitOfMeasure.Milliliters:
					return VolumeConverter.ConvertToCubicCentimeterFromMilliliters(volume);

				// L
				case VolumeUnitOfMeasure.Liters:
					return VolumeConverter.ConvertToCubicCentimeterFromLiters(volume);

                // cc
                case VolumeUnitOfMeasure.CubicCentimeter:
                    return volume;
			}

            return volume;
		}

		#endregion

		#region From cc

		/// <summary>
		/// Converts to other from cc.
		/// </summary>
		/// <returns>The other from cc.</returns>
		/// <param name="cubicCentimeters">Cubic centimeters.</param>
		/// <param name="unitOfMeasure">Unit of measure.</param>
		public static double ConvertToOtherFromCubicCentimeters(this double cubicCentimeters, VolumeUnitOfMeasure unitOfMeasure)
		{
			// Inverse of ConvertToCubicCentimetersFromOther; unlisted units get the cc value back
			// without conversion.
			switch (unitOfMeasure)
			{
                // mL
                case VolumeUnitOfMeasure.Milliliters:
					return VolumeConverter.ConvertToMillilitersFromCubicCentimeters(cubicCentimeters);

                // L
                case VolumeUnitOfMeasure.Liters:
					return VolumeConverter.ConvertToLitersFromCubicCentimeters(cubicCentimeters);

                // cc
                case VolumeUnitOfMeasure.CubicCentimeter:
                    return cubicCentimeters;
			}

			return cubicCentimeters;
		}

        /// <summary>
        /// Converts to cc from milliliters.
        /// </summary>
        /// <returns>The cubic centimeter from milliliters.</returns>
        /// <param name="milliliters">Milliliters.</param>
        public static double ConvertToCubicCentimeterFromMilliliters(this double milliliters)
        {
            return VolumeConverter.ConvertToCubicCentimeterFromMilliliters(milliliters);
        }

		/// <summary>
		/// Converts to liters from cubiccentimeter.
		/// </summary>
		/// <returns>The liters from cubic centimeter.</returns>
		/// <param name="cubicCentimeters">Cubic centimeters.</param>
        public static double ConvertToLitersFromCubicCentimeters(this double cubicCentimeters)
        {
            return VolumeConverter.ConvertToLitersFromCubicCentimeters(cubicCentimeters);
        }

		/// <summary>
		/// Converts to milliliters from cubiccentimeter.
		/// </summary>
		/// <returns>The milliliters from cubic centimeter.</returns>
		/// <param name="cubicCentimeters">Cubic centimeters.</param>
        public static double ConvertToMillilitersFromCubicCentimeters(this double cubicCentimeters)
        {
            return VolumeConverter.ConvertToMillilitersFromCubicCentimeters(cubicCentimeters);
        }

		#endregion
	}
}
