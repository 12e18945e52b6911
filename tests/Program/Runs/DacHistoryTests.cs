using System.IO;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Configuration.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Runs
{
    public class DacHistoryTests
    {
        /// <summary>
        /// Each run's ending M1→M2 valve DAC goes into Calibration\{type}.7200.Dac, which keeps the
        /// last five (0 and 255, the ends of the range, are not kept); their average is the
        /// calibrated DAC the configuration of that default method shows.
        /// </summary>
        [Fact]
        public void RunsKeepTheirLastFiveEndingDacsForTheirMethodType()
        {
            using (new TestDirectory())
            {
                Paths.Current.CreateDirectories();
                foreach (byte dac in new byte[] { 10, 100, 0, 255, 100, 110, 120, 130 })
                    M1M2DACHelper.SaveDAC(MethodTypes.CTS, dac);
                M1M2DACHelper.SaveDAC(MethodTypes.CTD, 40);

                Assert.True(File.Exists($"{Paths.Current.Calibration}CTS.7200.Dac"));
                var configuration = new ConfigurationViewModel();
                configuration.SetDefaultValues(Brivabex.Infrastructure.Enums.E7200Types.Is7200Cts);
                Assert.Equal(MethodTypes.CTS, configuration.DefaultMethod);
                Assert.Equal(112, configuration.CalibratedM1M2DAC);
                Assert.Equal(40, M1M2DACHelper.GetDAC(MethodTypes.CTD));
            }
        }
    }
}
