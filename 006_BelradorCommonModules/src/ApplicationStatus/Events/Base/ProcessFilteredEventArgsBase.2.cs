/*
 * Event arguments that tag a changed value with the process that produced it. The process name
 * goes to the MVVM base class as its string key, and the group is kept here. The non-generic class
 * fixes the value type to object.
 */
namespace Belrador.Common.Modules.ApplicationStatus.Events.Base
{
    public abstract class ProcessFilteredEventArgsBase<TValue> : Belrador.MVVM.Events.GenericChangedEventArgs<TValue, string>
    {
        public ProcessFilteredEventArgsBase()
        {
        }

        public ProcessFilteredEventArgsBase(TValue value, string processName, string processGroup, string propertyName, object sender = null)
            : base(value, processName, propertyName, sender)
        {
            this.ProcessGroup = processGroup;
        }

        /// <summary>
        /// Only the full constructor sets this; the parameterless constructor leaves it null.
        /// </summary>
        public string ProcessGroup { get; private set; }
    }
    
    public abstract class ProcessFilteredEventArgsBase : ProcessFilteredEventArgsBase<object>
    {
        public ProcessFilteredEventArgsBase()
        {
        }

        public ProcessFilteredEventArgsBase(object value, string processName, string processGroup, string propertyName, object sender = null)
            : base(value, processName, processGroup, propertyName, sender)
        {
        }
    }
}
