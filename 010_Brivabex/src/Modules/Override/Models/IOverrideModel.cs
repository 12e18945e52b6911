/*
 * Holds override state as a byte Comport value for each named device, a bool override flag for
 * each device group, and IsMasterOverride, with every member both readable and writable.
 */
namespace Brivabex.Modules.Override.Models
{
    internal interface IOverrideModel
    {
        /// <summary>
        /// As bytes, all Comport values range from 0 to 255.
        /// </summary>
        byte E7032Comport { get; set; }
        byte E7032DComport { get; set; }
        byte IMSComport7032D { get; set; }
        byte IMSComport7200 { get; set; }
        byte IMSComport7410 { get; set; }
        byte IMSComportTower1 { get; set; }
        byte IMSComportTower2 { get; set; }
        byte IMSComportTower3 { get; set; }
        /// <summary>
        /// IsMasterOverride is a separate flag from the per-device ones, and the interface does not
        /// tie them together.
        /// </summary>
        bool IsMasterOverride { get; set; }
        bool IsOverride7032 { get; set; }
        bool IsOverride7032D { get; set; }
        bool IsOverride7200 { get; set; }
        bool IsOverride7410 { get; set; }
        bool IsOverride7650 { get; set; }
        bool IsOverrideTowers { get; set; }
        byte Unicard16Comport { get; set; }
        byte Unicard17Comport { get; set; }
        byte Unicard4Comport { get; set; }
        byte Unicard5Comport { get; set; }
        byte Unicard6Comport { get; set; }
        byte Unicard7Comport { get; set; }
        byte Unicard8Comport { get; set; }
        byte Unicard9Comport { get; set; }
        byte XAxisComport { get; set; }
        byte YAxisComport { get; set; }
    }
}
