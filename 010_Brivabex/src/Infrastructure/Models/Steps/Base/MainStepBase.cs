/*
 * Drives the sample inlet hardware for one main sequence step and collects QA/QC data about it.
 * The constructor creates a per-step QAQCModel and a FlowController whose volume depends on the
 * 7200 configuration. Derived steps call the positioning helpers (MoveOverSamplePosition,
 * GotoSamplePosition, GotoFlushPosition, GotoF1BakePosition), which branch first on the sequence
 * item's inlet and then on the inlet type configured for it, and they call IsPositionValid
 * afterwards to confirm the move. The Start, Finish and Skip overrides publish step status through
 * the event aggregator. RecordEndOfStepData and RecordFlowRateData copy live temperatures, valve
 * positions, flow and pressure readings into QAQCModel sections, while move failures go through
 * SetOnErrorContinueError to decide whether the sequence may continue.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.E7200.Models.Parameters;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Modules.FlowControl;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.IMS.Enums;
using Belrador.Logging;
using Belrador.SL2;
using Belrador.SL2.Interfaces;
using Brivabex.Models.Instruments.E7200.Multi;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Temperatures.Models;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Methods.Interfaces;
using System;
using System.Diagnostics;

namespace Brivabex.Infrastructure.Models.Steps.Base
{
    /// <summary>
    /// Shared base for main steps. The constraint ties the parameter type to its method type, so
    /// the Method property can return Parameters.Method already typed as TofMethod without a cast.
    /// </summary>
    internal abstract class MainStepBase<TofParameters, TofMethod> : StepBase<TofParameters>
        where TofParameters : ParametersBase<TofMethod>
    {
        #region Members

        /// <summary>
        /// Created once in Initialize and never replaced afterwards, so every flow and pressure
        /// record of this step reads the same controller.
        /// </summary>
        private FlowController _FlowController;

        /// <summary>
        /// Backing store for the QAQCModel property. It is only created when Parameters is non-null
        /// at construction time.
        /// </summary>
        private QAQCModel _QAQCReportModel;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initialize runs after the base constructor has finished, so it sees Parameters and
        /// EventAggregator in whatever state the base left them.
        /// </summary>
        public MainStepBase(CoreBase core, TofParameters parameters, string id) : base(core, parameters, id)
        {
            Initialize();
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Only acts when the 7650 is communicating, the item has a positive sample volume and
        /// inlet One is configured as E7650. Each zone is written only when its own enable flag is
        /// set; a zone whose flag is off keeps whatever setpoint it already had.
        /// </summary>
        protected void Set7650ZoneSetpoints(IE7650Setpoints setpoints)
        {
            if (!Instrument.Communication.Is7650Communicating)
            {
                return;
            }

            // A zero-volume item (no sample drawn) leaves every 7650 zone untouched.
            if (SequenceItem.SampleVolume > 0)
            {
                if (SequenceItem.Inlet == InletPositionTypes.One && Configuration.InletOneValue == InletTypes.E7650)
                {
                    // The oven needs both flags: a heated sample and wait-for-oven enabled. A
                    // heated sample without the wait flag leaves the oven setpoint unchanged.
                    if (setpoints.IsSampleHeated)
                    {
                        if (setpoints.IsWaitForOvenEnabled)
                        {
                            // The second byte argument differs per zone: 200 here, 255 for the
                            // gripper and both transfer lines, 180 for the junction and loop
                            // blocks. It is passed through to SetSetpoint as is.
                            Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(setpoints.OvenTemperature, (byte)200);
                        }
                    }

                    if (setpoints.IsWaitForGripperEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(setpoints.GripperTemperature, (byte)255);
                    }

                    if (setpoints.IsWaitForTransferLineEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(setpoints.TransferLineTemperature, (byte)255);
                    }

                    if (setpoints.IsWaitJunctionBlockEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(setpoints.JunctionBlockTemperature, (byte)180);
                    }

                    if (setpoints.IsWaitForLoopValveBlockEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetSetpoint(setpoints.LoopValveBlockTemperature, (byte)180);
                    }

                    if (setpoints.IsWaitForTransferLineTo7200Enabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(setpoints.TransferLineTo7200Temperature, (byte)255);
                    }

                    // The two auxiliary zones use the single-argument SetSetpoint overload and
                    // take no byte value.
                    if (setpoints.TCAux1IsEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.Aux1.Controller.SetSetpoint(setpoints.TCAux1);
                    }

                    if (setpoints.TCAux2IsEnabled)
                    {
                        Instrument.Instrument7650.TemperatureZones.Aux2.Controller.SetSetpoint(setpoints.TCAux2);
                    }
                }
            }
        }

        /// <summary>
        /// Thin pass-through to the rotary autosampler collection, which applies the method
        /// setpoints to its samplers.
        /// </summary>
        protected void SetRotaryAutoSamplerMethodSetpoints(IRotaryAutoSamplerMethodSetpoints setpoints)
        {
            RotaryAutoSamplers.SetRotaryAutoSamplerMethodSetpoints(setpoints);
        }

        /// <summary>
        /// Same pass-through for idle setpoints. No inlet or communication check is done here.
        /// </summary>
        protected void SetRotaryAutoSamplerIdleSetpoints(IRotaryAutoSamplerIdleSetpoints setpoints)
        {
            RotaryAutoSamplers.SetRotaryAutoSamplerIdleSetpoints(setpoints);
        }

        #region Override methods

        /// <summary>
        /// The running event is published before base.Start, so listeners see the step as running
        /// even if base.Start then returns false.
        /// </summary>
        protected override bool Start()
        {
            RaiseStepRunning();

            return base.Start();
        }

        /// <summary>
        /// The status text is set before the base skip logic runs, so it is visible while that
        /// logic executes.
        /// </summary>
        protected override bool Skip()
        {
            SetStatus("Skipping");
            return base.Skip();
        }

        /// <summary>
        /// Complete is published before base.Finish runs, whatever base.Finish then returns.
        /// </summary>
        protected override bool Finish()
        {
            RaiseStepFinished();

            return base.Finish();
        }

        #endregion Override methods

        /// <summary>
        /// Publishes a StepChangedEvent for this step's GroupId using the arguments' default
        /// status. It does nothing when no aggregator is available.
        /// </summary>
        protected void RaiseStepRunning()
        {
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<Belrador.Common.Modules.StepStatus.Events.StepChangedEvent>().Publish(new Belrador.Common.Modules.StepStatus.Events.StepChangedEventArgs(GroupId));
        }

        /// <summary>
        /// Publishes Complete for this step's GroupId. It is a no-op without an aggregator, like
        /// the other raise helpers.
        /// </summary>
        protected void RaiseStepFinished()
        {
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<Belrador.Common.Modules.StepStatus.Events.StepChangedEvent>().Publish(new Belrador.Common.Modules.StepStatus.Events.StepChangedEventArgs(GroupId, Belrador.Common.Modules.StepStatus.Enums.StepStatusTypes.Complete));
        }

        /// <summary>
        /// Overload that reports Complete for an explicit id, so a step can mark a sub-step or
        /// another group finished instead of its own GroupId.
        /// </summary>
        protected void RaiseStepFinished(string id)
        {
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<Belrador.Common.Modules.StepStatus.Events.StepChangedEvent>().Publish(new Belrador.Common.Modules.StepStatus.Events.StepChangedEventArgs(id, Belrador.Common.Modules.StepStatus.Enums.StepStatusTypes.Complete));
        }

        /// <summary>
        /// Overload that reports the default running status for an explicit id instead of GroupId.
        /// </summary>
        protected void RaiseStepRunning(string id)
        {
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<Belrador.Common.Modules.StepStatus.Events.StepChangedEvent>().Publish(new Belrador.Common.Modules.StepStatus.Events.StepChangedEventArgs(id));
        }

        /// <summary>
        /// Fails fast instead of returning null. nameof on the generic type yields only the simple
        /// name, so the exception's parameter name reads "MainStepBase.Method".
        /// </summary>
        protected TofMethod Method
        {
            get
            {
                if (Parameters != null && Parameters.Method != null)
                {
                    return Parameters.Method;
                }

                throw new ArgumentNullException($"{nameof(MainStepBase<TofParameters, TofMethod>)}.{nameof(Method)}");
            }
        }

        /// <summary>
        /// Shortcut to the 7200 rotary valve controller, read only when valve positions are
        /// recorded.
        /// </summary>
        private RVController RotaryValveController => Instrument.Instrument7200.RotaryValveController;

        /// <summary>
        /// Each read returns the result of ShallowClone on the backing model, not the backing field
        /// itself.
        /// </summary>
        internal QAQCModel QAQCModel => _QAQCReportModel.ShallowClone();

        /// <summary>
        /// Exposes the controller built in Initialize to derived steps, which drive flow through it
        /// before RecordFlowRateData reads its values.
        /// </summary>
        protected FlowController FlowController => _FlowController;

        /// <summary>
        /// Unlike Method and TemperaturesModel, this has no null guard, so it throws
        /// NullReferenceException if Parameters is null.
        /// </summary>
        protected SequenceItem SequenceItem => Parameters.SequenceItem;

        /// <summary>
        /// Same guard pattern as Method. The exception message reads
        /// "MainStepBase.TemperaturesModel".
        /// </summary>
        protected TemperaturesModel TemperaturesModel
        {
            get
            {
                if (Parameters != null &&
                    Parameters.Temperatures != null)
                {
                    return Parameters.Temperatures;
                }

                throw new ArgumentNullException($"{nameof(MainStepBase<TofParameters, TofMethod>)}.{nameof(TemperaturesModel)}");
            }
        }

        /// <summary>
        /// Virtual so derived steps can change how the GC run is triggered. By default it goes
        /// through the 7200 GC-ready interface.
        /// </summary>
        public virtual void StartGC()
        {
            Instrument.Instrument7200.GCReady.StartGC();
        }

        /// <summary>
        /// Virtual counterpart of StartGC, stopping through the same GC-ready interface.
        /// </summary>
        public virtual void StopGC()
        {
            Instrument.Instrument7200.GCReady.StopGC();
        }

        /// <summary>
        /// Maps the item's inlet to a stream select valve port: One goes to Port5, Two to Port6,
        /// Three to Port7 and Four to Port8. Empty or any other value throws
        /// NotImplementedException, so callers must only use it for a real inlet.
        /// </summary>
        protected EightPortValvePositions GetStreamSelectPosition()
        {
            switch (SequenceItem.Inlet)
            {
                case InletPositionTypes.Empty:
                    throw new NotImplementedException();

                case InletPositionTypes.One:
                    return EightPortValvePositions.Port5;

                case InletPositionTypes.Two:
                    return EightPortValvePositions.Port6;

                case InletPositionTypes.Three:
                    return EightPortValvePositions.Port7;

                case InletPositionTypes.Four:
                    return EightPortValvePositions.Port8;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Copies the robot's current X/Y setpoints into the 7650 QA/QC section. It runs on both
        /// the success and the failure paths, so the record shows where the robot was sent even
        /// when the move threw.
        /// </summary>
        private void RecordTargetPositions()
        {
            QAQCModel.AS7650.XSetpoint = Instrument.Instrument7650.RobotCommands.XSetpoint;
            QAQCModel.AS7650.YSetpoint = Instrument.Instrument7650.RobotCommands.YSetpoint;
        }

        /// <summary>
        /// Brings the inlet over the sample without the lowering steps that GotoSamplePosition
        /// adds. It returns true to let the step continue and false to stop it. A single-can inlet
        /// returns true before any communication check, while a silent inlet returns false.
        /// </summary>
        protected bool MoveOverSamplePosition(bool isHeated)
        {
            SetStatus("Selecting Sample Inlet");

            if (Configuration.GetInletType(SequenceItem.Inlet).IsSingleCan())
            {
                return true;
            }

            if (!IsInletCommunicating())
            {
                return false;
            }

            switch (SequenceItem.Inlet)
            {
                case InletPositionTypes.One:
                    {
                        // On inlet One, a tower or 7032 configuration is checked before the 7650
                        // and 7410 branches, so it takes priority over them.
                        if (Configuration.GetInletType(SequenceItem.Inlet).IsATowerOrAny7032())
                        {
                            return SetTowerPosition();
                        }
                        else if (Configuration.InletOneValue.Is7650())
                        {
                            // A heated sample is handled at the oven, so the robot only opens the
                            // oven instead of going to the tray position.
                            if (isHeated)
                            {
                                try
                                {
                                    Instrument.Instrument7650.RobotCommands.OpenOven();
                                    RecordTargetPositions();
                                }
                                catch (Exception ex)
                                {
                                    // The exception is logged, the target is recorded, and
                                    // SetOnErrorContinueError decides whether the failure blocks
                                    // the sequence.
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex);
                                    RecordTargetPositions();
                                    return SetOnErrorContinueError(ex);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // A non-heated 7650 sample goes to its named tray position
                                    // through GotoPosition, not through MoveToSamplePosition.
                                    Instrument.Instrument7650.RobotCommands.GotoPosition(SequenceItem.PositionName);
                                    RecordTargetPositions();
                                }
                                catch (Exception ex4)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex4);
                                    RecordTargetPositions();
                                    return SetOnErrorContinueError(ex4);
                                }
                            }
                        }
                        else if (Configuration.InletOneValue.Is7410())
                        {
                            // If the first 7410 move throws or returns false, it is tried once
                            // more. An exception from the first try is only logged; only an
                            // exception from the retry is reported through
                            // SetOnErrorContinueError.
                            bool result10 = false;
                            try
                            {
                                result10 = Instrument.Instrument7410.MoveToPosition(SequenceItem.Position);
                            }
                            catch (Exception ex2)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex2);
                            }

                            if (!result10)
                            {
                                bool result2 = false;
                                try
                                {
                                    result2 = Instrument.Instrument7410.MoveToPosition(SequenceItem.Position);
                                }
                                catch (Exception ex3)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex3);
                                    return SetOnErrorContinueError(ex3);
                                }
                            }
                        }
                        break;
                    }

                // Inlets Two and Three move only when they are configured as a tower or 7032. Any
                // other type falls through and the method returns true.
                case InletPositionTypes.Three:
                case InletPositionTypes.Two:
                    {
                        if (Configuration.GetInletType(SequenceItem.Inlet).IsATowerOrAny7032())
                        {
                            return SetTowerPosition();
                        }
                        break;
                    }

                // Empty, Four and unknown inlets need no move and return true.
                case InletPositionTypes.Empty:
                case InletPositionTypes.Four:
                default: break;
            }

            return true;
        }

        /// <summary>
        /// Same inlet dispatch as MoveOverSamplePosition, but it finishes by lowering the gripper.
        /// A heated 7650 sample stops the mixing oven and opens the oven first; a non-heated one
        /// uses MoveToSamplePosition; a 7410 lowers its gripper after the move if the gripper is
        /// raised.
        /// </summary>
        protected bool GotoSamplePosition(bool isHeated)
        {
            SetStatus("Selecting Sample Inlet");

            if (Configuration.GetInletType(SequenceItem.Inlet).IsSingleCan())
            {
                return true;
            }

            if (!IsInletCommunicating())
            {
                return false;
            }

            switch (SequenceItem.Inlet)
            {
                case InletPositionTypes.One:
                    {
                        if (Configuration.GetInletType(SequenceItem.Inlet).IsATowerOrAny7032())
                        {
                            return SetTowerPosition();
                        }
                        else if (Configuration.InletOneValue.Is7650())
                        {
                            if (isHeated)
                            {
                                try
                                {
                                    // The mixing oven is stopped before the oven is opened, so the
                                    // gripper is not lowered into a running mixer.
                                    Instrument.Instrument7650.MixingOven.Stop();

                                    // The gripper is lowered at O2 only when OpenOven reports
                                    // success. IsPositionValid accepts O2 for heated samples to
                                    // match this.
                                    if (Instrument.Instrument7650.RobotCommands.OpenOven())
                                    {
                                        Instrument.Instrument7650.RobotCommands.LowerGripper("O2");
                                    }

                                    RecordTargetPositions();
                                }
                                catch (Exception ex)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex);
                                    RecordTargetPositions();
                                    return SetOnErrorContinueError(ex);
                                }
                            }
                            else
                            {
                                try
                                {
                                    Instrument.Instrument7650.RobotCommands.MoveToSamplePosition(SequenceItem.PositionName);
                                    RecordTargetPositions();
                                }
                                catch (Exception ex4)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex4);
                                    RecordTargetPositions();
                                    return SetOnErrorContinueError(ex4);
                                }
                            }
                        }
                        else if (Configuration.InletOneValue.Is7410())
                        {
                            bool result12 = false;
                            try
                            {
                                result12 = Instrument.Instrument7410.MoveToPosition(SequenceItem.Position);
                            }
                            catch (Exception ex5)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex5);
                            }

                            if (!result12)
                            {
                                bool result2 = false;
                                try
                                {
                                    result2 = Instrument.Instrument7410.MoveToPosition(SequenceItem.Position);
                                }
                                catch (Exception ex6)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex6);
                                    return SetOnErrorContinueError(ex6);
                                }
                            }

                            // Runs after the move whether or not the retry succeeded, leaving the
                            // 7410 gripper down for sampling.
                            if (Instrument.Instrument7410.IsGripperRaised)
                            {
                                Instrument.Instrument7410.LowerGripper();
                            }
                        }

                        break;
                    }

                case InletPositionTypes.Empty:
                case InletPositionTypes.Four: break;

                case InletPositionTypes.Three:
                case InletPositionTypes.Two:
                    {
                        if (Configuration.GetInletType(SequenceItem.Inlet).IsATowerOrAny7032())
                        {
                            return SetTowerPosition();
                        }
                        break;
                    }

                default: break;
            }

            return true;
        }

        /// <summary>
        /// Unlike the sample methods, an Empty inlet returns true here before the communication
        /// check. Only inlet One does any work: the 7650 goes to F2, and the 7410 goes to He with
        /// one retry and then lowers its gripper.
        /// </summary>
        protected bool GotoFlushPosition()
        {
            SetStatus("Selecting Flush Inlet");

            if (SequenceItem.Inlet == InletPositionTypes.Empty || Configuration.GetInletType(SequenceItem.Inlet).IsSingleCan())
            {
                return true;
            }

            if (!IsInletCommunicating())
            {
                return false;
            }

            switch (SequenceItem.Inlet)
            {
                case InletPositionTypes.One:
                    {
                        if (Configuration.InletOneValue.Is7650())
                        {
                            try
                            {
                                Instrument.Instrument7650.RobotCommands.MoveToSamplePosition("F2");
                                RecordTargetPositions();
                            }
                            catch (Exception ex)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex);
                                RecordTargetPositions();
                                return SetOnErrorContinueError(ex);
                            }
                        }
                        else if (Configuration.InletOneValue.Is7410())
                        {
                            bool result10 = false;
                            try
                            {
                                // The 7410 flush uses the named position He, with the same single
                                // retry as the sample moves.
                                result10 = Instrument.Instrument7410.MoveToPosition("He");
                            }
                            catch (Exception ex4)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex4);
                            }

                            if (!result10)
                            {
                                bool result6 = false;
                                try
                                {
                                    result6 = Instrument.Instrument7410.MoveToPosition("He");
                                }
                                catch (Exception ex5)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex5);
                                    return SetOnErrorContinueError(ex5);
                                }
                            }

                            if (Instrument.Instrument7410.IsGripperRaised)
                            {
                                Instrument.Instrument7410.LowerGripper();
                            }
                        }
                        break;
                    }

                case InletPositionTypes.Empty: break;

                case InletPositionTypes.Four:
                case InletPositionTypes.Three:
                case InletPositionTypes.Two:
                default: break;
            }

            return true;
        }

        /// <summary>
        /// Mirrors GotoFlushPosition, except that the 7650 goes to F1 and the 7410 gripper is not
        /// lowered after the move to He.
        /// </summary>
        protected bool GotoF1BakePosition()
        {
            SetStatus("Selecting Bake Position");

            if (SequenceItem.Inlet == InletPositionTypes.Empty || Configuration.GetInletType(SequenceItem.Inlet).IsSingleCan())
            {
                return true;
            }

            if (!IsInletCommunicating())
            {
                return false;
            }

            switch (SequenceItem.Inlet)
            {
                case InletPositionTypes.One:
                    {
                        if (Configuration.InletOneValue.Is7650())
                        {
                            try
                            {
                                Instrument.Instrument7650.RobotCommands.MoveToSamplePosition("F1");
                                RecordTargetPositions();
                            }
                            catch (Exception ex)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex);
                                RecordTargetPositions();
                                return SetOnErrorContinueError(ex);
                            }
                        }
                        else if (Configuration.InletOneValue.Is7410())
                        {
                            bool result10 = false;
                            try
                            {
                                result10 = Instrument.Instrument7410.MoveToPosition("He");
                            }
                            catch (Exception ex4)
                            {
                                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex4);
                            }

                            if (!result10)
                            {
                                bool result6 = false;
                                try
                                {
                                    result6 = Instrument.Instrument7410.MoveToPosition("He");
                                }
                                catch (Exception ex5)
                                {
                                    Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex5);
                                    return SetOnErrorContinueError(ex5);
                                }
                            }
                        }
                        break;
                    }

                case InletPositionTypes.Empty: break;

                case InletPositionTypes.Four:
                case InletPositionTypes.Three:
                case InletPositionTypes.Two:
                default: break;
            }

            return true;
        }

        /// <summary>
        /// Reports the 7200's GC-ready flag as read through its GCReady interface.
        /// </summary>
        protected bool IsGCReady()
        {
            return Instrument.Instrument7200.GCReady.IsGCReadyB;
        }

        /// <summary>
        /// Always false when the 7200 is silent, even for a single-can inlet. Rotary samplers are
        /// looked up by the inlet's integer value, the 7650 and 7410 use their own communication
        /// flags, and any other inlet type counts as not communicating.
        /// </summary>
        protected bool IsInletCommunicating()
        {
            if (!Communication.Is7200Communicating)
            {
                return false;
            }

            var inlet = Configuration.GetInletType(SequenceItem.Inlet);

            if (inlet.IsSingleCan())
            {
                return true;
            }
            else if (inlet.IsRotaryAutoSampler())
            {
                return RotaryAutoSamplers[SequenceItem.Inlet.ToInt32()].IsCommunicating;
            }
            else if (inlet.Is7650())
            {
                return Communication.Is7650Communicating;
            }
            else if (inlet.Is7410())
            {
                return Communication.Is7410Communicating;
            }

            return false;
        }

        /// <summary>
        /// Skips verification (returns true) for an inlet at or below Empty or a zero sample
        /// volume. Otherwise it compares the position reported by GetPosition with PositionName.
        /// For example, a tower on tray A reports "A" followed by the sampler's Position text, and
        /// that string must equal PositionName.
        /// </summary>
        protected bool IsPositionValid(bool isHeated)
        {
            if (SequenceItem.Inlet <= InletPositionTypes.Empty)
            {
                return true;
            }

            if (SequenceItem.SampleVolume == 0)
            {
                return true;
            }

            if (!IsInletCommunicating())
            {
                // A silent inlet sets an error and fails validation, because its position cannot
                // be read.
                SetError($"Inlet {SequenceItem.Inlet} not communicating. {SequenceItem.Inlet}");
                return false;
            }

            string currPosition = GetPosition(isHeated);
            if (currPosition == SequenceItem.PositionName)
            {
                return true;
            }
            else if (currPosition == "O2" & isHeated)
            {
                return true;
            }
            else
            {
                SetError($"Target position not reached. Cur: {currPosition}. Tar: {SequenceItem.Position}");
                return false;
            }
        }

        /// <summary>
        /// True only when all four hold: inlet One, inlet One configured as E7650, the 7650
        /// communicating, and a positive sample volume.
        /// </summary>
        protected bool GetIs7650Sample()
        {
            if (SequenceItem.Inlet == InletPositionTypes.One && Configuration.InletOneValue == InletTypes.E7650 && Instrument.Communication.Is7650Communicating && SequenceItem.SampleVolume > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same four checks as GetIs7650Sample, but for the E7410 configuration and its
        /// communication flag.
        /// </summary>
        protected bool GetIs7410Sample()
        {
            if (SequenceItem.Inlet == InletPositionTypes.One && Configuration.InletOneValue == InletTypes.E7410 && Instrument.Communication.Is7410Communicating && SequenceItem.SampleVolume > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Virtual so derived steps can add records. RecordEvent runs last, so the event's EndTime
        /// and duration are taken after the other snapshots.
        /// </summary>
        protected virtual void RecordEndOfStepData()
        {
            RecordZoneTemperatureData();
            RecordRotaryValvePositionsData();
            RecordAutoSamplerTemperaturesData();
            RecordEvent();
        }

        /// <summary>
        /// Flow type is stored as its enum number. Duration uses Math.Round with banker's rounding,
        /// so 12.5 s gives 12 and 13.5 s gives 14. Pressures and volumes are added at the end
        /// through RecordPressureData.
        /// </summary>
        protected void RecordFlowRateData(FlowTypes flowtype)
        {
            QAQCModel.Flow.HeaderId = Parameters.HeaderId;
            QAQCModel.Flow.Step = UniqueId;
            QAQCModel.Flow.FlowTypeId = (long)flowtype;
            QAQCModel.Flow.FlowRate = FlowController.FlowRate;
            QAQCModel.Flow.FlowRateSetpoint = FlowController.FlowRateSetpoint;
            QAQCModel.Flow.DurationInSeconds = (long)Math.Round(Elapsed.TotalSeconds, 0);
            QAQCModel.Flow.InitialProportionalValveDAC = FlowController.StartingDAC;
            QAQCModel.Flow.FinalProportionalValveDAC = FlowController.FinalDAC;

            RecordPressureData();
        }

        /// <summary>
        /// The error text is copied onto the sequence item only when the base accepted it and an
        /// item exists, so the sequence list shows why this sample failed.
        /// </summary>
        protected override bool SetError(string value, bool isErrored = true)
        {
            bool result = base.SetError(value, isErrored);
            if (result && Parameters.SequenceItem != null)
            {
                Parameters.SequenceItem.Error = Error;
            }

            return result;
        }

        /// <summary>
        /// Converts the item's position string to an E7016 position and asks the inlet's rotary
        /// sampler to go there. A missing sampler returns false without setting an error. A
        /// conversion or move exception is logged and always sets a blocking error, regardless of
        /// the continue-on-error setting.
        /// </summary>
        protected bool SetTowerPosition()
        {
            try
            {
                E7016Positions position = E7016PositionsConverter.GetE7016PositionFromString(SequenceItem.Position);
                RotaryInstrumentBase? rotaryAutoSampler = Instrument.RotaryAutoSamplers[SequenceItem.Inlet.ToInt32()];

                if (rotaryAutoSampler is null)
                {
                    return false;
                }

                return rotaryAutoSampler.GotoPosition(position);
            }
            catch (Exception ex)
            {
                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, ex);
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                SetError($"Inlet: {SequenceItem.Inlet} Tower failed to move to position: {SequenceItem.Position}");
            }

            return false;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Builds the current position in the same format as PositionName so IsPositionValid can
        /// compare the two strings. The Error inlet type throws, and single-can and 7410 inlets
        /// simply echo PositionName, so they always pass the comparison.
        /// </summary>
        private string GetPosition(bool isHeated)
        {
            switch (Configuration.GetInletType(SequenceItem.Inlet))
            {
                case InletTypes.Error:
                    throw new NotImplementedException();

                case InletTypes.SingleCan:
                    return SequenceItem.PositionName;

                case InletTypes.E7016CA2:
                case InletTypes.E7016D:
                case InletTypes.E7032:
                    {
                        // A missing rotary sampler falls back to PositionName, so validation
                        // passes instead of failing on a null sampler.
                        RotaryInstrumentBase? rotaryAutoSampler = Instrument.RotaryAutoSamplers[SequenceItem.Inlet.ToInt32()];
                        if (rotaryAutoSampler == null)
                        {
                            return SequenceItem.PositionName;
                        }

                        return $"{SequenceItem.Tray}{rotaryAutoSampler.Position.ToString()}";
                    }

                case InletTypes.E7650:
                    // to be safe, putting O2 here becuase that is where the heating of the sample is done to avoid any issues with it being at a different position than F1-F4
                    if (isHeated)
                    {
                        return "O2";
                    }
                    return SequenceItem.PositionName;

                case InletTypes.E7410:
                    return SequenceItem.PositionName;
            }

            return SequenceItem.PositionName;
        }

        /// <summary>
        /// The flow controller volume comes from the configured reservoir when the 7200 is a CtsC2
        /// model; otherwise the true volume of a 6 L canister is used.
        /// </summary>
        private void Initialize()
        {
            if (Parameters != null)
            {
                _QAQCReportModel = new QAQCModel(Parameters.HeaderId);
            }

            if (Parameters.Configuration.E7200Value.Is7200CtsC2())
            {
                _FlowController = new FlowController(EventAggregator, Parameters.Configuration.ReservoirVolumeType.GetTrueVolumeML());
            }
            else
            {
                _FlowController = new FlowController(EventAggregator, VolumeTypes.Canister6L.GetTrueVolumeML());
            }
        }

        /// <summary>
        /// Fills one autosampler section depending on the inlet. Inlet One with E7650 records all
        /// 7650 zones, positions and trays; inlet One with a 7410 reuses the AS7650 section, with X
        /// holding the 7410 position; other inlets except Four record the rotary zones when a tower
        /// or 7032 is configured.
        /// </summary>
        private void RecordAutoSamplerTemperaturesData()
        {
            if (SequenceItem.Inlet == InletPositionTypes.One && Parameters.Configuration.InletOneValue == InletTypes.E7650)
            {
                QAQCModel.AS7650.HeaderId = Parameters.HeaderId;
                QAQCModel.AS7650.Step = UniqueId;
                QAQCModel.AS7650.Inlet = SequenceItem.Inlet.ToString();
                QAQCModel.AS7650.Position = SequenceItem.PositionName;
                // The int casts drop the fractional part, so a zone reading of 149.8 is stored as
                // 149.
                QAQCModel.AS7650.Gripper = (int)Instrument.Instrument7650.TemperatureZones.Gripper.Value;
                QAQCModel.AS7650.GripperSetpoint = (int)Instrument.Instrument7650.TemperatureZones.Gripper.Setpoint;
                QAQCModel.AS7650.JunctionBlock = (int)Instrument.Instrument7650.TemperatureZones.Junction.Value;
                QAQCModel.AS7650.JunctionBlockSetpoint = (int)Instrument.Instrument7650.TemperatureZones.Junction.Setpoint;
                QAQCModel.AS7650.LoopValve = (int)Instrument.Instrument7650.TemperatureZones.Loop.Value;
                QAQCModel.AS7650.LoopValveSetpoint = (int)Instrument.Instrument7650.TemperatureZones.Loop.Setpoint;
                QAQCModel.AS7650.Oven = (int)Instrument.Instrument7650.TemperatureZones.Oven.Value;
                QAQCModel.AS7650.OvenSetpoint = (int)Instrument.Instrument7650.TemperatureZones.Oven.Setpoint;
                QAQCModel.AS7650.TransferLine = (int)Instrument.Instrument7650.TemperatureZones.TransferLine.Value;
                QAQCModel.AS7650.TransferLineSetpoint = (int)Instrument.Instrument7650.TemperatureZones.TransferLine.Setpoint;
                QAQCModel.AS7650.TransferLine2 = (int)Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Value;
                QAQCModel.AS7650.TransferLine2Setpoint = (int)Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Setpoint;
                QAQCModel.AS7650.X = Instrument.Instrument7650.XPosition;
                QAQCModel.AS7650.Y = Instrument.Instrument7650.YPosition;
                QAQCModel.AS7650.Z = Instrument.Instrument7650.ZPosition;
                QAQCModel.AS7650.TrayA = (int)Instrument.Instrument7650.Configuration.TrayA;
                QAQCModel.AS7650.TrayB = (int)Instrument.Instrument7650.Configuration.TrayB;
            }
            else if (SequenceItem.Inlet == InletPositionTypes.One && Parameters.Configuration.InletOneValue.Is7410())
            {
                QAQCModel.AS7650.HeaderId = Parameters.HeaderId;
                QAQCModel.AS7650.Step = UniqueId;
                QAQCModel.AS7650.Inlet = SequenceItem.Inlet.ToString();
                QAQCModel.AS7650.Position = SequenceItem.PositionName;
                QAQCModel.AS7650.X = Instrument.Instrument7410.Position;
            }
            else if (SequenceItem.Inlet > InletPositionTypes.Empty && SequenceItem.Inlet != InletPositionTypes.Four && Configuration.HasTowerOrAny7032)
            {
                // When no rotary sampler exists for the inlet, the rotary section is left
                // unwritten.
                RotaryInstrumentBase? rotaryAutoSampler = Instrument.RotaryAutoSamplers[SequenceItem.Inlet.ToInt32()];
                if (rotaryAutoSampler is null)
                {
                    return;
                }

                QAQCModel.ASRotary.HeaderId = Parameters.HeaderId;
                QAQCModel.ASRotary.Step = UniqueId;
                QAQCModel.ASRotary.Inlet = SequenceItem.Inlet.ToString();
                QAQCModel.ASRotary.RotaryValve = (int)rotaryAutoSampler.TemperatureZones.RotaryValve.Value;
                QAQCModel.ASRotary.RotaryValveSetpoint = (int)rotaryAutoSampler.TemperatureZones.RotaryValve.Setpoint;
                QAQCModel.ASRotary.TransferLine = (int)rotaryAutoSampler.TemperatureZones.TransferLine.Value;
                QAQCModel.ASRotary.TransferLineSetpoint = (int)rotaryAutoSampler.TemperatureZones.TransferLine.Setpoint;
                QAQCModel.ASRotary.Sample = (int)rotaryAutoSampler.TemperatureZones.Sample.Value;
                QAQCModel.ASRotary.SampleSetpoint = (int)rotaryAutoSampler.TemperatureZones.Sample.Setpoint;
            }
        }

        /// <summary>
        /// StartTime comes from the step timer and EndTime is taken now. Duration uses the same
        /// banker's rounding as the flow record.
        /// </summary>
        private void RecordEvent()
        {
            QAQCModel.Event.HeaderId = Parameters.HeaderId;
            QAQCModel.Event.Step = UniqueId;
            QAQCModel.Event.DurationInSeconds = (long)Math.Round(Elapsed.TotalSeconds, 0);
            QAQCModel.Event.Error = Error;
            QAQCModel.Event.StartTime = TimerStartTime;
            QAQCModel.Event.EndTime = DateTime.Now;
        }

        /// <summary>
        /// The final system pressure is pushed into the controller from the live sensor first, so
        /// FinalSystemPressure reflects the moment of recording. Values are rounded to two places,
        /// so 14.6789 becomes 14.68.
        /// </summary>
        private void RecordPressureData()
        {
            FlowController.SetFinalSystemPressure(PressureSensors.System.Value);

            QAQCModel.Flow.InitialReservoirPressure = Math.Round(FlowController.InitialReservoirPressure, 2);
            QAQCModel.Flow.FinalReservoirPressure = Math.Round(FlowController.FinalReservoirPressure, 2);

            QAQCModel.Flow.InitialSystemPressure = Math.Round(FlowController.InitialSystemPressure, 2);
            QAQCModel.Flow.FinalSystemPressure = Math.Round(FlowController.FinalSystemPressure, 2);

            QAQCModel.Flow.Volume = Math.Round(FlowController.ExtendedVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(FlowController.VolumeSetpoint, 2);
        }

        /// <summary>
        /// Valve positions are stored as their enum text, and the matching sensor voltages are
        /// rounded to two decimal places.
        /// </summary>
        private void RecordRotaryValvePositionsData()
        {
            QAQCModel.RotaryValvePosition.HeaderId = Parameters.HeaderId;
            QAQCModel.RotaryValvePosition.Step = UniqueId;
            QAQCModel.RotaryValvePosition.LoopPosition = RotaryValveController.LoopValvePosition.ToString();
            QAQCModel.RotaryValvePosition.LoopVoltage = Math.Round(VoltageSensors.Loop.Value, 2);
            QAQCModel.RotaryValvePosition.TrapPosition = RotaryValveController.TrapValvePosition.ToString();
            QAQCModel.RotaryValvePosition.TrapVoltage = Math.Round(VoltageSensors.Trap.Value, 2);
            QAQCModel.RotaryValvePosition.StreamPosition = RotaryValveController.StreamSelectValvePosition.ToString();
            QAQCModel.RotaryValvePosition.StreamVoltage = Math.Round(VoltageSensors.Stream.Value, 2);
        }

        /// <summary>
        /// Each 7200 zone value and setpoint is cast to int?, which drops the fraction toward zero,
        /// so 39.9 becomes 39 and -0.5 becomes 0.
        /// </summary>
        private void RecordZoneTemperatureData()
        {
            QAQCModel.ZoneTemperature.HeaderId = Parameters.HeaderId;
            QAQCModel.ZoneTemperature.Step = UniqueId;

            QAQCModel.ZoneTemperature.BackRotaryValvePlate = (int?)Instrument.Instrument7200.TemperatureZones.BackRotary.Value;
            QAQCModel.ZoneTemperature.BackRotaryValvePlateSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.BackRotary.Setpoint;

            QAQCModel.ZoneTemperature.FrontRotaryValvePlate = (int?)Instrument.Instrument7200.TemperatureZones.FrontRotary.Value;
            QAQCModel.ZoneTemperature.FrontRotaryValvePlateSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.FrontRotary.Setpoint;

            QAQCModel.ZoneTemperature.GCTransferLine = (int?)Instrument.Instrument7200.TemperatureZones.GCTransferLine.Value;
            QAQCModel.ZoneTemperature.GCTransferLineSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.GCTransferLine.Setpoint;

            QAQCModel.ZoneTemperature.M1 = (int?)Instrument.Instrument7200.TemperatureZones.Trap1.Value;
            QAQCModel.ZoneTemperature.M1Setpoint = (int?)Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint;

            QAQCModel.ZoneTemperature.M2 = (int?)Instrument.Instrument7200.TemperatureZones.Trap2.Value;
            QAQCModel.ZoneTemperature.M2Setpoint = (int?)Instrument.Instrument7200.TemperatureZones.Trap2.Setpoint;

            QAQCModel.ZoneTemperature.M3 = (int?)Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value;
            QAQCModel.ZoneTemperature.M3Setpoint = (int?)Instrument.Instrument7200.TemperatureZones.CryoTrap3.Setpoint;

            QAQCModel.ZoneTemperature.M4 = (int?)Instrument.Instrument7200.TemperatureZones.C2Trap.Value;
            QAQCModel.ZoneTemperature.M4Setpoint = (int?)Instrument.Instrument7200.TemperatureZones.C2Trap.Setpoint;

            QAQCModel.ZoneTemperature.M1BulkHead = (int?)Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value;
            QAQCModel.ZoneTemperature.M1BulkHeadSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.M1BulkHead.Setpoint;

            QAQCModel.ZoneTemperature.M2BulkHead = (int?)Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value;
            QAQCModel.ZoneTemperature.M2BulkHeadSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.M2BulkHead.Setpoint;

            QAQCModel.ZoneTemperature.SampleTransferLine = (int?)Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Value;
            QAQCModel.ZoneTemperature.SampleTransferLineSetpoint = (int?)Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Setpoint;
        }

        /// <summary>
        /// With continue-on-error enabled, the error is recorded as non-blocking, the sample is
        /// flagged as errored, and true tells the caller to carry on. Otherwise a blocking error is
        /// set and false stops the step.
        /// </summary>
        private bool SetOnErrorContinueError(Exception ex)
        {
            if (Configuration.IsContinueOnErrorEnabled)
            {
                SetError(ex.Message, false);
                Parameters.IsSampleErrored = true;
                return true;
            }
            else
            {
                SetError(ex.Message, true);
                return false;
            }
        }

        /// <summary>
        /// String overload with the same continue-or-stop logic as the exception version.
        /// </summary>
        private bool SetOnErrorContinueError(string message)
        {
            if (Configuration.IsContinueOnErrorEnabled)
            {
                SetError(message, false);
                Parameters.IsSampleErrored = true;
                return true;
            }
            else
            {
                SetError(message, true);
                return false;
            }
        }

        #endregion Private Methods
    }
}
