/*
 * Writes status, error and elapsed time for one process, identified by ProcessName and
 * ProcessGroup, and controls its continue option and step states. The status, error and elapsed
 * setters return a bool. Each Clear method clears one field, and ClearAll clears every field. The
 * SetStepState overloads add a status and then a group id.
 */
namespace Belrador.Common.Modules.Process
{
    using System;

    public interface IProcessStatusPublisher
    {
        TimeSpan Elapsed { get; }
        string Error { get; }
        
        string Status { get; }

        string ProcessName { get; }
        string ProcessGroup { get; }

        /// <summary>
        /// Removes any status, error, or elapsed information and publishes it to the status bar.
        /// </summary>
        void ClearAll();

        void ClearElapsed();

        void ClearError();

        void ClearStatus();

        bool SetElapsed(TimeSpan value);

        void SetIsContinueEnabled(bool value);

        bool SetError(string value);

        bool SetStatus(string value);

        void SetStepState(string id);

        void SetStepState(string id, Modules.StepStatus.Enums.StepStatusTypes status);

        void SetStepState(string id, Modules.StepStatus.Enums.StepStatusTypes status, string groupId);
    }
}
