/*
 * Adds a deprecated flag to the base autosampler settings and a memberwise ShallowClone that
 * copies every field, base-class fields included, into a new instance.
 */
using System;

namespace Belrador.Instruments.AutoSamplers.E7650.Models
{
	public class Configuration : ConfigurationBase
	{
		#region Properties

		[Obsolete("The 'IsGC6890or7890' property has been deprecated.  Please use 'GCType' property instead")]
		public bool IsGC6890or7890 { get; set; }

		#endregion

		#region Methods

		public Configuration ShallowClone()
		{
			return (Configuration)MemberwiseClone();
		}

		#endregion
	}
}
