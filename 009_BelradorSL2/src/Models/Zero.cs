/*
 * Integer zero-calibration value paired with a separately edited setpoint. LoadSetpoint copies the
 * live value into the setpoint for editing. ApplySetpoint commits the setpoint back as the value,
 * which is then published through SetValue.
 */
using System.Diagnostics;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;


namespace Belrador.SL2.Models
{
  [DebuggerStepThrough]
  internal class Zero : ComponentValue<ZeroEvent, ZeroEventArgs, int>, IComponentSetValue<int>, ICalibrationItem< int >
  {
    #region Private Fields
    private Setpoint _Setpoint;
    #endregion

    #region Public Constructors
    public Zero(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
      : base(eventAggregator, boardNumber, key, name)
    {
      // Set before SetCanPublishEvents(true), so this starting 180 raises property change but no
      // aggregator event.
      SetValue(180);
      _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
      SetCanPublishEvents(true);
    }
    #endregion

    #region Public Properties
    public int Setpoint
    {
      get
      {
        return _Setpoint.Value;
      }
      set
      {
        // Raises a change notification only when the inner setpoint actually changed.
        if (_Setpoint.SetValue(value))
          RaisePropertyChanged();
      }
    }
    #endregion

    #region Public Methods
    public void ApplySetpoint()
    {
      SetValue(_Setpoint.Value);
    }

    public void LoadSetpoint()
    {
      Setpoint = Value;
    }
    #endregion
  }
}
