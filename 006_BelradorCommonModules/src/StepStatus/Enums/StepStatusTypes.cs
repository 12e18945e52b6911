namespace Belrador.Common.Modules.StepStatus.Enums
{
    /// <summary>
    /// Note: Currently (11/28/18) this enum isn't used outside of the UPLC control library, UPLCInterface.ControlLibrary.Wpf,
    /// so it has been placed in this project to stress that a recommended use for this enum is to perhaps put the helpers
    /// such as ProcessExecutor items in this project such that other applications can use them as well. There are both
    /// xamarin and wpf applications, so a good solution might be separating the helpers into a netcoreapp3.0 (css) project
    /// and xamarin and wpf specific helpers for display purposes (i.e. the wpf and xamarin project projects for this project)
    /// </summary>
    public enum StepStatusTypes
    {
        /// <summary>
        /// The step is shown but has not run.
        /// </summary>
        Visible,
        /// <summary>
        /// The step is running.
        /// </summary>
        Running,
        /// <summary>
        /// The step finished.
        /// </summary>
        Complete,
        /// <summary>
        /// The step ended with an error.
        /// </summary>
        Errored,
        /// <summary>
        /// The step was skipped.
        /// </summary>
        Skipped,
        /// <summary>
        /// The step is disabled.
        /// </summary>
        Disabled,
        /// <summary>
        /// The last step is ending.
        /// </summary>
        Finishing,
    }
}
