/*
 * Drives the sampler's gripper robot through multi-step operations: positioning over named
 * locations, lowering and raising the gripper, gripping and releasing, homing, and moving samples
 * between trays and the oven. All hardware access goes through the inherited members, which read
 * controller state and send commands to the X and Y axis controllers. Raising and lowering are
 * done by setting outputs on those two controllers and watching the resulting state. Higher-level
 * operations are built from lower ones; each step's false return ends the chain, while timeouts,
 * stalls and missed positions raise exceptions. Waits poll controller flags every 250 ms and call
 * SendLinkActive on each pass.
 */
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.Instruments.AutoSamplers.E7650.Exceptions;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Belrador.Instruments.AutoSamplers.E7650.Controllers
{
    public sealed class RobotCommands : RobotCommandsBase {

        #region Constructors

        public RobotCommands(E7650Controller e7650Controller ) : base( e7650Controller ) {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Brings the oven sequence to O3 from wherever the robot is. From O1 it passes O2 then O3,
        /// and from O2 it goes straight to O3. From anywhere else it first travels to O1. It
        /// returns false as soon as any move reports failure.
        /// </summary>
        public bool CloseOven() {
            if (this.IsO1) {
                return this.CloseOvenFromO1();
            }
            else if (this.IsO2) {
                return CloseOvenFromO2();
            }
            else {
                if (!this.GotoPosition("O1")) {
                    return false;
                }
                else {
                    return this.CloseOvenFromO1();
                }
            }
        }

        /// <summary>
        /// Moves the gripper over the named position and returns true, or throws
        /// PositionNotReachedException if the axes stop elsewhere. It returns immediately when the
        /// robot already reports that position. Otherwise it raises the gripper first, so the XY
        /// move is made with Z up. Some targets need a detour through other named positions, and
        /// each detour call runs these same checks again.
        /// </summary>
        public bool GotoPosition(string positionName) {

            if (this.IsPosition(positionName)) {
                return true;
            }

            if (!this.RaiseGripper()) {
                return false;
            }

            Position position;
            // Single throws InvalidOperationException when no position, or more than one position,
            // has this name, so position names must be unique.
            position = this.Positions.Single(p => p.Name == positionName);
            if (position == null) {
                throw new PositionNotFoundException(string.Format("Position {0} not found.", positionName));
            }

            this.SendLinkActive();

            // With an oven installed, a C target reached from outside C and D is approached via O4
            // and then D1; for example, going from an A position to a C position travels via O4,
            // then D1, then the C target.
            if (positionName.StartsWith("C") && !this.IsC && !this.IsD && this.IsOvenInstalled) {
                if (!this.GotoPosition("O4")) {
                    return false;
                }
                if (!this.GotoPosition("D1")) {
                    return false;
                }
            }
            else if (positionName.StartsWith("A") & this.IsC & this.IsOvenInstalled || positionName.StartsWith("B") & this.IsC & this.IsOvenInstalled) {
                if ( !this.GotoPosition("O4")) {
                    return false;
                }
            }
            else if (positionName.StartsWith("A") & this.IsD & this.IsOvenInstalled || positionName.StartsWith("B") & this.IsD & this.IsOvenInstalled) {
                if (!this.GotoPosition("O4")) {
                    return false;
                }
            }
            else if (positionName.StartsWith("F")) {
                if (this.IsD & this.IsOvenInstalled || this.IsC & this.IsOvenInstalled) {
                    if (!this.GotoPosition("O4")) {
                        return false;
                    }
                }
            }

            // Position coordinates are scaled by 4000 into motor steps; for example, 2 becomes
            // 8000. The setpoints are stored before sending, so they hold the last commanded
            // target.
            this.XSetpoint = Convert.ToInt32(position.Point.X * 4000);
            this.YSetpoint = Convert.ToInt32(position.Point.Y * 4000);
            // Both axes are commanded before any waiting, so X and Y travel at the same time.
            this.XWriteCommand(IMSCommands.MoveToAbsolutePosition, Convert.ToString(this.XSetpoint));
            this.YWriteCommand(IMSCommands.MoveToAbsolutePosition, Convert.ToString(this.YSetpoint));

            // After a one-second pause, this blocks until X and then Y report stopped, polling
            // every 250 ms and keeping the link alive on each pass; the loops wait for as long as
            // the axes report motion.
            System.Threading.Thread.Sleep(1000);
            while (this.IsXMoving) {
                Debug.WriteLine(string.Format("{0} waiting x", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            while (this.IsYMoving) {
                Debug.WriteLine(string.Format("{0} waiting y", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            // The pause and both polls are repeated, so motion reported after the first check is
            // also waited out.
            System.Threading.Thread.Sleep(1000);
            while (this.IsXMoving) {
                Debug.WriteLine(string.Format("{0} waiting x", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            while (this.IsYMoving) {
                Debug.WriteLine(string.Format("{0} waiting y", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            // Arrival is confirmed by the location check, not by the setpoints; stopping elsewhere
            // raises an exception rather than returning false.
            if (this.IsPosition(positionName)) {
                return true;
            }

            throw new PositionNotReachedException(string.Format("Did Not Reach Position {0}", positionName));

        }

        /// <summary>
        /// Releases by writing 0 to the I/O command on the X axis controller. It returns true
        /// without checking state; callers pause a second around it instead.
        /// </summary>
        public bool GripperOff() {
            this.SendLinkActive();
            this.XWriteCommand(IMSCommands.IOCommand, "0");
            return true;
        }

        /// <summary>
        /// Grips by writing 1 to the same X-axis I/O command. It returns true without confirming
        /// the grip; callers check IsSampleDetected after raising.
        /// </summary>
        public bool GripperOn() {
            this.SendLinkActive();
            this.XWriteCommand(IMSCommands.IOCommand, "1");
            return true;
        }

        /// <summary>
        /// Homes X and Y. It checks that the gripper is up and empty, leaves D via O4 when fixed D
        /// and an oven are configured, and optionally moves Y. It then resets both axis
        /// controllers, runs a homing move at speed 3000, checks for stalls, and sets the homing
        /// speed to 15000.
        /// </summary>
        public bool Home() {

            int xStart;
            int yStart;
            int zStart;
            
            // The start positions are kept for the stall check after homing.
            xStart = this.XPosition;
            yStart = this.YPosition; 
            zStart = this.ZPosition;

            // Requires Z above 800 and no detected sample; otherwise it throws before anything
            // moves. For example, Z = 800 throws, while Z = 801 passes.
            if (zStart <= 800 || this.IsSampleDetected) {
                throw new GripperException("Gripper Not Raised.");
            }
            // Resets both axis controllers before any move; ClearStalls sends the same pair.
            this.XWriteCommand(IMSCommands.SoftwareReset, "0");
            this.YWriteCommand(IMSCommands.SoftwareReset, "0");
            Thread.Sleep(50);

            // The return value of the move to O4 is ignored; GotoPosition throws if O4 is not
            // reached.
            if (this.Configuration.IsFixedDEnabled && 
                (this.Configuration.OvenType == OvenTypes.Standard || this.Configuration.OvenType == OvenTypes.Mixing)
                ) {
                if (this.IsD) {
                    this.GotoPosition("O4");
                }
            }

            TrayOptions option = this.Configuration.TrayB;
            // For the tray A types listed in RequiresInitialYMove, a Y at or below -1000 is first
            // moved by +5000 steps (for example, -1200 to about 3800). yStart is then re-read, so
            // the stall check measures from there.
            if (this.RequiresInitialYMove()) {
                if (this.YPosition <= -1000) {
                    this.MoveYRelative(5000);
                    while (this.IsYMoving) {
                        Debug.WriteLine("{0} waiting y", DateTime.Now.ToString());
                        Thread.Sleep(250);
                        this.SendLinkActive();
                    }
                    Thread.Sleep(1000);
                    while (this.IsYMoving) {
                        Debug.WriteLine("{0} waiting y", DateTime.Now.ToString());
                        Thread.Sleep(250);
                        this.SendLinkActive();
                    }
                    yStart = this.YPosition;
                }
            }

            // A second reset of both axes follows the optional Y move, before homing speed and
            // start are sent.
            Thread.Sleep(50);
            this.XWriteCommand(IMSCommands.SoftwareReset, Convert.ToString(0));
            this.YWriteCommand(IMSCommands.SoftwareReset, Convert.ToString(0));
            Thread.Sleep(50);
            
            this.XWriteCommand(IMSCommands.HomeSpeedStartSpeed, Convert.ToString(3000));
            this.YWriteCommand(IMSCommands.HomeSpeedStartSpeed, Convert.ToString(3000));
            Thread.Sleep(50);
            
            // The waits below treat this command as starting axis motion; the setpoints are zeroed
            // to match the home target.
            this.XWriteCommand(IMSCommands.HomeCheckStartup, Convert.ToString(1));
            this.YWriteCommand(IMSCommands.HomeCheckStartup, Convert.ToString(1));
            this.XSetpoint = 0;
            this.YSetpoint = 0;

            // Same double wait as in GotoPosition: a one-second pause, poll X then Y, then the
            // whole sequence again.
            Thread.Sleep(1000);
            while (this.IsXMoving) {
                Debug.WriteLine(string.Format("{0} waiting x", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            while (this.IsYMoving) {
                Debug.WriteLine(string.Format("{0} waiting y", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            Thread.Sleep(1000);
            while (this.IsXMoving) {
                Debug.WriteLine(string.Format("{0} waiting x", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            while (this.IsYMoving) {
                Debug.WriteLine(string.Format("{0} waiting y", DateTime.Now.ToString()));
                Thread.Sleep(250);
                this.SendLinkActive();
            }

            // Stall check: after homing, each axis must read higher than at the start. If it does
            // not, X is accepted only at or below 500, and Y only at or below 500 or strictly
            // between 2800 and 3200. Stall detection on that axis is then written to 0; any other
            // end point throws StallException. For example, an xStart of 300 ending at 300 passes,
            // while an xStart of 6000 ending at 6000 throws.
            Thread.Sleep(1000);
            if (!(this.XPosition > xStart)) {
                if (this.XPosition <= 500) {
                    this.XWriteCommand(IMSCommands.StallDetection, Convert.ToString(0));
                }
                else {
                    throw new StallException("Stall on X.");
                }
            }
            if (!(this.YPosition > yStart)) {
                if (this.YPosition <= 500) {
                    this.YWriteCommand(IMSCommands.StallDetection, Convert.ToString(0));
                }
                else if (this.YPosition > 2800 && this.YPosition < 3200) {
                    this.YWriteCommand(IMSCommands.StallDetection, Convert.ToString(0));
                }
                else {
                    throw new StallException("Stall on Y.");
                }
            }

            Thread.Sleep(50);
            // Sets the homing speed on both axes to 15000 and sends ExM1 once homing has finished.
            this.XWriteCommand(IMSCommands.HomeSpeedStartSpeed, Convert.ToString(15000));
            this.YWriteCommand(IMSCommands.HomeSpeedStartSpeed, Convert.ToString(15000));
            Thread.Sleep(50);
            this.SendExM1();
            Thread.Sleep(50);

            return true;

        }

        /// <summary>
        /// Maps a position name's tray prefix to that tray's glass flag; names not starting with A
        /// or B, such as the O positions, return false.
        /// </summary>
        public bool IsPositionGlass(string positionName) {

            if (positionName.StartsWith("A")) {
                return this.IsTrayAGlassContainer;
            }
            else if (positionName.StartsWith("B")) {
                return this.IsTrayBGlassContainer;
            }

            return false;

        }

        /// <summary>
        /// True only when the robot reports this position and a sample is detected;
        /// MoveToSamplePosition uses it to skip a move that is already done.
        /// </summary>
        public bool IsSamplePosition(string positionName) {

            if (this.IsPosition(positionName) && this.IsSampleDetected) {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Starts lowering by setting the Z-moving flag and writing 1 as SetOutputHigh on both axis
        /// controllers, then blocks in EvalSoftPot until a stop height or a sample is detected. It
        /// returns true or throws TimeoutException; positionName is only logged.
        /// </summary>
        public bool LowerGripper(string positionName) {

            this.IsZinMotion=true;
            this.XWriteCommand(IMSCommands.SetOutputHigh, Convert.ToString(1));
            this.YWriteCommand(IMSCommands.SetOutputHigh, Convert.ToString(1));

            return this.EvalSoftPot(positionName);

        }

        /// <summary>
        /// Transfers a sample from a tray position into the oven. The tray pick is attempted twice,
        /// and the retry starts by opening the gripper, because GetSampleFromTray does that first.
        /// The oven is then opened to O2 and the sample placed, with any step's false ending the
        /// transfer.
        /// </summary>
        public bool MoveToOven(string positionName) {

            if (!this.GetSampleFromTray(positionName)) {
                if (!this.GetSampleFromTray(positionName)) {
                    return false;
                }
            }

            if (!this.OpenOven()) {
                return false;
            }

            if (!this.SetSampleInOven(positionName)) {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Positions over the named position and lowers to it, unless the robot is already there
        /// with a sample detected.
        /// </summary>
        public bool MoveToSamplePosition(string positionName) {

            if (this.IsSamplePosition(positionName)) {
                return true;
            }

            if (!this.GotoPosition(positionName)) {
                return false;
            }

            if (!this.LowerGripper(positionName)) {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Issues a relative X move only after the gripper is up, and returns without waiting for
        /// the move to finish; callers poll the moving flags themselves.
        /// </summary>
        public bool MoveXRelative(int steps) {

            if (this.RaiseGripper()) {
                this.XWriteCommand(IMSCommands.MoveToRelativePosition, steps.ToString());
                return true;
            }
            return false;

        }

        /// <summary>
        /// Y counterpart of MoveXRelative; Home uses it with +5000 and then polls until Y stops.
        /// </summary>
        public bool MoveYRelative(int steps) {

            if (this.RaiseGripper()) {
                this.YWriteCommand(IMSCommands.MoveToRelativePosition, steps.ToString());
                return true;
            }
            return false;

        }

        /// <summary>
        /// Travels to O1 and then O2, the location SetSampleInOven and GetSampleFromOven require
        /// through IsO2.
        /// </summary>
        public bool OpenOven() {

            if (!this.GotoPosition("O1")) {
                return false;
            }
            if (!this.GotoPosition("O2")) {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Returns at once if the gripper is already raised. Otherwise it polls the raised sensor
        /// every 250 ms for up to 10 seconds, then sets both outputs low. It returns true, or
        /// throws TimeoutException after clearing the Z-moving flag.
        /// </summary>
        public bool RaiseGripper() {

            this.SendLinkActive();
            if (IsGripperRaised) {
                return true;
            }
            else {

                this.IsZinMotion=true;
                this.SendLinkActive();

                // This pair (X low, Y high) raises the gripper; LowerGripper writes SetOutputHigh
                // on both instead.
                this.XWriteCommand(IMSCommands.SetOutputLow, "0");
                this.YWriteCommand(IMSCommands.SetOutputHigh, "1");

                System.Diagnostics.Stopwatch watch = new Stopwatch();
                watch.Start();
                while (!this.IsGripperRaised) {
                    this.SendLinkActive();
                    if (watch.Elapsed.TotalSeconds > 10) {
                        IsZinMotion=false;
                        throw new TimeoutException("Raise Gripper Timed Out");
                    }
                    Debug.WriteLine("waiting on up detect");
                    System.Threading.Thread.Sleep(250);
                }

                this.SendLinkActive();
                // Both outputs are dropped once the raised state is seen.
                this.XWriteCommand(IMSCommands.SetOutputLow, "0");
                this.YWriteCommand(IMSCommands.SetOutputLow, "0");
                this.SendLinkActive();
                this.IsZinMotion=false;

                return true;
            }

        }

        /// <summary>
        /// Returns a sample from the oven to the named tray position. It picks at O2 and closes the
        /// oven, then travels and lowers at the tray, releases and raises.
        /// </summary>
        public bool RemoveFromOven(string positionName) {

            if (this.GetSampleFromOven(positionName) == false) {
                return false;
            }
            if (this.MoveToSamplePosition(positionName) == false) {
                return false;
            }
            Thread.Sleep(1000);
            this.GripperOff();
            Thread.Sleep(1000);
            if (this.RaiseGripper() == false) {
                return false;
            }
            return true;

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Closing from O1 passes through O2 to O3, keeping the O1, O2, O3 order.
        /// </summary>
        private bool CloseOvenFromO1() {
            if (this.GotoPosition("O2") == false) {
                return false;
            }
            if (this.GotoPosition("O3") == false) {
                return false;
            }
            return true;
        }

        private bool CloseOvenFromO2() {
            if (this.GotoPosition("O3") == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the sample from the oven. If the robot is not already at O2 over a detected
        /// sample, it opens the oven, requires arrival at O2, lowers, and requires a sample
        /// detection. It then grips, raises, checks that the sample is still held, and closes the
        /// oven.
        /// </summary>
        private bool GetSampleFromOven(string positionName) {

            if (!this.IsSamplePosition("O2")) {
                if (this.OpenOven() == false) {
                    return false;
                }
                if (!this.IsO2) {
                    return false;
                }
                // positionName here is the tray target and is only logged; at O2, EvalSoftPot's O2
                // branch stops on the oven height.
                if (!this.LowerGripper(positionName)) {
                    return false;
                }
                if (!this.IsSampleDetected) {
                    return false;
                }
            }

            // A one-second pause on each side of the grip separates it from the lowering before
            // and the raise after.
            Thread.Sleep(1000);
            this.GripperOn();
            Thread.Sleep(1000);

            if (this.RaiseGripper() == false) {
                return false;
            }
            // A sample still detected after raising counts as a successful pick.
            if (!this.IsSampleDetected) {
                return false;
            }
            if (this.CloseOven() == false) {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Opens the gripper, lowers over the tray position, grips, and raises. It returns false if
        /// no sample is detected after the raise, which MoveToOven treats as a failed pick and
        /// retries once.
        /// </summary>
        private bool GetSampleFromTray(string positionName) {

            this.GripperOff();
            Thread.Sleep(1000);

            if (this.MoveToSamplePosition(positionName) == false) {
                return false;
            }

            Thread.Sleep(1000);
            this.GripperOn();
            Thread.Sleep(1000);

            if (this.RaiseGripper() == false) {
                return false;
            }
            if (!this.IsSampleDetected) {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Lists the tray A types for which Home moves Y off a low start position; tray B does not
        /// affect this.
        /// </summary>
        private bool RequiresInitialYMove() {

            if (Configuration.TrayA == TrayOptions.HS_LT115_086) {
                return true;
            }
            if (Configuration.TrayA == TrayOptions.HS_LT119_086) {
                return true;
            }
            if (Configuration.TrayA == TrayOptions.HS_LT197_040) {
                return true;
            }
            if (Configuration.TrayA == TrayOptions.HS_ST197_024) {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Polls the lowering Z axis every 250 ms until it settles at a known height. Each else-if
        /// branch pairs a location or tray group with a configured Z height and a window of ±15
        /// counts. Only the first matching branch counts on a poll, and five counted polls for one
        /// branch end the wait. For example, with ZAxisF1 = 1200, at Home with the gripper not
        /// raised, Z from 1185 to 1215 matches. Counters are not reset on missed polls, so the five
        /// need not be consecutive.
        /// </summary>
        private bool EvalSoftPot(string positionName) {
            Stopwatch watch =  new Stopwatch();
            watch.Start();
            byte cntF1 = 0;
            byte cnt14 = 0;
            byte cnt14tov = 0;
            byte cnt14tovoven = 0;
            byte cnt500 = 0;
            byte cntO2 = 0;
            byte cntB60mlTray = 0;
            byte cnt50 = 0;
            byte cb40sampleTray = 0;
            byte cntB20mlTray = 0;
            // These two counters are fields and are zeroed here; the others are locals, fresh on
            // each call.
            this.b250cnt = 0;
            this.b125cnt = 0;
            Debug.WriteLine(positionName);
            // Besides the breaks, the loop ends when ZPosition reads -1; the 10-second limit runs
            // from the watch started on entry.
            while (this.ZPosition != -1) {
                int preset = 15;
                TrayOptions optionA = this.Configuration.TrayA;
                TrayOptions optionB = this.Configuration.TrayB;
                bool isGripperRaised = this.IsGripperRaised;
                int xPosition = this.XPosition;
                int yPosition = this.YPosition;
                int zPosition = this.ZPosition;
                // After 10 seconds, the Z-moving flag is cleared and a TimeoutException carries a
                // snapshot of Z, the tray types, the raised and sample sensors, and the
                // cb40sampleTray count.
                if (watch.Elapsed.TotalSeconds > 10) {
                    this.IsZinMotion=false;
                    string message = string.Format("Z: {0} A: {1} B: {2} UD: {3} SD:{4} CT: {5}", zPosition.ToString(), optionA.ToString(), optionB.ToString(), isGripperRaised.ToString(), this.IsSampleDetected.ToString(), cb40sampleTray.ToString());
                    throw new TimeoutException("Lower Gripper Timed Out. " + message);
                }
                // A detected sample while the gripper is disabled ends the wait at once, without
                // the five-poll confirmation.
                if (this.IsSampleDetected & !this.IsGripperEnabled) {
                    Debug.WriteLine("sample detect");
                    break;
                }
                else if (!this.IsGripperRaised && (this.IsHome && zPosition <= this.Configuration.ZAxisF1 + preset) && zPosition >= this.Configuration.ZAxisF1 - preset) {
                    cntF1++;
                    if ( cntF1 >= 5) {
                        Debug.WriteLine("F1?");
                        break;
                    }
                }
                else if (!this.IsGripperRaised && (this.IsO2 && zPosition <= this.Configuration.ZAxisOven + preset) && zPosition >= this.Configuration.ZAxisOven - preset ) {
                    cntO2++;
                    if (cntO2 >= 5) {
                        Debug.WriteLine("O2?");
                        break;
                    }
                }
                else if ((zPosition <= this.Configuration.ZAxis1400mlTov + preset) && zPosition >= this.Configuration.ZAxis1400mlTov - preset && this.IsTrayGroup1() && this.Configuration.ZAxis1400mlTov != 0) {
                    cnt14tov++;
                    if ( cnt14tov >= 5) {
                        Debug.WriteLine("1.4 sample tov");
                        break;
                    }
                }
                else if ((zPosition <= this.Configuration.ZAxis1400mlTovOven + preset) && (zPosition >= this.Configuration.ZAxis1400mlTovOven - preset) && this.IsTrayGroup1() && this.Configuration.ZAxis1400mlTovOven != 0) {
                    cnt14tovoven++;
                    if ( cnt14tovoven >= 5) {
                        Debug.WriteLine("1.4 sample tov oven");
                        break;
                    }
                }
                else if ((zPosition <= this.Configuration.ZAxis1400ml + preset) && zPosition >= this.Configuration.ZAxis1400ml - preset && this.IsTrayGroup1() && this.Configuration.ZAxis1400ml != 0) {
                    cnt14++;
                    if (cnt14 >= 5) {
                        Debug.WriteLine("1.4 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis500ml != 0 & (zPosition <= this.Configuration.ZAxis500ml + preset) && zPosition >= this.Configuration.ZAxis500ml - preset && this.IsTrayGroup2()) {
                    cnt500++;
                    if ( cnt500 >= 5) {
                        Debug.WriteLine("500 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis250ml != 0 & (zPosition <= this.Configuration.ZAxis250ml + preset) && zPosition >= this.Configuration.ZAxis250ml - preset && this.IsTrayGroup3()) {
                    // The 250 and 125 counts use fields, so their values remain after the call.
                    this.b250cnt++;
                    if ( this.b250cnt >= 5) {
                        Debug.WriteLine("250 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis125ml != 0 & (zPosition <= this.Configuration.ZAxis125ml + preset) && zPosition >= this.Configuration.ZAxis125ml - preset && this.IsTrayGroup4()) {
                    this.b125cnt++;
                    if ( this.b125cnt >= 5) {
                        Debug.WriteLine("125 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis60ml != 0 & (zPosition <= this.Configuration.ZAxis60ml + preset) && zPosition >= this.Configuration.ZAxis60ml - preset && this.IsTrayGroup5()) {
                    cntB60mlTray++;
                    if (cntB60mlTray >= 5) {
                        Debug.WriteLine("60 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis50mlHDS != 0 & (zPosition <= this.Configuration.ZAxis50mlHDS + preset) && zPosition >= this.Configuration.ZAxis50mlHDS - preset && this.IsTrayGroup6()) {
                    cnt50++;
                    if (cnt50 >= 5) {
                        Debug.WriteLine("50 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis40ml != 0 & (zPosition <= this.Configuration.ZAxis40ml + preset) && zPosition >= this.Configuration.ZAxis40ml - preset && this.IsTrayGroup5()) {
                    cb40sampleTray++;
                    if (cb40sampleTray >= 5) {
                        Debug.WriteLine("40 sample");
                        break;
                    }
                }
                else if (this.Configuration.ZAxis20ml != 0 & (zPosition <= this.Configuration.ZAxis20ml + preset) && zPosition >= this.Configuration.ZAxis20ml - preset && this.IsTrayGroup5()) {
                    cntB20mlTray++;
                    if (cntB20mlTray >= 5) {
                        Debug.WriteLine("20 sample");
                        break;
                    }
                }
                // Each poll keeps the link alive and waits 250 ms, so the 10-second limit allows
                // roughly 40 polls.
                this.SendLinkActive();
                System.Diagnostics.Debug.WriteLine(string.Format("looping... SD: {0} UD: {1}", this.IsSampleDetected, this.IsGripperRaised));
                System.Threading.Thread.Sleep(250);
            }
            this.SendLinkActive();
            Debug.WriteLine("Done");
            // Unless DontTurnOff4way2wayValves is set, X is set high and Y low, the reverse of the
            // raise pattern. Either way, the Z-moving flag is cleared and true is returned.
            if (!this.Configuration.DontTurnOff4way2wayValves) {
                this.XWriteCommand(IMSCommands.SetOutputHigh, "1");
                this.YWriteCommand(IMSCommands.SetOutputLow, "0");
            }
            this.IsZinMotion=false;
            return true;

        }

        /// <summary>
        /// Each tray-group check is true when either tray A or tray B is one of its listed types,
        /// so one fitted tray is enough to enable that group's stop heights.
        /// </summary>
        private bool IsTrayGroup1() {
            if (this.Configuration.TrayA == TrayOptions.HS_ST384_006 || this.Configuration.TrayB == TrayOptions.HS_ST384_006) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST407_006 || this.Configuration.TrayB == TrayOptions.HS_ST407_006) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_LT384_010 || this.Configuration.TrayB == TrayOptions.HS_LT384_010) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_LT407_010 || this.Configuration.TrayB == TrayOptions.HS_LT407_010) {
                return true;
            }
            return false;
        }

        private bool IsTrayGroup2() {
            if (this.Configuration.TrayA == TrayOptions.HS_LT280_018 || this.Configuration.TrayB == TrayOptions.HS_LT280_018) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_LT280_018_400 || this.Configuration.TrayB == TrayOptions.HS_LT280_018_400) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST280_011 || this.Configuration.TrayB == TrayOptions.HS_ST280_011) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST301_011 || this.Configuration.TrayB == TrayOptions.HS_ST301_011) {
                return true;
            }
            return false;
        }

        private bool IsTrayGroup3() {
            if (this.Configuration.TrayA == TrayOptions.HS_LT248_024 || this.Configuration.TrayB == TrayOptions.HS_LT248_024) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST248_015 || this.Configuration.TrayB == TrayOptions.HS_ST248_015) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The group 4 types also appear in RequiresInitialYMove.
        /// </summary>
        private bool IsTrayGroup4() {
            if (this.Configuration.TrayA == TrayOptions.HS_LT197_040 || this.Configuration.TrayB == TrayOptions.HS_LT197_040) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST197_024 || this.Configuration.TrayB == TrayOptions.HS_ST197_024) {
                return true;
            }
            return false;
        }

        private bool IsTrayGroup5() {
            if (this.Configuration.TrayA == TrayOptions.HS_LT119_086 || this.Configuration.TrayB == TrayOptions.HS_LT119_086) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST119_050 || this.Configuration.TrayB == TrayOptions.HS_ST119_050) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Group 6 enables only the ZAxis50mlHDS height.
        /// </summary>
        private bool IsTrayGroup6() {
            if (this.Configuration.TrayA == TrayOptions.HS_LT115_086 || this.Configuration.TrayB == TrayOptions.HS_LT115_086) {
                return true;
            }
            if (this.Configuration.TrayA == TrayOptions.HS_ST115_050 || this.Configuration.TrayB == TrayOptions.HS_ST115_050) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places the held sample in the open oven. It requires the robot at O2 (MoveToOven opens
        /// the oven first), then lowers, releases, raises and closes the oven.
        /// </summary>
        private bool SetSampleInOven(string positionName) {

            if (!this.IsO2) {
                return false;
            }
            if (!this.LowerGripper(positionName)) {
                return false;
            }
            Thread.Sleep(1000);
            GripperOff();
            Thread.Sleep(1000);
            if (!this.RaiseGripper()) {
                return false;
            }

            if (!this.CloseOven()) {
                return false;
            }

            return true;

        }

        #endregion

        #region Properties

        public int CurrentSampleSizeinML {
            get;
            set;
        }

        #endregion

        #region Const
        private const int msWait = 0;

        /// <summary>
        /// Counters for the 125 and 250 branches of EvalSoftPot; unlike its local counters, they
        /// keep their values after it returns.
        /// </summary>
        private byte b125cnt;
        private byte b14cnt;
        private byte b14tovcnt;
        private byte b14tovovencnt;
        private byte b20cnt;
        private byte b250cnt;
        private byte b40cnt;
        private byte b500cnt;
        private byte b50cnt;
        private byte b60cnt;
        private byte f1cnt;
        private byte o2cnt;
        #endregion

        /// <summary>
        /// Software reset of both axis controllers, the same pair Home sends at its start.
        /// </summary>
        public void ClearStalls() {
            this.XWriteCommand(IMSCommands.SoftwareReset, "0");
            this.YWriteCommand(IMSCommands.SoftwareReset, "0");
        }
    }
}
