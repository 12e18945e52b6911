/*
 * Gives robot command classes a thin layer over an E7650Controller. Every property reads
 * controller state or its Locations and Positions, and the write methods forward axis commands
 * unchanged. The controller passed in is the only state shared with other code; only the two
 * setpoints are held here, and only derived classes set them. Derived classes combine
 * SendLinkActive with the moving and raised flags to wait on the hardware.
 */
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.IMS.Enums;

namespace Belrador.Instruments.AutoSamplers.E7650.Controllers
{
    public abstract class RobotCommandsBase {
        /// <summary>
        /// The single controller every member delegates to, set once in the constructor.
        /// </summary>
        private E7650Controller _E7650Controller;

        public RobotCommandsBase(E7650Controller e7650Controller ) {
            this._E7650Controller = e7650Controller;
        }

        public int ZPosition {
            get {
                return this._E7650Controller.ZPosition;
            }
        }

        /// <summary>
        /// Last commanded X target in motor steps; it is stored here, not read back from the axis.
        /// </summary>
        public int XSetpoint {
            get;
            protected set;
        }

        public int YSetpoint {
            get;
            protected set;
        }

        /// <summary>
        /// Clamps the requested run current into 0 to 100 before sending it to X: 150 becomes 100,
        /// -5 becomes 0, and 40 passes unchanged.
        /// </summary>
        public void SetXAxisRunCurrent( int value) {
            int iValue = value;
            if (iValue>= 100) {
                iValue = 100;
            }
            else if (iValue<= 0) {
                iValue= 0;
            }
            this.XWriteCommand(IMSCommands.MotorRunCurrent, iValue.ToString());
        }

        /// <summary>
        /// Same clamping, sent to the Y axis.
        /// </summary>
        public void SetYAxisRunCurrent(int value) {
            int iValue = value;
            if (iValue >= 100) {
                iValue = 100;
            }
            else if (iValue <= 0) {
                iValue = 0;
            }
            this.YWriteCommand(IMSCommands.MotorRunCurrent, iValue.ToString());
        }

        protected IConfiguration Configuration {
            get {
                return _E7650Controller.Configuration;
            }
        }

        protected bool IsC {
            get {
                return _E7650Controller.Locations.IsC;
            }
        }

        protected bool IsCommunicating {
            get {
                return _E7650Controller.IsCommunicating;
            }
        }

        protected bool IsD {
            get {
                return _E7650Controller.Locations.IsD;
            }
        }

        protected bool IsGripperEnabled {
            get {
                return _E7650Controller.IsGripperEnabled;
            }
        }

        public bool IsGripperRaised {
            get {
                return _E7650Controller.IsGripperRaised;
            }
        }

        protected bool IsHome {
            get {
                return _E7650Controller.Locations.IsHome;
            }
        }

        protected bool IsO1 {
            get {
                return _E7650Controller.Locations.IsO1;
            }
        }

        protected bool IsO2 {
            get {
                return _E7650Controller.Locations.IsO2;
            }
        }

        protected bool IsTrayAGlassContainer {
            get {
                return _E7650Controller.Positions.IsTrayAGlassContainer;
            }
        }

        protected bool IsTrayBGlassContainer {
            get {
                return _E7650Controller.Positions.IsTrayBGlassContainer;
            }
        }

        /// <summary>
        /// True for Standard and Mixing ovens; Disabled counts as no oven, which turns off the O4
        /// detours in GotoPosition.
        /// </summary>
        protected bool IsOvenInstalled {
            get {
                if (this.Configuration.OvenType == Enums.OvenTypes.Standard) {
                    return true;
                }
                if (this.Configuration.OvenType == Enums.OvenTypes.Mixing) {
                    return true;
                }
                return false;
            }
        }

        public bool IsSampleDetected {
            get {
                return _E7650Controller.IsSampleDetected;
            }
        }

        protected bool IsXMoving {
            get {
                return _E7650Controller.IsXMoving;
            }
        }

        protected bool IsYMoving {
            get {
                return _E7650Controller.IsYMoving;
            }
        }

        /// <summary>
        /// Reads and writes the controller's IsZMoving flag, so a value set here is seen by every
        /// other user of the same controller.
        /// </summary>
        protected bool IsZinMotion {
            get {
                return _E7650Controller.IsZMoving;
            }
            set {
                this._E7650Controller.IsZMoving = value;
            }
        }

        protected Positions Positions {
            get {
                return _E7650Controller.Positions;
            }
        }

        protected string RobotErrorMessage {
            get {
                return _E7650Controller.RobotErrorMessage;
            }
            set {
                _E7650Controller.RobotErrorMessage = value;
            }
        }

        protected int XPosition {
            get {
                return _E7650Controller.XPosition;
            }
        }

        protected int YPosition {
            get {
                return _E7650Controller.YPosition;
            }
        }

        /// <summary>
        /// GotoPosition relies on this check both to skip moves and to confirm arrival.
        /// </summary>
        protected bool IsPosition(string positionName) {
            return _E7650Controller.Locations.IsPosition(positionName);
        }

        protected void SendExM1() {
            this._E7650Controller.SendExM1();
        }

        protected void SendLinkActive() {
            this._E7650Controller.SendLinkActive();
        }

        protected void XWriteCommand(IMSCommands iMSCommands, string value) {
            this._E7650Controller.XWriteCommand(iMSCommands, value);
        }

        protected void YWriteCommand(IMSCommands iMSCommands, string value) {
            this._E7650Controller.YWriteCommand(iMSCommands, value);
        }

    }
}
