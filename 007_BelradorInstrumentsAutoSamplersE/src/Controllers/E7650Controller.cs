/*
 * Drives a two-axis robot through two IMS serial controllers, one for X and one for Y, and exposes
 * their positions and inputs as properties; Z position, gripper and sample sensing are read from
 * inputs on those same two controllers. A 100 ms timer started by Start calls CommunicateIMS,
 * which polls both axes every fifth tick or, while IsZMoving is set, only sends ExM1 to Y on
 * alternate ticks. Property changes raised by either axis controller become Prism events on the
 * shared EventAggregator, and Refresh republishes all of them at once. Tray and fixed positions
 * are rebuilt from the configuration whenever it changes, with custom fixed positions from the
 * view model written over matching entries. Dispose detaches the axis handlers and stops and
 * disposes the timer.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Collections.Specialized;
using Belrador.IMS.Controllers;
using Belrador.Instruments.AutoSamplers.E7650.Directories;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models;

using IMSControllerEvents = Belrador.IMS.Events;
using IMSWriteCommands = Belrador.IMS.Enums.IMSCommands;
using InstrumentType = Belrador.IMS.Enums.InstrumentType;

using Position = Belrador.Instruments.AutoSamplers.E7650.Models.Trays.Position;
using Belrador.Instruments.AutoSamplers.E7650.Events;

using System.Threading;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.E7650.Controllers
{
  public abstract class E7650Controller : MultiUnicardController
  {
    private AutoResetEvent _AutoEvent;

    private IMSController _IMSControllerX;
    private IMSController _IMSControllerY;

    /// <summary>
    /// Selects the polling pattern in CommunicateIMS; it changes only through the IsZMoving setter.
    /// </summary>
    bool _IsZMoving = false;
    /// <summary>
    /// Starts at 5 so the very first tick already reaches the threshold: the count becomes 6, is
    /// reset to 0 and both axes are polled at once.
    /// </summary>
    int _Mastercount = 5;
    private string _RobotErrorMessage;
    /// <summary>
    /// Created by StartIMS and null until then, which is why Stop and Dispose check it.
    /// </summary>
    Timer _Tmr;                              // Timer controler
    private readonly FixedPositionsViewModel _FixedPositionsViewModel;


    public E7650Controller(IEventAggregator eventAggregator, byte xAxisComport, byte yAxisComport, IConfiguration configuration, FixedPositionsViewModel fixedPositionsViewModel)
      : base(eventAggregator)
    {
      // Runs before any other setup, so the folders under Paths.Current exist before the
      // controllers and positions are built.
      Paths.Current.CreateDirectories();

      // X and Y each get their own IMSController on the given COM port; Z has none and is read
      // through the Y controller's inputs.
      _IMSControllerX = new IMSController(eventAggregator, InstrumentType.E7650, xAxisComport, "");
      _IMSControllerY = new IMSController(eventAggregator, InstrumentType.E7650, yAxisComport, "");

      _IMSControllerX.PropertyChanged += IMSControllerX_PropertyChanged;
      _IMSControllerY.PropertyChanged += IMSControllerY_PropertyChanged;

      // Created before the configuration and view-model handlers are attached, since each of those
      // handlers writes into Positions.
      Positions = new Positions();
      Locations = new Locations(this);

      // Stored before UpdateTrayPositions, which reads its tray, fixed and oven settings.
      Configuration = configuration;
      Configuration.PropertyChanged += Configuration_PropertyChanged;

      _FixedPositionsViewModel = fixedPositionsViewModel;
      _FixedPositionsViewModel.CustomPositions.CollectionChanged += CustomPositions_CollectionChanged;

      // Created with this controller and then handed to the view model, so both work with the same
      // instance.
      RobotCommands = new RobotCommands(this);
      _FixedPositionsViewModel.SetRobotCommands(RobotCommands);

      _RobotErrorMessage = string.Empty;
      // Tray positions are laid down first and custom fixed positions second, so the custom
      // entries overwrite matching tray entries rather than the reverse.
      UpdateTrayPositions();
      UpdateCustomFixedPositions();
    }

    private void CustomPositions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      UpdateCustomFixedPositions();
    }

    /// <summary>
    /// Writes each custom fixed position into Positions at the index of the entry with the same
    /// Tray and Name, keeping list order. Custom positions with no match are skipped, not added. If
    /// Positions holds duplicates, FindIndex finds only the first, so only that one is replaced.
    /// </summary>
    private void UpdateCustomFixedPositions()
    {
      var customPositions = _FixedPositionsViewModel.CustomPositions;

      foreach (var position in customPositions)
      {
        var index = Positions.ToList().FindIndex( x => x.Tray == position.Tray && x.Name == position.Name );

        if(index < 0)
        {
          continue;
        }

        Positions.RemoveAt(index);
        Positions.Insert(index, position);
      }
    }

    /// <summary>
    /// Routes a configuration change to the matching Positions setter by property name; other names
    /// are ignored. After the fixed C or D flag changes, custom fixed positions are applied again
    /// so the matching entries in Positions are the custom ones.
    /// </summary>
    void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if(e.PropertyName == "TrayA")
      {
        Positions.SetTrayA(this.Configuration.TrayA);
      }
      else if(e.PropertyName == "TrayB")
      {
        Positions.SetTrayB(this.Configuration.TrayB);
      }
      else if(e.PropertyName == "IsFixedCEnabled")
      {
        Positions.SetIsFixedCEnabled(this.Configuration.IsFixedCEnabled);
        UpdateCustomFixedPositions();
      }
      else if(e.PropertyName == "IsFixedDEnabled")
      {
        Positions.SetIsFixedDEnabled(this.Configuration.IsFixedDEnabled);
        UpdateCustomFixedPositions();
      }
      else if(e.PropertyName == "OvenType")
      {
        // Oven positions are on for any oven type other than Disabled, so Mixing and Standard both
        // enable them.
        Positions.SetOvenPositions(this.Configuration.OvenType != OvenTypes.Disabled);
      }
    }

    /// <summary>
    /// Sends ExM1 to both axes; CommunicateIMS sends it to Y alone while Z is moving.
    /// </summary>
    internal void SendExM1()
    {
      _IMSControllerX.SendExM1();
      _IMSControllerY.SendExM1();
    }

    /// <summary>
    /// Passes the command and its parameter string to the X controller only; YWriteCommand does the
    /// same for Y.
    /// </summary>
    internal void XWriteCommand(IMSWriteCommands iMSCommands, string p)
    {
      _IMSControllerX.WriteCommand(iMSCommands, p);
    }

    internal void YWriteCommand(IMSWriteCommands iMSCommands, string p)
    {
      _IMSControllerY.WriteCommand(iMSCommands, p);
    }

    #region Public Properties

    /// <summary>
    /// Builds a new list on every read: the items from Comports.GetComportItems plus IMSX and IMSY
    /// entries carrying the two axis COM ports.
    /// </summary>
    public IComports E7650Comports
    {
      get { return GetComports(); }
    }

    public IConfiguration Configuration { get; private set; }

    /// <summary>
    /// Input I2 of the X controller; the Y controller's I2 is read as IsGripperRaised, so the same
    /// input name means different things on each axis.
    /// </summary>
    public bool IsGripperEnabled
    {
      get { return _IMSControllerX.I2; } 
    }

    public bool IsGripperRaised
    {
      get { return _IMSControllerY.I2; }
    }
    public bool IsSampleDetected
    {
      get { return _IMSControllerY.I11; }
    }

    public bool IsXMoving
    {
      get { return _IMSControllerX.IsMoving; }
    }

    public bool IsYMoving
    {
      get { return _IMSControllerY.IsMoving; }
    }

    /// <summary>
    /// Set by outside code and used by CommunicateIMS to switch between full polling and ExM1-only.
    /// The event is published only on a real change and only when an aggregator exists.
    /// </summary>
    public bool IsZMoving
    {
      get { return _IsZMoving; }
      set
      {
        if (_IsZMoving != value)
        {
          _IsZMoving = value;

          if (EventAggregator != null)
            EventAggregator.GetEvent<IMSControllerEvents.IsZMovingEvent>().Publish(new IMSControllerEvents.IsMovingEventArgs(IsZMoving, "IsZMoving", null));
        }
      }
    }

    private IComports GetComports()
    {
      Comports comports = new Comports(Comports.GetComportItems());

      comports.AddComportItem(new ComportItem("IMSX", 0, this._IMSControllerX.Comport));
      comports.AddComportItem(new ComportItem("IMSY", 0, this._IMSControllerY.Comport));

      return comports;
    }

    public Locations Locations { get; private set; }
    public Positions Positions { get; private set; }


    public RobotCommands RobotCommands { get; private set; }

    /// <summary>
    /// Publishes RobotErrorEvent only on a real change, so setting the same message twice raises a
    /// single event.
    /// </summary>
    public string RobotErrorMessage
    {
      get
      {
        return _RobotErrorMessage;
      }
      set
      {
        if (_RobotErrorMessage != value)
        {
          _RobotErrorMessage = value;

          if (EventAggregator != null)
            EventAggregator.GetEvent<RobotErrorEvent>().Publish(new RobotErrorEventArgs(value, null));

        }
      }
    }

    public int XPosition
    {
      get { return _IMSControllerX.Position; }
    }

    public int YPosition
    {
      get { return _IMSControllerY.Position; }
    }

    /// <summary>
    /// Z has no controller of its own; its position is input I5 of the Y controller, and a Y change
    /// to I5 publishes ZPositionChangedEvent.
    /// </summary>
    public int ZPosition
    {
      get { return _IMSControllerY.I5; }
    }

    #endregion

    #region Protected Methods

    #region IMS

    /// <summary>
    /// Runs on every timer tick. When Z is not moving, counts 1 to 4 do nothing; at 5 the count
    /// resets to 0 and both axes Communicate, so each axis is polled every fifth tick, about every
    /// 500 ms. When Z is moving, no Communicate happens: counts 1, 3, 5 and 7 send ExM1 to Y, even
    /// counts do nothing and 9 resets to 0, so each nine-tick cycle sends four ExM1. Any count
    /// above 9 in the moving branch is also reset to 0.
    /// </summary>
    protected virtual void CommunicateIMS()
    {
      _Mastercount++;

      if(!IsZMoving & _Mastercount < 5)
      {
        // Not moving in Z and not yet at the slower count, nothing to do
        return;
      }
      else if(!IsZMoving & _Mastercount >= 5)
      {
         _Mastercount = 0;                   // Reset counter

        // We are not moving in Z and we have reached the slower count, communicate with both axes
        _IMSControllerX.Communicate();
        _IMSControllerY.Communicate();
      }
      else 
      {
        // We are moving in z and waiting for busy loops
        if(IsZMoving & _Mastercount == 0)
        {
          return;
        }
        else if(IsZMoving & _Mastercount == 1)
        {
          // SendExM1 on the first count
          _IMSControllerY.SendExM1();
        }
        else if(IsZMoving & _Mastercount == 2)
        {
          return;
        }
        else if(IsZMoving & _Mastercount == 3)
        {
          // SendExM1 on the third count
          _IMSControllerY.SendExM1();
        }
        else if(IsZMoving & _Mastercount == 4)
        {
          return;
        }
        else if(IsZMoving & _Mastercount == 5)
        {
          // SendExM1 on the fifth count
          _IMSControllerY.SendExM1();
        }
        else if(IsZMoving & _Mastercount == 6)
        {
          return;
        }
        else if(IsZMoving & _Mastercount == 7)
        {
          // SendExM1 on the 7th count
          _IMSControllerY.SendExM1();
        }
        else if(IsZMoving & _Mastercount == 8)
        {
          return;
        }
        else if(IsZMoving & _Mastercount == 9)
        {
          // Nothing is sent on 9; the next tick brings the count back to 1.
          _Mastercount = 0;                   // Reset counter
        }
        else
        {
          if (_Mastercount >= 5)
            _Mastercount = 0;                   // Reset counter
        }
      }
    }

    /// <summary>
    /// Starting the controller also starts the IMS timer, after the base startup has run.
    /// </summary>
    protected override void Start()                  // Main entry when a Timer is used
    {
      base.Start();
      StartIMS();
    }

    protected void StartIMS()
    {
      _AutoEvent = new AutoResetEvent(false);                                    // Create the AutoResetEvent and set signal to false 
      // A due time of 0 runs the first tick at once; later ticks follow every 100 ms on
      // thread-pool threads.
      _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 100);
    }

    /// <summary>
    /// Disables the timer without disposing it; Dispose calls this first and then disposes the
    /// timer.
    /// </summary>
    protected void Stop()
    {
      if (_Tmr != null) _Tmr.Change(-1, -1);                              // to stop the time we change the value to -1, this overrules the time setting
    }
    /// <summary>
    /// Maps X property changes to events: Position, I2 and IsMoving each publish one event carrying
    /// the current value. Other names are ignored, and nothing is published when there is no
    /// aggregator.
    /// </summary>
    void IMSControllerX_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (EventAggregator == null)
        return;

      if (e.PropertyName == "Position")
        EventAggregator.GetEvent<IMSControllerEvents.XPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(XPosition, "XPosition", null));
      else if(e.PropertyName == "I2")
        EventAggregator.GetEvent<IMSControllerEvents.IsGripperDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsGripperEnabled, "IsGripperEnabled", null));
      else if(e.PropertyName == "IsMoving")
        EventAggregator.GetEvent<IMSControllerEvents.IsXMovingEvent>().Publish(new Belrador.IMS.Events.IsMovingEventArgs(IsXMoving, "IsXMoving", null));
    }

    /// <summary>
    /// Same mapping for Y, which also carries Z and the sample sensor: I5 becomes
    /// ZPositionChangedEvent and I11 becomes the sample-detected event.
    /// </summary>
    void IMSControllerY_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (EventAggregator == null)
        return;

      if (e.PropertyName == "Position")
        EventAggregator.GetEvent<IMSControllerEvents.YPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(YPosition, "YPosition", null));
      else if (e.PropertyName == "I2")
        EventAggregator.GetEvent<IMSControllerEvents.IsUpDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsGripperRaised, "IsGripperRaised", null));
      else if (e.PropertyName == "I11")
        EventAggregator.GetEvent<IMSControllerEvents.IsSampleDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsSampleDetected, "IsSampleDetected", null));
      else if (e.PropertyName == "IsMoving")
        EventAggregator.GetEvent<IMSControllerEvents.IsYMovingEvent>().Publish(new Belrador.IMS.Events.IsMovingEventArgs(IsYMoving, "IsYMoving", null));
      else if (e.PropertyName == "I5")
        EventAggregator.GetEvent<IMSControllerEvents.ZPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(ZPosition, "ZPosition", null));
    }

    /// <summary>
    /// Publishes all eight current axis values whether or not they changed, so subscribers can
    /// catch up without waiting for a change.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();

      if (EventAggregator == null)
        return;

      this.EventAggregator.GetEvent<IMSControllerEvents.XPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(XPosition, "XPosition", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.IsGripperDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsGripperEnabled, "IsGripperEnabled", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.IsXMovingEvent>().Publish(new Belrador.IMS.Events.IsMovingEventArgs(IsXMoving, "IsXMoving", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.YPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(YPosition, "YPosition", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.IsUpDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsGripperRaised, "IsGripperRaised", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.IsSampleDetectedEvent>().Publish(new IMSControllerEvents.IsDetectedEventArgs(IsSampleDetected, "IsSampleDetected", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.IsYMovingEvent>().Publish(new Belrador.IMS.Events.IsMovingEventArgs(IsYMoving, "IsYMoving", null));
      this.EventAggregator.GetEvent<IMSControllerEvents.ZPositionChangedEvent>().Publish(new IMSControllerEvents.PositionChangedEventArgs(ZPosition, "ZPosition", null));
    }

    bool _Working = false;
    /// <summary>
    /// Timer callback. System.Threading.Timer does not wait for a callback to finish, so a tick
    /// that arrives while CommunicateIMS is still running is dropped rather than queued.
    /// </summary>
    private void MainRunTime(object state)
    {                                               // _AutoEvent was passed to our Timer
      AutoResetEvent autoEvent = (AutoResetEvent)state;  // and is received here as a state

      if (_Working)
      {
        Debug.WriteLine("Recursion IMS");           //Ensure we dont get recursive calls
        return;
      }

      _Working = true;
      CommunicateIMS();
      _Working = false;
    }
    #endregion

    #endregion

    #region Private Methods

    /// <summary>
    /// Pushes every tray, fixed-position and oven setting from Configuration into Positions at
    /// once; Configuration_PropertyChanged later applies the same setters one at a time.
    /// </summary>
    private void UpdateTrayPositions()
    {
      Positions.SetTrayA(Configuration.TrayA);
      Positions.SetTrayB(Configuration.TrayB);
      Positions.SetIsFixedCEnabled(Configuration.IsFixedCEnabled);
      Positions.SetIsFixedDEnabled(Configuration.IsFixedDEnabled);
      Positions.SetOvenPositions(Configuration.OvenType != OvenTypes.Disabled);
    }

    #endregion

    #region disposal
    private bool _Disposed;

    /// <summary>
    /// Detaches the axis handlers and stops and disposes the timer only on the first explicit
    /// dispose; base.Dispose runs on every call, including repeated ones.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!_Disposed)
      {
        if (disposing)
        {
          if (_IMSControllerX != null)
            _IMSControllerX.PropertyChanged -= IMSControllerX_PropertyChanged;

          if (_IMSControllerY != null)
            _IMSControllerY.PropertyChanged -= IMSControllerY_PropertyChanged;

          Stop();

          if (_Tmr != null)
            _Tmr.Dispose();
        }

        _Disposed = true;
      }

      base.Dispose(disposing);
    }

    #endregion
  }
}
