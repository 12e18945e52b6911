using Belrador.Common;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
	/// <summary>
	/// Overriden length converter extensions.
	/// </summary>
	public static class LengthConverterExtensions
	{
		/// <summary>
		/// Converts to feet from meters.
		/// </summary>
		/// <returns>The feet from meters.</returns>
		/// <param name="meters">Meters.</param>
		public static double ConvertToFeetFromMeters(this double meters)
		{
			return Functions.Scientific.LengthConverter.ConvertToFeetFromMeters(meters);
		}

        /// <summary>
        /// Converts to meters from feet.
        /// </summary>
        /// <returns>The meters from feet.</returns>
        /// <param name="feet">Feet.</param>
        public static double ConvertToMetersFromFeet(this double feet)
		{
			return LengthConverter.ConvertToMetersFromFeet(feet);
		}

        /// <summary>
        /// Converts to feet from units of measure.
        /// </summary>
        /// <returns>The feet from units of measure.</returns>
        /// <param name="length">Length.</param>
        /// <param name="unitOfMeasure">Unit of measure.</param>
        public static double ConvertToFeetFromOther(this double length, LengthUnitOfMeasure unitOfMeasure)
		{
            // Foot and any unlisted unit both return the input untouched, so an unmapped unit
            // passes through as if it were already feet.
            switch (unitOfMeasure)
			{
                // feet
				case LengthUnitOfMeasure.Foot:
					return length;

				// meters
				case LengthUnitOfMeasure.Meter:					
					return LengthConverter.ConvertToFeetFromMeters(length);
			}

            return length;
		}

        /// <summary>
        /// Converts to other from feet.
        /// </summary>
        /// <returns>The other from feet.</returns>
        /// <param name="feet">Feet.</param>
        /// <param name="unitOfMeasure">Unit of measure.</param>
        public static double ConvertToOtherFromFeet(this double feet, LengthUnitOfMeasure unitOfMeasure)
		{
			// Mirrors ConvertToFeetFromOther: only Meter changes the value, and every other unit
			// returns the feet value as given.
			switch (unitOfMeasure)
			{
				// feet
				case LengthUnitOfMeasure.Foot:
					return feet;

				// meters
				case LengthUnitOfMeasure.Meter:					
					return feet.ConvertToMetersFromFeet();
			}

			return feet;
		}
	}
}
