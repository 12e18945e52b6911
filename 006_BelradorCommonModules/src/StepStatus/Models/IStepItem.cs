/*
 * A step with an id, a unique id, a description, its current status, and the column it sits in.
 */
namespace Belrador.Common.Modules.StepStatus.Models
{
    using Belrador.Common.Modules.StepStatus.Enums;

    public interface IStepItem
    {
        string Description { get; }

        string Id { get; }

        string UniqueID { get; }

        StepStatusTypes Status { get; }

        int ColumnIndex { get; }
    }
}
