/*
 * Maps between Position and PositionData and converts between steps and inches at 4000 steps per
 * inch; PositionComparer treats two positions as equal by tray and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;


namespace Belrador.Instruments.AutoSamplers.E7650.Converters
{
	internal class PositionComparer : IEqualityComparer<Position>
	{
		/// <summary>
		/// Matches on tray and name only, and GetHashCode mixes the same tray and name.
		/// </summary>
		public bool Equals(Position x, Position y)
		{
			return x.Tray.Equals(y.Tray) && x.Name.Equals(y.Name);
		}
		/// <summary>
		/// A null name hashes as 0. The name and tray hashes are combined with XOR, so positions
		/// that Equals matches also get equal hashes.
		/// </summary>
		public int GetHashCode(Position obj)
		{
			var nameHash = ReferenceEquals(obj.Name, null) ? 0 : obj.Name.GetHashCode();

			var trayHash = obj.Tray.GetHashCode();

			return nameHash ^ trayHash;
		}
	}

	public static class PositionConverter
	{
		/// <summary>
		/// Replaces, at the same index, each finalData entry whose tray and name match an item in
		/// newData. Unmatched newData items are not added, so the count never changes. If several
		/// newData items match one entry, the last one wins, because the replacement still matches
		/// later items.
		/// </summary>
		public static void Update(IList<Position> finalData, IList<PositionData> newData)
		{
			for(int i = 0; i < finalData.Count; i++)
			{
				foreach(var data in newData)
				{
					var x = finalData[i];
					if(x.Tray == data.Tray && x.Name == data.Name)
					{
						finalData.RemoveAt(i);
						finalData.Insert(i, new Position(data.Tray, data.Name, data.Point));
					}
				}
			}
		}

		public static Position ToPosition(PositionData data)
		{
			return new Position(data.Tray, data.Name, data.Point);
		}

		public static PositionData ToPositionData(Position data)
		{
			return new PositionData(data.Tray, data.Name, data.Point);
		}

		public static IEnumerable<Position> ToPositionType(IList<PositionData> collection)
		{
			// Deferred: the Positions are built only when the result is enumerated, and again on
			// each enumeration.
			return collection.Select( x => new Position(x.Tray, x.Name, x.Point));
		}

		private const double STEPS_TO_INCHES_MULTIPLIER = 4000.0;

		/// <summary>
		/// Rounds to 3 decimals, so 6001 steps gives 1.5 inches, and PointToSteps turns that back
		/// into 6000 rather than 6001.
		/// </summary>
		public static Point PointToInches(Point point)
		{
			return new Point(Math.Round(point.X / STEPS_TO_INCHES_MULTIPLIER, 3), Math.Round(point.Y / STEPS_TO_INCHES_MULTIPLIER, 3));
		}

		public static Point PointToSteps(Point point)
		{
			return new Point(STEPS_TO_INCHES_MULTIPLIER * point.X, STEPS_TO_INCHES_MULTIPLIER * point.Y);
		}

		public static double StepsToInches(double steps)
		{
			return Math.Round(steps / STEPS_TO_INCHES_MULTIPLIER, 3);
		}
		public static double InchesToSteps(double inches)
		{
			return STEPS_TO_INCHES_MULTIPLIER * inches;
		}
	}
}
