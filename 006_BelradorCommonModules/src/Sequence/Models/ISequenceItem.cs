/*
 * One editable sequence row: timing, identity, name and notes, error and warning text, status, and
 * selection and enabled flags. Start time, end time and status also have read-only text forms,
 * alongside a total run time string.
 */
namespace Belrador.Common.Modules.Sequence.Models
{
    using System;
    using Belrador.Common.Modules.Sequence.Enums;
    using Belrador.MVVM.Models.Base;

    public interface ISequenceItem : ICollectionItem
    {
        DateTime? EndTime { get; set; }
        
        string EndTimeString { get; }
        
        string Error { get; set; }
        string ID { get; set; }
        
        bool IsEnabled { get; set; }
        
        bool IsSelected { get; set; }
        
        string Name { get; set; }
        
        string Notes { get; set; }
        
        string SequenceID { get; set; }
        
        DateTime? StartTime { get; set; }
        
        string StartTimeString { get; }
        
        SequenceStatus Status { get; set; }
        
        string StatusString { get; }
        
        string TotalRunTime { get; }
        
        string Warnings { get; set; }

        /// <summary>
        /// Returns the concrete SequenceItemBase rather than the interface, so callers get the base
        /// class type directly.
        /// </summary>
        SequenceItemBase ShallowClone();

        string ToString();
    }
}
