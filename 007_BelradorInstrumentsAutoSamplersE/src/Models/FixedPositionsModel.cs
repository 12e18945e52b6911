/*
 * Keeps a user-editable list of custom positions that starts empty and is reset by replacing the
 * collection rather than clearing it.
 */
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using System;
using System.Collections.ObjectModel;

namespace Belrador.Instruments.AutoSamplers.E7650.Models
{
	[Serializable]
	public class FixedPositionsModel : IFileModel<FixedPositionsModel>, IShallowCloneable<FixedPositionsModel>
	{
		#region Constructors

		public FixedPositionsModel()
		{
			CustomPositions = new ObservableCollection<PositionData>();
		}

		#endregion

		#region Properties

		public ObservableCollection<PositionData> CustomPositions { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// The clone shares the same CustomPositions collection, so adding to one shows in the
		/// other until either side is given a new collection.
		/// </summary>
		public FixedPositionsModel ShallowClone()
		{
			return (FixedPositionsModel)MemberwiseClone();
		}

		public void SetDefaultValues()
		{
			CustomPositions = new ObservableCollection<PositionData>();
		}

		#endregion
	}

}
