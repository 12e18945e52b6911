/*
 * Base for event arguments tagged with a process name and group, so subscribers can ignore events
 * raised for other processes.
 */
using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events.Base
{
  public abstract class ProcessFilteredEventArgsBase<T> : GenericChangedEventArgs<T>
  {
    protected ProcessFilteredEventArgsBase()
      : base()
    { }
    protected ProcessFilteredEventArgsBase(T value, string processName, string processGroup, string propertyName = null, object sender = null)
      : base(value, propertyName, sender)
    {
      Filter = processName;
      ProcessGroup = processGroup;
    }


    /// <summary>
    /// Holds the process name given to the constructor; it stays null when the parameterless
    /// constructor is used.
    /// </summary>
    public string Filter { get; private set; }
    public string ProcessGroup { get; private set; }
  }
}
