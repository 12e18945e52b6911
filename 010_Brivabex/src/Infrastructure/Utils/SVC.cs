/*
 * Scales svc by the pressure difference over 14.7: (29.4 - 14.7) / 14.7 * 2 = 2.
 */
namespace Brivabex.Infrastructure.Utils
{
    static class SVC
    {
        public static double GetSVC(double volumeSetpoint, double systemPsia, double preflushPsia, double svc)
        {
            return (((systemPsia - preflushPsia) / 14.7) * svc);
        }
    }
}
