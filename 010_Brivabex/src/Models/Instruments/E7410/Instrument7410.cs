/*
 * Drives a single-axis robot with a gripper over an IMS motor controller on a serial port. A 500
 * ms timer reads whatever the port has buffered into XModel and then sends a status request. So
 * XModel's string fields (P, IL, MV and others) always hold the last reported state. The position
 * and gripper properties parse those fields on every read. Move, home and gripper methods write
 * commands through X_WriteCommand and then block the calling thread, sleeping and re-reading those
 * properties until the state they expect appears. When they give up they throw.
 */
using Belrador.Common.Functions.Mathematics;
using Belrador.Ftdi;
using Belrador.IMS.Enums;
using Belrador.IMS.Models;
using Belrador.IMS.Protocols;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Prism.Mvvm;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Brivabex.Models.Instruments.E7410
{
    internal sealed class Instrument7410 : BindableBase
    {
        #region Delegates

        /// <summary>
        /// Signature of CommunicationError; callerMemberName is the name of the method that called
        /// RaiseCommunicationError.
        /// </summary>
        public delegate void CommunicationErrorHandler(object sender, string callerMemberName, Exception ex);

        #endregion Delegates

        #region Events

        public event CommunicationErrorHandler CommunicationError;

        #endregion Events

        #region Properties

        public bool IsCommunicating
        {
            // Stays false when the instance was built disabled, because no port object is created
            // then.
            get { return(_XSP == null)? false : _XSP.IsCommunicating; }
        }

        /// <summary>
        /// Parses XModel.IL as a byte and reports raised when bit 1 (value 2) is clear. BitArray
        /// indexes from the least significant bit. IL "5" (binary 101) has bit 1 clear, so this
        /// returns true. IL "2" returns false. Text that does not parse also returns false.
        /// </summary>
        public bool IsGripperRaised
        {
            get
            {
                byte b = 0;

                bool x = Byte.TryParse(XModel.IL, out b);

                if (x)
                {
                    var bit = new BitArray(new byte[] { b });

                    // A BitArray built from one byte always has 8 bits, so bit 1 is present.
                    if (bit.Count > 1)
                    {
                        return !bit[1];
                    }
                }

                return false;
            }
        }

        public bool IsPolling
        {
            get;
            set;
        }

        /// <summary>
        /// True within ±25 steps of 0. Because XPosition falls back to 0, an empty or unparsable
        /// position also reads as home.
        /// </summary>
        public bool IsHome
        {
            get => BetweenWindow(0);
        }

        public bool IsMoving
        {
            get => XModel.IsMoving;
        }

        public bool IsStalled
        {
            get => XModel.IsStalled;
        }

        public bool IsP1
        {
            get => BetweenWindow(P1);
        }

        public bool IsP10
        {
            get => BetweenWindow(P10);
        }

        public bool IsP2
        {
            get => BetweenWindow(P2);
        }

        public bool IsP3
        {
            get => BetweenWindow(P3);
        }

        public bool IsP4
        {
            get => BetweenWindow(P4);
        }

        public bool IsP5
        {
            get => BetweenWindow(P5);
        }

        public bool IsP6
        {
            get => BetweenWindow(P6);
        }

        public bool IsP7
        {
            get => BetweenWindow(P7);
        }

        public bool IsP8
        {
            get => BetweenWindow(P8);
        }

        public bool IsP9
        {
            get => BetweenWindow(P9);
        }

        /// <summary>
        /// Checks the windows in order and returns the first match, or 0 if none matches. The P
        /// constants are 3020 steps apart and each window is only ±25, so at most one can match.
        /// </summary>
        public int Position
        {
            get
            {
                if (IsP1)
                    return 1;
                else if (IsP2)
                    return 2;
                else if (IsP3)
                    return 3;
                else if (IsP4)
                    return 4;
                else if (IsP5)
                    return 5;
                else if (IsP6)
                    return 6;
                else if (IsP7)
                    return 7;
                else if (IsP8)
                    return 8;
                else if (IsP9)
                    return 9;
                else if (IsP10)
                    return 10;

                return 0;
            }
        }

        public string RobotErrorMessage
        {
            get { return _RobotErrorMessage; }
            set { SetProperty(ref _RobotErrorMessage, value); }
        }

        /// <summary>
        /// Value sent by SendRunCurrents as the CC argument; Initialize sets it to 100 before
        /// sending.
        /// </summary>
        public byte RunCurrentX { get; set; }

        /// <summary>
        /// Created by InitializeIMSModel; its property changes are forwarded under this object's
        /// property names by XModel_PropertyChanged.
        /// </summary>
        public IMSModel XModel { get; private set; }

        /// <summary>
        /// Last reported step position parsed from XModel.P; null, empty or non-integer text yields
        /// 0.
        /// </summary>
        public int XPosition
        {
            get
            {
                if (String.IsNullOrEmpty(XModel.P))
                    return 0;

                int result;

                if (int.TryParse(XModel.P, out result))
                    return result;
                else
                    return 0;
            }
        }

        #endregion Properties

        #region Methods

        public void ClearStalls()
        {
            X_WriteCommand(IMSCommands.AC, "0");
        }

        /// <summary>
        /// Requires a live port, or it throws. It raises the gripper first, which itself throws
        /// after 10 s without confirmation. Then it runs SendHome, with one more attempt if that
        /// returns false, and throws if the second attempt also returns false.
        /// </summary>
        public bool HomeExecute()
        {
            if (IsCommunicating)
            {
                RobotErrorMessage = "";

                bool success1 = RaiseGripper();

                bool z;

                z = SendHome();
                if (z)
                {
                    return z;
                }
                else
                {
                    z = SendHome();
                    if (z)
                    {
                        return z;
                    }
                    else
                    {
                        throw new Exception("Homing Failed.");
                    }
                }
            }
            else
            {
                throw new Exception("Not Communicating");
            }
        }

        public bool LowerGripper()
        {
            X_WriteCommand(IMSCommands.CB, "1");

            return true;
        }

        /// <summary>
        /// Move Robot to absolute steps from home.
        /// </summary>
        public bool MoveAbsolute(int position)
        {
            var range = new Belrador.Common.Functions.Mathematics.Range(position - 50, position + 50);

            if (range.ContainsValue(Convert.ToDouble(XPosition), true))
            {
                return true;
            }

            bool success = RaiseGripper();

            if (success)
            {
                Thread.Sleep(250);

                X_WriteCommand(IMSCommands.MA, position.ToString());

                // XWrite marks motion locally only for MR commands. After MA, IsMoving turns true
                // only once a polled status reply reports motion. This pause, and the second wait
                // loop, give that reply time to arrive before a false IsMoving is trusted.
                Thread.Sleep(1000);

                while (IsMoving)
                {
                    Debug.WriteLine($"{DateTime.Now.ToString()} waiting x");
                    Thread.Sleep(250);
                }

                Thread.Sleep(1000);

                while (IsMoving)
                {
                    Debug.WriteLine($"{DateTime.Now.ToString()} waiting x");
                    Thread.Sleep(250);
                }

                if (BetweenWindow(position))
                {
                    return true;
                }
                else
                {
                    throw new Exception("7410 did not reach position");
                }
            }

            return success;
        }

        /// <summary>
        /// Move the Robot Relative to last movement
        /// </summary>
        public void MoveRelative(int steps)
        {
            X_WriteCommand(IMSCommands.MR, steps.ToString());
        }

        /// <summary>
        /// Move Robot to Relative Steps from last move.
        /// </summary>
        public bool MoveRelative(string steps)
        {
            bool success = RaiseGripper();

            if (success)
            {
                Thread.Sleep(250);

                X_WriteCommand(IMSCommands.MR, steps);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps the position keys to step constants and delegates to MoveAbsolute. Keys are
        /// case-sensitive strings, so "he" is unknown. Any unknown key throws.
        /// </summary>
        public bool MoveToPosition(string position)
        {
            switch(position)
            {
                case "1":
                    return MoveAbsolute(P1);

                case "2":
                    return MoveAbsolute(P2);

                case "3":
                    return MoveAbsolute(P3);

                case "4":
                    return MoveAbsolute(P4);

                case "5":
                    return MoveAbsolute(P5);

                case "6":
                    return MoveAbsolute(P6);

                case "7":
                    return MoveAbsolute(P7);

                case "8":
                    return MoveAbsolute(P8);

                case "9":
                    return MoveAbsolute(P9);

                case "10":
                    return MoveAbsolute(P10);

                case "He":
                    return MoveAbsolute(HE);

                case "IS":
                    return MoveAbsolute(IS);

                case "A1":
                    return MoveAbsolute(A1);

                case "A2":
                    return MoveAbsolute(A2);

                case "CA":
                    return MoveAbsolute(CA);

                default:
                    throw new Exception("Unknown Position");
            }
        }

        /// <summary>
        /// Sends CB "0" and then checks IsGripperRaised every 100 ms. It returns true as soon as
        /// the gripper reads raised, or throws after 10 s. Confirmation depends on the timer's
        /// status polling refreshing XModel.IL while this loop blocks.
        /// </summary>
        public bool RaiseGripper()
        {
            DateTime start = DateTime.Now;

            X_WriteCommand(IMSCommands.CB, "0");

            while (true)
            {
                if (IsGripperRaised)
                {
                    return true;
                }
                else
                {
                    if(DateTime.Now.Subtract(start).TotalSeconds > 10)
                        throw new Exception("Raise Gripper TimeOut");

                    Thread.Sleep(100);
                    continue;
                }
            }
        }

        public void SendRunCurrents() //send run current to IMS X motor
        {
            X_WriteCommand(IMSCommands.CC, RunCurrentX.ToString());
        }

        /// <summary>
        /// Clears IsPolling around the write and a 50 ms pause, so a timer tick that runs during
        /// this window skips its status request. Exceptions from converting or writing are logged
        /// and swallowed, so callers never learn that a write failed.
        /// </summary>
        public void X_WriteCommand(IMSCommands command, string value)
        {
            IsPolling = false;

            try
            {
                if (_XSP.IsOpen)
                    XWrite(XModel.ConvertToBuffer(command, value, true));
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            Thread.Sleep(50);

            IsPolling = true;
        }

        /// <summary>
        /// Same as the string overload, but sends the name of the enum member as the command
        /// argument.
        /// </summary>
        public void X_WriteCommand(IMSCommands command, IMSCommands value)
        {
            IsPolling = false;

            try
            {
                if (_XSP.IsOpen)
                    XWrite(XModel.ConvertToBuffer(command, Enum.GetName(typeof(IMSCommands), value), true));
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            Thread.Sleep(50);

            IsPolling = true;
        }

        private void Header()
        {
            // Sent once by Initialize after the run current.
            X_WriteCommand(IMSCommands.ECHO, "0, 0, 0");
        }

        /// <summary>
        /// Inclusive ±25-step tolerance: for x = 22952 (P2) it accepts 22927 through 22977.
        /// </summary>
        private bool BetweenWindow(int x)
        {
            byte window = 25;

            if (XPosition >= (x - window) && XPosition <= (x + window))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// One poll cycle, run from the timer. It first feeds any pending bytes to XModel.Process,
        /// and only then requests fresh status. A reply therefore arrives for a later tick to read.
        /// </summary>
        private void Communicate()
        {
            if (_XSP.IsOpen && _XSP.BytesToRead > 0)
            {
                string buffer = _XSP.ReadExisting;
                XModel.Process(buffer, false);
            }

            if (_XSP.IsOpen)
            {
                if (IsPolling)
                {
                    X_WriteCommand(IMSCommands.STATUS, "M1");
                }
                else
                {
                    Debug.WriteLine($"waiting a poll cycle");
                }
            }
        }

        /// <summary>
        /// Creates the event for the timer state. A disabled instance gets only a model, with no
        /// port and no timer. Otherwise it picks the given COM port, or looks up the FTDI channel A
        /// port registered for "7410". The model is created before the timer starts, because each
        /// tick reads XModel. The run current and the ECHO header go out last.
        /// </summary>
        private void Initialize(byte imsComport = 0)
        {
            _AutoEvent = new AutoResetEvent(false);

            if (_isDisabled)
            {
                InitializeIMSModel();
            }
            else
            {
                if(imsComport > 0)
                {
                    _XSP = new MForce(imsComport);
                }
                else
                {
                    _XSP = new MForce(BelradorFtdi.GetPortFor("7410", FtdiChannel.ChannelA));
                }

                InitializeIMSModel();

                InitializeTimer();

                RunCurrentX = 100;
                SendRunCurrents();

                Header();
            }
        }

        private void InitializeIMSModel()
        {
            XModel = new IMSModel();

            XModel.PropertyChanged += XModel_PropertyChanged;
        }

        private void InitializeTimer()
        {
            IsPolling = true;

            // First tick fires immediately, then every 500 ms.
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 500);
        }

        /// <summary>
        /// _Working makes a tick return immediately while a previous tick is still inside
        /// Communicate. On any exception the timer is stopped for good and CommunicationError is
        /// raised. Because of CallerMemberName, it reports "MainRunTime" as the caller.
        /// </summary>
        private void MainRunTime(Object stateInfo)
        {
            AutoResetEvent event_stateInfo = (AutoResetEvent)stateInfo;

            if (_Working)
                return;

            _Working = true;

            try
            {
                Communicate();
            }
            catch(Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");

                if (_Tmr != null)
                    _Tmr.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

                RaiseCommunicationError(ex);
            }

            _Working = false;
        }

        private void RaiseCommunicationError(Exception ex, [CallerMemberName] string callerMemberName = "")
        {
            Debug.WriteLine($"{callerMemberName} Error: {ex.Message}");

            CommunicationError?.Invoke(this, callerMemberName, ex);
        }

        /// <summary>
        /// Records the start position and sends AC 0, HC 3000 and HM 1. It then waits until motion
        /// stops. If the position did not increase and ended at 500 or below, it sends DI 0. If it
        /// did not increase but stopped above 500, it throws. Example: 20000 to 12 sends DI 0,
        /// while 20000 to 800 throws. If the position increased, it only logs. It finishes by
        /// setting HC to 10000, and it returns true whenever it does not throw.
        /// </summary>
        private bool SendHome()
        {
            // Initialize Locals

            Thread.Sleep(1000);

            var priorX = XPosition;

            X_WriteCommand(IMSCommands.AC, Convert.ToString(0));

            Thread.Sleep(50);

            X_WriteCommand(IMSCommands.HC, Convert.ToString(3000));

            Thread.Sleep(50);

            X_WriteCommand(IMSCommands.HM, Convert.ToString(1));

            Thread.Sleep(1000);

            while (IsMoving)
            {
                Console.WriteLine($"{DateTime.Now.ToString()} waiting x");
                Thread.Sleep(250);
            }

            Thread.Sleep(1000);

            while (IsMoving)
            {
                Console.WriteLine($"{DateTime.Now.ToString()} waiting x");
                Thread.Sleep(250);
            }

            Thread.Sleep(1000);

            // Finish up

            if (XPosition <= priorX)
            {
                if (XPosition <= 500)
                {
                    X_WriteCommand(IMSCommands.DI, Convert.ToString(0));
                }
                else
                {
                    throw new Exception("Stall on X?");
                }
            }
            else
            {
                Debug.WriteLine("7410 didnt move");
            }

            Thread.Sleep(50);

            X_WriteCommand(IMSCommands.HC, Convert.ToString(10000));

            return true;
        }

        /// <summary>
        /// Forwards model changes under this class's names: P becomes XPosition, and both IL and I2
        /// become IsGripperRaised. MV and IsMoving both become IsMoving.
        /// </summary>
        private void XModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "P")
            {
                RaisePropertyChanged("XPosition");
            }
            else if (e.PropertyName == "IsStalled")
            {
                RaisePropertyChanged("IsStalled");
            }
            else if (e.PropertyName == "IL")
            {
                RaisePropertyChanged("IsGripperRaised");
            }
            else if (e.PropertyName == "I2")
            {
                RaisePropertyChanged("IsGripperRaised");
            }
            else if (e.PropertyName == "IsMoving" || e.PropertyName == "MV")
            {
                RaisePropertyChanged("IsMoving");
            }
        }

        /// <summary>
        /// Sets XModel.IsMoving to true for any command text containing "MR". IsMoving then reads
        /// true before the controller reports motion. Write errors are logged and swallowed.
        /// </summary>
        private void XWrite(string command)
        {
            try
            {
                if (_XSP.IsOpen)
                {
                    if (command.Contains("MR"))
                        XModel.IsMoving = true;

                    _XSP.Write(command);
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        private void XWrite(byte[] buffer)
        {
            try
            {
                if(_XSP.IsOpen)
                {
                    // Decodes the buffer as ASCII only to look for "MR", the same rule as the
                    // string overload.
                    if (System.Text.Encoding.ASCII.GetString(buffer).Contains("MR"))
                        XModel.IsMoving = true;

                    _XSP.Write(buffer);
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }


        #endregion Methods
        #region Fields

        /// <summary>
        /// Absolute step targets for MoveToPosition; P1 through P10 are evenly spaced 3020 steps
        /// apart.
        /// </summary>
        private const int P1 = 19932;
        private const int P2 = 22952;
        private const int P3 = 25972;
        private const int P4 = 28992;
        private const int P5 = 32012;
        private const int P6 = 35032;
        private const int P7 = 38052;
        private const int P8 = 41072;
        private const int P9 = 44092;
        private const int P10 = 47112;

        private const int HE = 1;
        private const int IS = 4000;
        private const int A1 = 8000;
        private const int A2 = 12000;
        private const int CA = 5950;

        private AutoResetEvent _AutoEvent;
        private readonly bool _isDisabled;
        private string _RobotErrorMessage;
        private Timer _Tmr;
        /// <summary>
        /// Re-entry flag for MainRunTime; it is set and cleared only there.
        /// </summary>
        private bool _Working;
        private MForce _XSP;

        #endregion Fields
        #region Constructors

        public Instrument7410()
        {
            _isDisabled = false;

            Initialize();
        }

        public Instrument7410(byte imsComport)
        {
            _isDisabled = false;

            Initialize(imsComport);
        }

        /// <summary>
        /// With isDisabled true, no port or timer is created and IsCommunicating stays false.
        /// </summary>
        public Instrument7410(bool isDisabled)
        {
            _isDisabled = isDisabled;

            Initialize();
        }

        #endregion Constructors
    }
}
