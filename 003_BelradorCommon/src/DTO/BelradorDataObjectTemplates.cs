namespace Belrador.Common.DTO
{
    /// <summary>
    /// Belrador data object templates.
    /// Used in XAML data template selector to display objects on screen.
    /// </summary>
    public static class BelradorDataObjectTemplates
    {
        /// <summary>
        /// Gets the name of the int1 number template resource.
        /// </summary>
        /// <value>The int1 number.</value>
        public static string Int1Number { get; } = "Int1NumberTemplate";

        /// <summary>
        /// Gets the name of the int2 numbers template resource.
        /// </summary>
        /// <value>The int2 numbers.</value>
        public static string Int2Numbers { get; } = "Int2NumbersTemplate";

        /// <summary>
        /// Gets the name of the int3 numbers template reource.
        /// </summary>
        /// <value>The int3 numbers.</value>
        public static string Int3Numbers { get; } = "Int3NumbersTemplate";

        /// <summary>
        /// Gets the name of the int4 numbers template resource.
        /// </summary>
        /// <value>The int4 numbers.</value>
        public static string Int4Numbers { get; } = "Int4NumbersTemplate";

        /// <summary>
        /// Gets the name of the int5 numbers template resource.
        /// </summary>
        /// <value>The int5 numbers.</value>
        public static string Int5Numbers { get; } = "Int5NumbersTemplate";

        /// <summary>
        /// Gets the name of the template resource that uses a combo box for yes/no.
        /// </summary>
        /// <value>The bool yes no.</value>
        public static string BoolYesNo { get; } = "BoolYesNoTemplate";

        /// <summary>
        /// Gets the name of the template resource that uses a checkbox for false/true.
        /// </summary>
        /// <value>The bool checkbox.</value>
        public static string BoolCheckbox { get; } = "BoolCheckboxTemplate";
    }
}
