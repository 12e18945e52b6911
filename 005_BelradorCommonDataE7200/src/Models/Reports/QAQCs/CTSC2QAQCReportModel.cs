/*
 * Builds a filled Telerik QAQC report for one stored run. GetQAQCReport loads the header, flows,
 * zone temperatures, autosampler readings, step "9" event, method settings and other data points
 * through QAQCDataSource, then SetReportParameters copies them onto a new CTSC2QAQCReport. Flows
 * and zone temperatures live in dictionaries behind getters that each read one fixed key and
 * return an empty object when it is absent, so the report code never tests for presence. Readings
 * become "actual (setpoint)" or "front/back (setpoint)" strings, and the calibration and sample
 * volumes also get a 0/1 tolerance flag. The COE parameter takes the first other data point whose
 * type id matches the type valued "IsContinueOnErrorEnabled", and is null if either is missing.
 * The getters and SetReportParameters read state that GetQAQCReport fills, so it must run first on
 * each instance.
 */
#region Imports

using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.E7200.Reports.QAQC;
using Belrador.Common.Extensions.Mathematics;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;

#endregion

namespace Belrador.Common.Data.E7200.Models.Reports.QAQCs
{
    /// <seealso cref="System.Object" />
    internal sealed class CTSC2QAQCReportModel
    {
        #region Variables

        /// <summary>
        /// Kept from the constructor and passed to a new QAQCDataSource on every GetQAQCReport
        /// call.
        /// </summary>
        private string _ConnectionString;

        /// <summary>
        /// Replaced on each GetQAQCReport call and used only while that call loads data.
        /// </summary>
        private QAQCDataSource _QAQCDataSource;

        private Header _Header;

        /// <summary>
        /// Autosampler readings for step "9", assigned only in the found-header branch of
        /// GetQAQCReport.
        /// </summary>
        private AS7650 _AS7650;

        /// <summary>
        /// Rotary autosampler readings for step "9", assigned only in the found-header branch of
        /// GetQAQCReport.
        /// </summary>
        private ASRotary _ASRotary;

        /// <summary>
        /// Step "9" event whose start and end times become SampleStartTime and SampleEndTime.
        /// </summary>
        private Event _Step9Event;

        /// <summary>
        /// Flows keyed by FlowTypes. Null until GetQAQCReport runs, which sets it in both branches,
        /// so the flow getters throw a NullReferenceException if read before that call.
        /// </summary>
        private IReadOnlyDictionary<FlowTypes, Flow> _FlowDictionary;

        /// <summary>
        /// Zone temperatures keyed by zone text. Each zone getter below reads one literal key, such
        /// as "7", "9", "12C" or "20A".
        /// </summary>
        private IReadOnlyDictionary<string, ZoneTemperature> _ZoneTemperatureDictionary;

        /// <summary>
        /// Values keyed by report parameter name. SetReportParameters copies every entry whose key
        /// equals a parameter name onto that parameter.
        /// </summary>
        private IReadOnlyDictionary<string, string> _MethodDictionary;

        /// <summary>
        /// Loaded on every call, even when the header is not found. Only the COE lookup in
        /// SetReportParameters reads it, to turn the "IsContinueOnErrorEnabled" value into a type
        /// id.
        /// </summary>
        private List<OtherDataPointType> _OtherDataPointTypes;

