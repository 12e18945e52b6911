/*
 * Groups the values a unicard is set up with. Every property has a public setter, none is checked,
 * and each starts as null or zero until assigned.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    public class UnicardParameters : IUnicardParameters
    {
        public byte BoardNumber { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public MapBase Map { get; set; }

        public string SettingsDirectory { get; set; }

        public string CalibrationDirectory { get; set; }

        public string LogDirectory { get; set; }
    }
}
