namespace Belrador.IMS.Controllers
{
    public static class Constants
    {
        /// <summary>
        /// The name the 7200 gives its valve drive.
        /// </summary>
        public const string COM_PORT_NAME_6 = "COM6";
    }
}
