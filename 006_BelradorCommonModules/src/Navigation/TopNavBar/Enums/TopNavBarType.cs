namespace Belrador.Common.Modules.Navigation.TopNavBar.Enums
{
    /// <summary>
    /// Chooses the image style of the top bar.
    /// </summary>
    public enum TopNavBarType
    {
        /// <summary>
        /// Use None when the top nav bar points to a different image for each type such as the UPLC Top Nav Bar
        /// </summary>
        None,
        /// <summary>
        /// Primary style.
        /// </summary>
        Primary,
        /// <summary>
        /// Secondary style.
        /// </summary>
        Secondary,
    }
}
