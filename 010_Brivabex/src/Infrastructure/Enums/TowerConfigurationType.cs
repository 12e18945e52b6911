/*
 * Decides from a tower configuration value whether the IMS COM port is used; only configuration D
 * returns true.
 */
using System;

namespace Brivabex.Infrastructure.Enums
{
    public static class TowerConfigurationType
    {
        public static bool GetIsUsingIMSComport
            (TowerConfigurationTypes towerConfigurationValue)
        {
            bool isUsingIMSComport = false;

            // Error fails the validity check and so returns false, as does every configuration
            // other than D.
            if (CheckIsValidTowerConfigurationValue(towerConfigurationValue))
            {
                if (towerConfigurationValue.Equals(TowerConfigurationTypes.D))
                {
                    isUsingIMSComport = true;
                }
            }

            return isUsingIMSComport;
        }

        private static bool CheckIsValidTowerConfigurationValue
            (TowerConfigurationTypes towerConfigurationValue)
        {
            bool IsValid = true;

            if (towerConfigurationValue.Equals(null) ||
                towerConfigurationValue.Equals(TowerConfigurationTypes.Error))
            {
                IsValid = false;
            }

            return IsValid;
        }
    }
}
