using Belrador.Common;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
	/// <summary>
	/// Overriden time converter extensions
	/// </summary>
	public static class TimeConverterExtensions
	{
		/// <summary>
		/// Converts to days from minutes.
		/// </summary>
		/// <returns>The days from minutes.</returns>
		/// <param name="minutes">Minutes.</param>
		public static double ConvertToDaysFromMinutes(this double minutes)
		{
			return TimeConverter.ConvertToDaysFromMinutes(minutes);
		}

		/// <summary>
		/// Converts to minutes from other.
		/// </summary>
		/// <returns>The other from minutes.</returns>
		/// <param name="duration">Duration.</param>
		/// <param name="unitOfMeasure">Time.</param>
		public static double ConvertToMinutesFromOther(this double duration, TimeUnitOfMeasure unitOfMeasure)
		{
			// Minute and any unlisted unit return the duration as given; only Hour and Day are
			// scaled.
			switch (unitOfMeasure)
			{
				case TimeUnitOfMeasure.Minute:
					return duration;

				case TimeUnitOfMeasure.Hour:					
					return TimeConverter.ConvertToMinutesFromHours(duration);

				case TimeUnitOfMeasure.Day:					
					return TimeConverter.ConvertToMinutesFromDays(duration);
			}

			return duration;
		}

		/// <summary>
		/// Converts to other from minutes.
		/// </summary>
		/// <returns>The other from minutes.</returns>
		/// <param name="minutes">Minutes.</param>
		/// <param name="unitOfMeasure">Unit of measure.</param>
		public static double ConvertToOtherFromMinutes(this double minutes, TimeUnitOfMeasure unitOfMeasure)
		{
			// Inverse of ConvertToMinutesFromOther; unlisted units leave the minute count
			// unchanged.
			switch (unitOfMeasure)
			{
				case TimeUnitOfMeasure.Minute:
					return minutes;

				case TimeUnitOfMeasure.Hour:
					return TimeConverter.ConvertToHoursFromMinutes(minutes);

				case TimeUnitOfMeasure.Day:
					return TimeConverter.ConvertToDaysFromMinutes(minutes);
			}

			return minutes;
		}

		/// <summary>
		/// Converts to hours from minutes.
		/// </summary>
		/// <returns>The hours from minutes.</returns>
		/// <param name="minutes">Minutes.</param>
		public static double ConvertToHoursFromMinutes(this double minutes)
		{
			return TimeConverter.ConvertToHoursFromMinutes(minutes);
		}

		/// <summary>
		/// Converts to minutes from days.
		/// </summary>
		/// <returns>The minutes from days.</returns>
		/// <param name="days">Days.</param>
		public static double ConvertToMinutesFromDays(this double days)
		{
			return TimeConverter.ConvertToMinutesFromDays(days);
		}

		/// <summary>
		/// Converts to minutes from hours.
		/// </summary>
		/// <returns>The minutes from hours.</returns>
		/// <param name="hours">Hours.</param>
		public static double ConvertToMinutesFromHours(this double hours)
		{
			return TimeConverter.ConvertToMinutesFromHours(hours);
		}
	}
}
