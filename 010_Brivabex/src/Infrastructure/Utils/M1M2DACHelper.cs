/*
 * Keeps a stored set of DAC values per method type and returns their average. SaveDAC reads the
 * stored values, adds the new one and writes them back, and GetDAC reads the same store and
 * averages it. Both methods swallow every exception.
 */
namespace Brivabex.Infrastructure.Utils
{
    using System;
    using System.Linq;
    using Belrador.Common.Data.E7200.Enums;
    using Brivabex.Infrastructure.Collections;

    internal static class M1M2DACHelper
    {
        public static void SaveDAC(MethodTypes methodType, byte dac)
        {
            // The byte extremes 0 and 255 are never stored, so they never affect the average.
            if (dac == 0) { return; }
            if (dac == 255) { return; }

            try
            {
                DACValues dacValues;
                var serializer = new DACSerializer(methodType.ToString());

                if (serializer.Exists)
                {
                    var values = serializer.Deserialize();

                    if (values.Count() == 0)
                    {
                        dacValues = new DACValues();
                    }
                    else
                    {
                        dacValues = new DACValues(values);
                    }
                }
                else
                {
                    dacValues = new DACValues();
                }

                // The new value joins the values read from the store before the whole set is
                // written back.
                dacValues.Add(dac);

                new DACSerializer(methodType.ToString()).Serialize(dacValues);
            }
            catch (Exception)
            {
            }
        }

        public static byte GetDAC(MethodTypes methodType)
        {
            try
            {
                DACValues dacValues;

                var serializer = new DACSerializer(methodType.ToString());
                if (serializer.Exists)
                {
                    var values = serializer.Deserialize();

                    if (values.Count() == 0)
                    {
                        dacValues = new DACValues();
                    }
                    else
                    {
                        dacValues = new DACValues(values);
                    }
                }
                else
                {
                    dacValues = new DACValues();
                }
                

                if (dacValues == null) { return 0; }
                if (dacValues.Count() == 0) { return 0; }

                var total = 0.0;

                foreach (var value in dacValues) { total += value; }

                // Averages the stored values; for example, 100, 101 and 105 give 102.
                var db = total / dacValues.Count();

                // Convert.ToByte rounds to the nearest value with ties to even, so 100.5 becomes
                // 100 and 101.5 becomes 102.
                var result = Convert.ToByte(db);

                return result;
            }
            catch(Exception) { }

            // Any exception ends here and yields 0.
            return 0;
        }
    }
}
