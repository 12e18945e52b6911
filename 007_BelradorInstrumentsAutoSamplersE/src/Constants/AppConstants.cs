/*
 * Holds the single constant naming the application's folder.
 */
namespace Belrador.Instruments.AutoSamplers.E7650.Constants {

    internal static class AppConstants {

        #region Const

        public const string APPLICATION_FOLDER_NAME = "7650";

        #endregion

    }
}