        /// <summary>
        /// Filled only in the found-header branch and searched by type id for the COE parameter.
        /// </summary>
        private List<OtherDataPoint> _OtherDataPoints;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="CTSC2QAQCReportModel"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public CTSC2QAQCReportModel(string connectionString)
        {
            // Localize...
            _ConnectionString = connectionString;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public Header Header
        {
            get
            {
                return _Header;
            }
            set
            {
                _Header = value;
            }
        }

        /// <summary>
        /// Gets or sets the method dictionary.
        /// </summary>
        /// <value>
        /// The method dictionary.
        /// </value>
        public IReadOnlyDictionary<string, string> MethodDictionary
        {
            get
            {
                return _MethodDictionary;
            }
            set
            {
                _MethodDictionary = value;
            }
        }

        /// <summary>
        /// Gets the as7650.
        /// </summary>
        /// <value>
        /// The as7650.
        /// </value>
        public AS7650 AS7650
        {
            get
            {
                return _AS7650;
            }
            private set
            {
                _AS7650 = value;
            }
        }

        /// <summary>
        /// Gets the ASRotary.
        /// </summary>
        /// <value>
        /// The ASRotary.
        /// </value>
        public ASRotary ASRotary
        {
            get
            {
                return _ASRotary;
            }
            private set
            {
                _ASRotary = value;
            }
        }

        /// <summary>
        /// Gets the bake out zone temperature.
        /// </summary>
        /// <value>
        /// The bake out zone temperature.
        /// </value>
        public ZoneTemperature BakeOutZoneTemperature
        {
            get
            {
                // Bake-out is zone "20A". A missing key yields a new empty ZoneTemperature on
                // every read, and each getter does two lookups (ContainsKey then the indexer).
                if (_ZoneTemperatureDictionary.ContainsKey("20A")) return _ZoneTemperatureDictionary["20A"];
                return new ZoneTemperature();
            }
        }

        /// <summary>
        /// Gets the calculate standard flow.
        /// </summary>
        /// <value>
        /// The calculate standard flow.
        /// </value>
        public Flow CalStdFlow
        {
            get
            {
                // Flow getters follow the same pattern: one FlowTypes value per getter, with a new
                // Flow as fallback. Values read from a missing flow are whatever a default Flow
                // holds.
                if (_FlowDictionary.ContainsKey(FlowTypes.CalibrationStandard)) return _FlowDictionary[FlowTypes.CalibrationStandard];
                return new Flow();
            }
        }

        /// <summary>
        /// Gets the inject zone temperature.
        /// </summary>
        /// <value>
        /// The inject zone temperature.
        /// </value>
        public ZoneTemperature InjectZoneTemperature
        {
            get
            {
                // Inject is zone "17". Its M4 reading also feeds Trap3DesorbTemperature.
                if (_ZoneTemperatureDictionary.ContainsKey("17")) return _ZoneTemperatureDictionary["17"];
                return new ZoneTemperature();
            }

        }

        /// <summary>
        /// Gets the int standard flow.
        /// </summary>
        /// <value>
        /// The int standard flow.
        /// </value>
        public Flow IntStdFlow
        {
            get
            {
                if (_FlowDictionary.ContainsKey(FlowTypes.InternalStandard)) return _FlowDictionary[FlowTypes.InternalStandard];
                return new Flow();
            }
        }

        /// <summary>
        /// Gets the m2 hold zone temperature.
        /// </summary>
        /// <value>
        /// The m2 hold zone temperature.
        /// </value>
        public ZoneTemperature M2HoldZoneTemperature
        {
            get
            {
                // M2 hold is zone "16". It feeds the three LN2Focus parameters.
                if (_ZoneTemperatureDictionary.ContainsKey("16")) return _ZoneTemperatureDictionary["16"];
                return new ZoneTemperature();
            }
        }

        /// <summary>
        /// Gets the m1 m2 transfer flow.
        /// </summary>
        /// <value>
        /// The m1 m2 transfer flow.
        /// </value>
        public Flow M1M2TransferFlow
        {
            get
            {
                if (_FlowDictionary.ContainsKey(FlowTypes.M1M2)) return _FlowDictionary[FlowTypes.M1M2];
                return new Flow();
            }
        }

        /// <summary>
        /// Gets the m1 m2 transfer zone temperature.
        /// </summary>
        /// <value>
        /// The m1 m2 transfer zone temperature.
        /// </value>
        public ZoneTemperature M1M2TransferZoneTemperature
        {
            get
            {
                // M1/M2 transfer is zone "13". It feeds the M1M2M1, M1M2M1BulkHead and M1M2M2
                // parameters.
                if (_ZoneTemperatureDictionary.ContainsKey("13")) return _ZoneTemperatureDictionary["13"];
                return new ZoneTemperature();
            }
        }

        /// <summary>
        /// Gets the m1 preheat zone temperature.
        /// </summary>
        /// <value>
        /// The m1 preheat zone temperature.
        /// </value>
        public ZoneTemperature M1PreheatZoneTemperature
        {
            get
            {
                // M1 preheat is zone "12C". Only the M1Preheat parameter reads it.
                if (_ZoneTemperatureDictionary.ContainsKey("12C")) return _ZoneTemperatureDictionary["12C"];
                return new ZoneTemperature();
            }
        }

        /// <summary>
        /// Gets the m2 preheat zone temperature.
        /// </summary>
        /// <value>
        /// The m2 preheat zone temperature.
        /// </value>
        public ZoneTemperature M2PreheatZoneTemperature
        {
            get
            {
                // M2 preheat is zone "15". It feeds both Trap3PreheatTemperature (M4) and
                // M2PreheatM2.
                if (_ZoneTemperatureDictionary.ContainsKey("15")) return _ZoneTemperatureDictionary["15"];
                return new ZoneTemperature();
            }
        }

        /// <summary>
        /// Gets the other data points.
        /// </summary>
        /// <value>
        /// The other data points.
        /// </value>
        public List<OtherDataPoint> OtherDataPoints
        {
            get
            {
                return _OtherDataPoints;
            }
            private set
            {
                _OtherDataPoints = value;
            }
        }

        /// <summary>
        /// Gets the sample flow.
        /// </summary>
        /// <value>
        /// The sample flow.
        /// </value>
        public Flow SampleFlow
        {
            get
            {
                if (_FlowDictionary.ContainsKey(FlowTypes.Sample)) return _FlowDictionary[FlowTypes.Sample];
                return new Flow();
            }
        }

        /// <summary>
        /// Gets the step9.
        /// </summary>
        /// <value>
        /// The step9.
        /// </value>
        public Event Step9
        {
            get
            {
                return _Step9Event;
            }
            private set
            {
                _Step9Event = value;
            }
        }

        /// <summary>
        /// Gets the sweep purge flow.
        /// </summary>
        /// <value>
        /// The sweep purge flow.
        /// </value>
        public Flow SweepPurgeFlow
        {
            get
            {
                // Sweep purge reads the FlowTypes.Flush entry.
                if (_FlowDictionary.ContainsKey(FlowTypes.Flush)) return _FlowDictionary[FlowTypes.Flush];
                return new Flow();
            }
        }

        /// <summary>
        /// Gets the trap zone temperature.
        /// </summary>
        /// <value>
        /// The trap zone temperature.
        /// </value>
        public ZoneTemperature TrapZoneTemperature
        {
            get
            {
                // The trap zone depends on the header. A calibration standard volume above zero
                // selects zone "7", so a volume of 20 reads "7" and a volume of 0 reads "9". If
                // the chosen key is missing, the other zone is not tried and an empty
                // ZoneTemperature is returned. Header must already be set.
                if (Header.CalibrationStandardVolume > 0)
                {
                    if (_ZoneTemperatureDictionary.ContainsKey("7")) return _ZoneTemperatureDictionary["7"];
                }
                else
                {
                    if (_ZoneTemperatureDictionary.ContainsKey("9")) return _ZoneTemperatureDictionary["9"];
                }

                return new ZoneTemperature();
            }
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// Gets the qaqc report.
        /// </summary>
        /// <param name="headerId">The header identifier.</param>
        /// <returns></returns>
        public Telerik.Reporting.Report GetQAQCReport(long headerId)
        {
            // Initialize...
            _QAQCDataSource = new QAQCDataSource(_ConnectionString);

            // Get the header...
            Header = _QAQCDataSource.GetHeader(headerId);

            // Fetched before the header check, so the COE lookup always has type ids to match
            // against.
            _OtherDataPointTypes = _QAQCDataSource.GetOtherDataPointTypes();

            // A HeaderId of 0 is taken to mean the run was not found, and all per-header queries
            // are skipped.
            if (Header.HeaderId != 0)
            {
                // Get the dictionary of flows by flow id...
                _FlowDictionary = _QAQCDataSource.GetFlowDictionary(headerId);

                // Get the dictionary of zone temperatures by zone number...
                _ZoneTemperatureDictionary = _QAQCDataSource.GetZoneTemperatureDictionary(headerId);

                // Get the as rotaries for step 9
                _ASRotary = _QAQCDataSource.GetASRotary(headerId, "9");

                // Both autosampler readings and the event are requested for step "9", the same
                // step the Step9 parameters report.
                _AS7650 = _QAQCDataSource.GetAS7650(headerId, "9");

                // Keys of this dictionary are matched against report parameter names in
                // SetReportParameters.
                _MethodDictionary = _QAQCDataSource.GetMethodDictionary(headerId);

                _Step9Event = _QAQCDataSource.GetEvent(headerId, "9");

                // OtherDataPoints is searched by type id for the COE parameter.
                _OtherDataPoints = _QAQCDataSource.GetOtherDataPoints(headerId);
            }
            else
            {
                // Empty dictionaries instead of null let every flow and zone getter fall through
                // to its empty default, and let the method-dictionary loop find no matches.
                _FlowDictionary = new Dictionary<FlowTypes, Flow>();

                _ZoneTemperatureDictionary = new Dictionary<string, ZoneTemperature>();

                _MethodDictionary = new Dictionary<string, string>();
            }

            // Parameters are filled even when the header was not found, so everything
            // SetReportParameters reads must tolerate a zero HeaderId. The flow, zone and method
            // dictionaries are left empty in that case.
            return SetReportParameters();
        }

        /// <summary>
        /// Formats the rotary valve.
        /// </summary>
        /// <param name="front"></param>
        /// <param name="back"></param>
        /// <param name="setpoint"></param>
        /// <returns>
        /// The front the back the (setpoint)
        /// </returns>
        private string FormattedRotaryValve(double? front, double? back, double? setpoint)
        {
            // Initialize...
            if (!front.HasValue && !back.HasValue && !setpoint.HasValue) return null;

            // The argument order 0, 2, 1 places back between front and setpoint, giving
            // "front/back (setpoint)". Front and back go through RoundNullables, while the
            // setpoint prints as given. A null setpoint prints as empty text, so front F and back
            // B with no setpoint give "F/B ()".
            return string.Format("{0}/{2} ({1})", front.RoundNullables(), setpoint, back.RoundNullables());
        }

        /// <summary>
        /// Formatteds the value.
        /// </summary>
        /// <param name="actual"></param>
        /// <param name="setpoint"></param>
        /// <returns>
        /// Actual setpoint
        /// </returns>
        private string FormattedValue(double? actual, double? setpoint, int decimals = 0)
        {
            // Initialize...
            if (!actual.HasValue && !setpoint.HasValue) return null;

            // Gives "actual (setpoint)", where actual goes through RoundNullables with decimals
            // and setpoint prints as given. For example, actual A with a null setpoint gives "A
            // ()". Flows pass 1 decimal; temperatures and autosampler values use the default 0.
            return string.Format("{0} ({1})", actual.RoundNullables(decimals), setpoint);
        }

        /// <summary>
        /// Validates the acceptable range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="setpoint">The setpoint.</param>
        /// <returns></returns>
        private int ValidateAcceptableVolumeRange(double? value, double? setpoint)
        {
            // Initialize...
            if (!value.HasValue || !setpoint.HasValue) return 0;

            // Check a 20 mL standard...
            if ((setpoint <= 20) && (value < (setpoint - 2) || value > (setpoint + 2))) return 1;

            // Check for a 500 mL standard...
            if ((setpoint > 20) && (value < (setpoint - 4) || value > (setpoint + 4))) return 1;

            // Returns 1 when value lies outside setpoint ±2 for setpoints up to 20, or ±4 above
            // 20; the bounds are inclusive. Setpoint 20 accepts 18 through 22, so 17.9 gives 1.
            // Setpoint 500 accepts 496 through 504, so 503 gives 0. Any setpoint above 20 uses the
            // ±4 band. A missing value or setpoint gives 0, meaning no warning.
            return 0;
        }

        /// <summary>
        /// Sets the report parameters.
        /// </summary>
        /// <returns></returns>
        private Telerik.Reporting.Report SetReportParameters()
        {
            // Declare...
            CTSC2QAQCReport report = new CTSC2QAQCReport();

            // Uses the header id as text, for example 1234 becomes "1234", and "0" when no header
            // was found.
            report.DocumentName = Header.HeaderId.ToString();

            // Check for method dictionary...
            foreach (ReportParameter reportParameter in report.ReportParameters)
            {
                // Merges multiple instances of the parameter into a single entity...
                reportParameter.Mergeable = false;

                // Allow null indicates that a parameter can have null (Nothing in Visual Basic) value...
                reportParameter.AllowNull = true;

                // Dictionary values are applied before the explicit assignments below, so a
                // same-named parameter set later overwrites them. Any exception from the lookup or
                // assignment, including a null MethodDictionary, marks only that parameter "Error"
                // and the loop continues. AllowNull, set above, lets the formatting helpers' null
                // results be assigned.
                try
                {
                    if (MethodDictionary.ContainsKey(reportParameter.Name)) report.ReportParameters[reportParameter.Name].Value = MethodDictionary[reportParameter.Name];
                }
                catch (Exception)
                {
                    report.ReportParameters[reportParameter.Name].Value = "Error";
                }
            }

            // Header fields are copied unformatted and take precedence over any method-dictionary
            // value of the same name.
            report.ReportParameters["HeaderId"].Value = Header.HeaderId;

            report.ReportParameters["UniqueGuid"].Value = Header.UniqueGuid;

            report.ReportParameters["SequenceId"].Value = Header.SequenceID;

            report.ReportParameters["MethodName"].Value = Header.MethodName;

            report.ReportParameters["SampleName"].Value = Header.SampleName;

            report.ReportParameters["InjectTime"].Value = Header.InjectTime;

            report.ReportParameters["SoftwareVersion"].Value = Header.SoftwareVersion;

            report.ReportParameters["SystemId"].Value = Header.SystemID;
            
            report.ReportParameters["SerialNumber"].Value = Header.SerialNumber;
            
            report.ReportParameters["Inlet"].Value = Header.Inlet;

            report.ReportParameters["AutoSampler"].Value = Header.AutoSampler;

            report.ReportParameters["AutoSamplerPosition"].Value = Header.AutoSamplerPosition;

            // Each flow block has the same layout: volume and flow rate as "actual (setpoint)"
            // with one decimal of actual, duration in minutes, and four pressures through
            // RoundNullables(2). The layout repeats for calibration, sample, sweep purge and M1/M2
            // transfer.
            report.ReportParameters["IntStdVolume"].Value = FormattedValue(IntStdFlow.Volume, IntStdFlow.VolumeSetpoint, 1);

            report.ReportParameters["IntStdFlow"].Value = FormattedValue(IntStdFlow.FlowRate, IntStdFlow.FlowRateSetpoint, 1);

            // Seconds become minutes formatted "N2" in the current culture. For example, 90 s
            // gives 1.5, shown as "1.50", and 7200 s gives "120.00". N2 adds group separators, so
            // 90000 s shows "1,500.00" under en-US. TimeSpan.FromSeconds throws for NaN or
            // out-of-range input.
            report.ReportParameters["IntStdTime"].Value = TimeSpan.FromSeconds(IntStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");

            report.ReportParameters["IntStdSysPsiaInit"].Value = IntStdFlow.InitialSystemPressure.RoundNullables(2);

            report.ReportParameters["IntStdSysPsiaFinal"].Value = IntStdFlow.FinalSystemPressure.RoundNullables(2);

            report.ReportParameters["IntStdResPsiaInit"].Value = IntStdFlow.InitialReservoirPressure.RoundNullables(2);

            report.ReportParameters["IntStdResPsiaFinal"].Value = IntStdFlow.FinalReservoirPressure.RoundNullables(2);

            // Flag computed from the same volume and setpoint shown in CalStdVolume, where 1 means
            // out of tolerance.
            report.ReportParameters["CalStdWarning"].Value = ValidateAcceptableVolumeRange(CalStdFlow.Volume, CalStdFlow.VolumeSetpoint);

            report.ReportParameters["CalStdVolume"].Value = FormattedValue(CalStdFlow.Volume, CalStdFlow.VolumeSetpoint, 1);

            report.ReportParameters["CalStdFlow"].Value = FormattedValue(CalStdFlow.FlowRate, CalStdFlow.FlowRateSetpoint, 1);

            report.ReportParameters["CalStdTime"].Value = TimeSpan.FromSeconds(CalStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");

            report.ReportParameters["CalStdSysPsiaInit"].Value = CalStdFlow.InitialSystemPressure.RoundNullables(2);

            report.ReportParameters["CalStdSysPsiaFinal"].Value = CalStdFlow.FinalSystemPressure.RoundNullables(2);

            report.ReportParameters["CalStdResPsiaInit"].Value = CalStdFlow.InitialReservoirPressure.RoundNullables(2);

            report.ReportParameters["CalStdResPsiaFinal"].Value = CalStdFlow.FinalReservoirPressure.RoundNullables(2);

            // The sample volume gets the same flag. Sweep purge and M1/M2 transfer get none.
            report.ReportParameters["SampleWarning"].Value = ValidateAcceptableVolumeRange(SampleFlow.Volume, SampleFlow.VolumeSetpoint);

            report.ReportParameters["SampleVolume"].Value = FormattedValue(SampleFlow.Volume, SampleFlow.VolumeSetpoint, 1);

            report.ReportParameters["SampleFlow"].Value = FormattedValue(SampleFlow.FlowRate, SampleFlow.FlowRateSetpoint, 1);

            report.ReportParameters["SampleTime"].Value = TimeSpan.FromSeconds(SampleFlow.DurationInSeconds).TotalMinutes.ToString("N2");

            report.ReportParameters["SampleSysPsiaInit"].Value = SampleFlow.InitialSystemPressure.RoundNullables(2);

            report.ReportParameters["SampleSysPsiaFinal"].Value = SampleFlow.FinalSystemPressure.RoundNullables(2);

            report.ReportParameters["SampleResPsiaInit"].Value = SampleFlow.InitialReservoirPressure.RoundNullables(2);

            report.ReportParameters["SampleResPsiaFinal"].Value = SampleFlow.FinalReservoirPressure.RoundNullables(2);

            report.ReportParameters["SweepPurgeVolume"].Value = FormattedValue(SweepPurgeFlow.Volume, SweepPurgeFlow.VolumeSetpoint, 1);

            report.ReportParameters["SweepPurgeFlow"].Value = FormattedValue(SweepPurgeFlow.FlowRate, SweepPurgeFlow.FlowRateSetpoint, 1);

            report.ReportParameters["SweepPurgeTime"].Value = TimeSpan.FromSeconds(SweepPurgeFlow.DurationInSeconds).TotalMinutes.ToString("N2");

            report.ReportParameters["SweepPurgeSysPsiaInit"].Value = SweepPurgeFlow.InitialSystemPressure.RoundNullables(2);

            report.ReportParameters["SweepPurgeSysPsiaFinal"].Value = SweepPurgeFlow.FinalSystemPressure.RoundNullables(2);

            report.ReportParameters["SweepPurgeResPsiaInit"].Value = SweepPurgeFlow.InitialReservoirPressure.RoundNullables(2);

            report.ReportParameters["SweepPurgeResPsiaFinal"].Value = SweepPurgeFlow.FinalReservoirPressure.RoundNullables(2);

            report.ReportParameters["M1M2TransferVolume"].Value = FormattedValue(M1M2TransferFlow.Volume, M1M2TransferFlow.VolumeSetpoint, 1);

            report.ReportParameters["M1M2TransferFlow"].Value = FormattedValue(M1M2TransferFlow.FlowRate, M1M2TransferFlow.FlowRateSetpoint, 1);

            report.ReportParameters["M1M2TransferTime"].Value = TimeSpan.FromSeconds(M1M2TransferFlow.DurationInSeconds).TotalMinutes.ToString("N2");

            report.ReportParameters["M1M2TransferSysPsiaInit"].Value = M1M2TransferFlow.InitialSystemPressure.RoundNullables(2);

            report.ReportParameters["M1M2TransferSysPsiaFinal"].Value = M1M2TransferFlow.FinalSystemPressure.RoundNullables(2);

            report.ReportParameters["M1M2TransferResPsiaInit"].Value = M1M2TransferFlow.InitialReservoirPressure.RoundNullables(2);

            report.ReportParameters["M1M2TransferResPsiaFinal"].Value = M1M2TransferFlow.FinalReservoirPressure.RoundNullables(2);
            
            // Temperatures use FormattedValue's default of 0 decimals for the actual reading.
            report.ReportParameters["M1Preheat"].Value = FormattedValue(M1PreheatZoneTemperature.M1, M1PreheatZoneTemperature.M1Setpoint);

            // Trap readings come from zone "7" or "9" as TrapZoneTemperature chooses, re-evaluated
            // on each read in this block.
            report.ReportParameters["TrapM1"].Value = FormattedValue(TrapZoneTemperature.M1, TrapZoneTemperature.M1Setpoint);

            report.ReportParameters["TrapM1BulkHead"].Value = FormattedValue(TrapZoneTemperature.M1BulkHead, TrapZoneTemperature.M1BulkHeadSetpoint);

            report.ReportParameters["TrapM2"].Value = FormattedValue(TrapZoneTemperature.M2, TrapZoneTemperature.M2Setpoint);
            
            report.ReportParameters["TrapM2BulkHead"].Value = FormattedValue(TrapZoneTemperature.M2BulkHead, TrapZoneTemperature.M2BulkHeadSetpoint);

            // Assigned unformatted, so this parameter receives the nullable number itself rather
            // than a string.
            report.ReportParameters["TrapM3"].Value = TrapZoneTemperature.M3; // No Setpoint...

            // Only the front plate's setpoint is passed, and it appears after both the front and
            // back readings.
            report.ReportParameters["TrapRotaryValvePlate"].Value = FormattedRotaryValve(TrapZoneTemperature.FrontRotaryValvePlate, TrapZoneTemperature.BackRotaryValvePlate, TrapZoneTemperature.FrontRotaryValvePlateSetpoint);

            // The four Trap3 temperatures are M4 readings from four zones: trapping from the trap
            // zone, preheat from "15", desorb from "17" and bake-out from "20A".
            report.ReportParameters["Trap3TrappingTemperature"].Value = FormattedValue(TrapZoneTemperature.M4, TrapZoneTemperature.M4Setpoint);

            report.ReportParameters["Trap3PreheatTemperature"].Value = FormattedValue(M2PreheatZoneTemperature.M4, M2PreheatZoneTemperature.M4Setpoint);

            report.ReportParameters["Trap3DesorbTemperature"].Value = FormattedValue(InjectZoneTemperature.M4, InjectZoneTemperature.M4Setpoint);

            report.ReportParameters["Trap3BakeOutTemperature"].Value = FormattedValue(BakeOutZoneTemperature.M4, BakeOutZoneTemperature.M4Setpoint);

            report.ReportParameters["Trap4SampleLine"].Value = FormattedValue(TrapZoneTemperature.SampleTransferLine, TrapZoneTemperature.SampleTransferLineSetpoint);

            // Transfer-zone readings come from zone "13".
            report.ReportParameters["M1M2M1"].Value = FormattedValue(M1M2TransferZoneTemperature.M1, M1M2TransferZoneTemperature.M1Setpoint);

            report.ReportParameters["M1M2M1BulkHead"].Value = FormattedValue(M1M2TransferZoneTemperature.M1BulkHead, M1M2TransferZoneTemperature.M1BulkHeadSetpoint);

            report.ReportParameters["M1M2M2"].Value = FormattedValue(M1M2TransferZoneTemperature.M2, M1M2TransferZoneTemperature.M2Setpoint);
            
            report.ReportParameters["M2PreheatM2"].Value = FormattedValue(M2PreheatZoneTemperature.M2, M2PreheatZoneTemperature.M2Setpoint);

            // The LN2 focus values come from the M2 hold zone "16".
            report.ReportParameters["LN2FocusM2"].Value = FormattedValue(M2HoldZoneTemperature.M2, M2HoldZoneTemperature.M2Setpoint);

            report.ReportParameters["LN2FocusM2BulkHead"].Value = FormattedValue(M2HoldZoneTemperature.M2BulkHead, M2HoldZoneTemperature.M2BulkHeadSetpoint);

            report.ReportParameters["LN2FocusM3"].Value = FormattedValue(M2HoldZoneTemperature.M3, M2HoldZoneTemperature.M3Setpoint);

            report.ReportParameters["InjectM3"].Value = FormattedValue(InjectZoneTemperature.M3, InjectZoneTemperature.M3Setpoint);

            report.ReportParameters["InjectGCTransferLine"].Value = FormattedValue(InjectZoneTemperature.GCTransferLine, InjectZoneTemperature.GCTransferLineSetpoint);

            report.ReportParameters["BakeOutM1"].Value = FormattedValue(BakeOutZoneTemperature.M1, BakeOutZoneTemperature.M1Setpoint);
            
            report.ReportParameters["BakeOutM1BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M1BulkHead, BakeOutZoneTemperature.M1BulkHeadSetpoint);
            
            report.ReportParameters["BakeOutM2"].Value = FormattedValue(BakeOutZoneTemperature.M2, BakeOutZoneTemperature.M2Setpoint);
            
            report.ReportParameters["BakeOutM2BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M2BulkHead, BakeOutZoneTemperature.M2BulkHeadSetpoint);
            
            report.ReportParameters["BakeOutM3"].Value = BakeOutZoneTemperature.M3;  // No Setpoint Available...
            
            report.ReportParameters["BakeOutRotaryValvePlate"].Value = FormattedRotaryValve(BakeOutZoneTemperature.FrontRotaryValvePlate, BakeOutZoneTemperature.BackRotaryValvePlate, BakeOutZoneTemperature.FrontRotaryValvePlateSetpoint);

            // These autosampler reads depend on AS7650 and ASRotary as set by the found-header
            // branch for step "9".
            report.ReportParameters["AS7650Gripper"].Value = FormattedValue(AS7650.Gripper, AS7650.GripperSetpoint);

            report.ReportParameters["AS7650TransferLine"].Value = FormattedValue(AS7650.TransferLine, AS7650.TransferLineSetpoint);

            report.ReportParameters["AS7650Oven"].Value = FormattedValue(AS7650.Oven, AS7650.OvenSetpoint);

            report.ReportParameters["AS7650LoopValve"].Value = FormattedValue(AS7650.LoopValve, AS7650.LoopValveSetpoint);

            report.ReportParameters["RotASRotaryValve"].Value = FormattedValue(ASRotary.RotaryValve, ASRotary.RotaryValveSetpoint);

            report.ReportParameters["RotASTransferLine"].Value = FormattedValue(ASRotary.TransferLine, ASRotary.TransferLineSetpoint);

            report.ReportParameters["RotASSample"].Value = FormattedValue(ASRotary.Sample, ASRotary.SampleSetpoint);

            // Load the COE header report (from legacy version the Continue of Error was maintained on a constant eventually moved to a checkbox)
            report.ReportParameters["COE"].Value = OtherDataPoints?.Where(x => x.OtherDataPointTypeId == _OtherDataPointTypes.Where(i => i.Value == "IsContinueOnErrorEnabled").FirstOrDefault()?.OtherDataPointTypeId).FirstOrDefault()?.Value;

            // Start and end times are copied from the step "9" event without formatting.
            report.ReportParameters["SampleStartTime"].Value = Step9.StartTime;
            
            report.ReportParameters["SampleEndTime"].Value = Step9.EndTime;

            // X and Y positions use the same "actual (setpoint)" format as temperatures, with 0
            // decimals.
            report.ReportParameters["AS_X"].Value = FormattedValue(AS7650.X, AS7650.XSetpoint);

            report.ReportParameters["AS_Y"].Value = FormattedValue(AS7650.Y, AS7650.YSetpoint);
            


            // The report carries only parameter values; rendering it is up to the caller.
            return report;
        }

        #endregion
    }
}
