/*
 * Loads one QAQC run through a QAQCDataSource opened from the stored connection string, then
 * copies the results into the named parameters of a new V3QAQCReport, which it returns.
 * GetQAQCReport runs the steps in order: LoadQAQCData fetches the header first, then flows, zone
 * temperatures, autosampler readings, method values, a step "9" event and other data points, and
 * SetReportParameters reads those properties back. Every fetch after the header only queries when
 * Header.HeaderId is nonzero, but the method-parameter and data-point-type lookup lists are always
 * loaded. Readings are mostly shown as "actual (setpoint)" text, and two volumes also get
 * out-of-range flags.
 */
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.E7200.Reports.QAQC;
using Belrador.Common.Extensions.Mathematics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Data.E7200.Models.Reports.QAQCs
{
    /// <summary>
    /// Each call to GetQAQCReport replaces the data source and reassigns the loaded fields, so an
    /// instance holds the data of the most recent header id only. Fields whose fetch is skipped
    /// keep whatever an earlier call stored.
    /// </summary>
    internal sealed class QAQCReportModel
    {
        #region Private Fields

        /// <summary>
        /// Autosampler readings for step "9". The gripper, transfer line and oven parameters use
        /// them only for 7650 autosamplers, but AS_X and AS_Y read them in every case.
        /// </summary>
        private AS7650 _AS7650;

        private ASRotary _ASRotary;

        /// <summary>
        /// Each zone temperature comes from one step number queried in GetZoneTemperatures.
        /// </summary>
        private ZoneTemperature _BakeOutZoneTemperature;
        private Flow _CalStdFlow;
        /// <summary>
        /// Kept so that InitalizeQAQCDataSource can build a new data source on every load.
        /// </summary>
        private string _ConnectionString;
        private Header _Header;
        private long _HeaderId;
        private ZoneTemperature _InjectZoneTemperature;
        private Flow _IntStdFlow;
        private ZoneTemperature _LN2FocusZoneTemperature;
        private Flow _M1M2TransferFlow;
        private ZoneTemperature _M1M2TransferZoneTemperature;
        private ZoneTemperature _M2PreheatZoneTemperature;
        /// <summary>
        /// Method values for the header; each row is matched to a name in _MethodParameter through
        /// MethodParameterId.
        /// </summary>
        private List<Method> _Method;
        /// <summary>
        /// Lookup list that turns a parameter name such as "InjectionDuration" into the
        /// MethodParameterId that Method rows carry.
        /// </summary>
        private List<MethodParameter> _MethodParameter;
        private List<OtherDataPoint> _OtherDataPoints;
        private QAQCDataSource _QAQCDataSource;
        private Flow _SampleFlow;
        private Event _Step9Event;
        private Flow _SweepPurgeFlow;
        private ZoneTemperature _TrapZoneTemperature;

        /// <summary>
        /// Lookup list that turns a data point name such as "IsContinueOnErrorEnabled" into the id
        /// that OtherDataPoints rows carry.
        /// </summary>
        private List<OtherDataPointType> _OtherDataPointTypes;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Only stores the connection string. No data source is built and no query runs until
        /// GetQAQCReport is called.
        /// </summary>
        public QAQCReportModel(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion Public Constructors

        #region Public Properties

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

        public ZoneTemperature BakeOutZoneTemperature
        {
            get
            {
                return _BakeOutZoneTemperature;
            }

            private set
            {
                _BakeOutZoneTemperature = value;
            }
        }

        public Flow CalStdFlow
        {
            get
            {
                return _CalStdFlow;
            }

            private set
            {
                _CalStdFlow = value;
            }
        }

        /// <summary>
        /// Unlike the other properties, the setter is public. GetHeader still overwrites it on
        /// every load.
        /// </summary>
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

        public long HeaderId
        {
            get
            {
                return _HeaderId;
            }

            private set
            {
                _HeaderId = value;
            }
        }

        public ZoneTemperature InjectZoneTemperature
        {
            get
            {
                return _InjectZoneTemperature;
            }

            private set
            {
                _InjectZoneTemperature = value;
            }
        }

        public Flow IntStdFlow
        {
            get
            {
                return _IntStdFlow;
            }

            private set
            {
                _IntStdFlow = value;
            }
        }

        public ZoneTemperature LN2FocusZoneTemperature
        {
            get
            {
                return _LN2FocusZoneTemperature;
            }

            private set
            {
                _LN2FocusZoneTemperature = value;
            }
        }

        public Flow M1M2TransferFlow
        {
            get
            {
                return _M1M2TransferFlow;
            }

            private set
            {
                _M1M2TransferFlow = value;
            }
        }

        public ZoneTemperature M1M2TransferZoneTemperature
        {
            get
            {
                return _M1M2TransferZoneTemperature;
            }

            private set
            {
                _M1M2TransferZoneTemperature = value;
            }
        }

        public ZoneTemperature M2PreheatZoneTemperature
        {
            get
            {
                return _M2PreheatZoneTemperature;
            }

            private set
            {
                _M2PreheatZoneTemperature = value;
            }
        }

        public List<Method> Method
        {
            get
            {
                return _Method;
            }

            private set
            {
                _Method = value;
            }
        }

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

        public Flow SampleFlow
        {
            get
            {
                return _SampleFlow;
            }

            private set
            {
                _SampleFlow = value;
            }
        }

        /// <summary>
        /// Backed by _Step9Event, and filled from the event of step "9". It supplies the sample
        /// start and end times.
        /// </summary>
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

        public Flow SweepPurgeFlow
        {
            get
            {
                return _SweepPurgeFlow;
            }

            private set
            {
                _SweepPurgeFlow = value;
            }
        }

        public ZoneTemperature TrapZoneTemperature
        {
            get
            {
                return _TrapZoneTemperature;
            }

            private set
            {
                _TrapZoneTemperature = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The load must come first, because SetReportParameters builds the whole report from the
        /// properties that LoadQAQCData assigns.
        /// </summary>
        public Telerik.Reporting.Report GetQAQCReport(long headerId)
        {
            LoadQAQCData(headerId);

            return SetReportParameters();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The format indexes the arguments out of order: {0} is front, {2} is back and {1} is
        /// setpoint, giving "front/back (setpoint)". For example, front 120, back 118 and setpoint
        /// 120 give "120/118 (120)". It returns null only when all three inputs are null. Otherwise
        /// any null reaching string.Format is written as empty text.
        /// </summary>
        private string FormattedRotaryValve(double? front, double? back, double? setpoint)
        {
            if (front == null && back == null && setpoint == null) return null;
            return string.Format("{0}/{2} ({1})", 
                front.RoundNullables(0), 
                setpoint,
                back.RoundNullables(0));
        }

        /// <summary>
        /// Produces "actual (setpoint)", with only the actual value passed through
        /// RoundNullables(decimals) and the setpoint written as stored. For example, actual 40 and
        /// setpoint 40 give "40 (40)". It returns null only when both are null.
        /// </summary>
        private string FormattedValue(double? actual, double? setpoint, int decimals = 0)
        {
            if (actual == null && setpoint == null) return null;
            return string.Format("{0} ({1})", actual.RoundNullables(decimals), setpoint);
        }

        /// <summary>
        /// The step key "9" is fixed. When the header id is zero, the property is not touched.
        /// </summary>
        private void GetAS7650(long headerId)
        {
            if (Header.HeaderId != 0)
            {
                AS7650 = _QAQCDataSource.GetAS7650(headerId, "9");
            }
        }

        private void GetASRotary(long headerId)
        {
            if (Header.HeaderId != 0)
            {
                ASRotary = _QAQCDataSource.GetASRotary(headerId, "9");
            }
        }

        /// <summary>
        /// Runs one query per flow type, five in all, and each result feeds its own group of report
        /// parameters.
        /// </summary>
        private void GetFlows(long headerId)
        {
            if (Header.HeaderId != 0)
            {
                IntStdFlow = _QAQCDataSource.GetFlow(headerId, Enums.FlowTypes.InternalStandard);
                CalStdFlow = _QAQCDataSource.GetFlow(headerId, Enums.FlowTypes.CalibrationStandard);
                SampleFlow = _QAQCDataSource.GetFlow(headerId, Enums.FlowTypes.Sample);
                SweepPurgeFlow = _QAQCDataSource.GetFlow(headerId, Enums.FlowTypes.Flush);
                M1M2TransferFlow = _QAQCDataSource.GetFlow(headerId, Enums.FlowTypes.M1M2);
            }
        }

        /// <summary>
        /// Must run before every other Get method, because each of them tests Header.HeaderId.
        /// </summary>
        private void GetHeader(long headerId)
        {
            Header = _QAQCDataSource.GetHeader(headerId);
        }

        /// <summary>
        /// The parameter list is loaded even for a zero header id. SetReportParameters searches it
        /// by name, so it must be filled before that lookup.
        /// </summary>
        private void GetMethod(long headerId)
        {
            _MethodParameter = _QAQCDataSource.GetMethodParameters();
            if (Header.HeaderId != 0)
            {
                Method = _QAQCDataSource.GetMethod(headerId);
            }
        }

        /// <summary>
        /// As in GetMethod, the type list loads unconditionally, while the per-header rows load
        /// only for a nonzero header id.
        /// </summary>
        private void GetOtherDataPoints(long headerId)
        {
            _OtherDataPointTypes = _QAQCDataSource.GetOtherDataPointTypes();
            if (Header.HeaderId != 0)
            {
                OtherDataPoints = _QAQCDataSource.GetOtherDataPoints(headerId);
            }
        }

        private void GetStep9(long headerId)
        {
            if (Header.HeaderId != 0)
            {
                Step9 = _QAQCDataSource.GetEvent(headerId, "9");
            }
        }

        /// <summary>
        /// The trap zone's step depends on the header. A calibration standard volume above zero
        /// selects step "7", and zero or less selects "9". For example, a volume of 5 reads step
        /// "7". The other five zones always use fixed steps.
        /// </summary>
        private void GetZoneTemperatures(long headerId)
        {
            if (Header.HeaderId != 0)
            {
                if (Header.CalibrationStandardVolume > 0)
                {
                    TrapZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "7");
                }
                else
                {
                    TrapZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "9");
                }

                M1M2TransferZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "13");
                M2PreheatZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "16");
                LN2FocusZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "17");
                InjectZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "18");
                BakeOutZoneTemperature = _QAQCDataSource.GetZoneTemperature(headerId, "20");
            }
        }

        /// <summary>
        /// A new instance is made on each load, so no data source outlives one report.
        /// </summary>
        private void InitalizeQAQCDataSource()
        {
            _QAQCDataSource = new QAQCDataSource(_ConnectionString);
        }

        /// <summary>
        /// The order matters. GetHeader sets Header, and each later Get uses Header.HeaderId to
        /// decide whether to query, while the headerId argument itself is what the queries use.
        /// </summary>
        private void LoadQAQCData(long headerId)
        {
            InitalizeQAQCDataSource();

            GetHeader(headerId);
            GetFlows(headerId);
            GetZoneTemperatures(headerId);
            GetASRotary(headerId);
            GetAS7650(headerId);
            GetMethod(headerId);
            GetStep9(headerId);
            GetOtherDataPoints(headerId);
        }

        /// <summary>
        /// Applies to every parameter the report defines. AllowNull is what permits parameters that
        /// this code leaves unset, or sets to a null FormattedValue result, to stay null.
        /// </summary>
        private void SetMergeableReportParametersToFalse(Telerik.Reporting.Report report)
        {
            foreach (var i in report.ReportParameters)
            {
                i.Mergeable = false;
                i.AllowNull = true;
            }
        }

        /// <summary>
        /// Returns 1 when the value falls outside the tolerance band around the setpoint, and 0
        /// when it is inside or when either input is null. The band is ±2 for setpoints up to 20
        /// and ±4 above that, and both bounds are inclusive. For example, with setpoint 20, a value
        /// of 22 gives 0 and 22.5 gives 1. With setpoint 25, a value of 29 gives 0 and 29.1 gives
        /// 1.
        /// </summary>
        private int ValidateAcceptableVolumeRange(double? value, double? setpoint)
        {
            if (value == null || setpoint == null) return 0;

            if (setpoint <= 20 && (value < setpoint - 2 || value > setpoint + 2))
            {
                return 1;
            }

            if (setpoint > 20 && (value < setpoint - 4 || value > setpoint + 4))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Parameter names are looked up by string and must match those defined by V3QAQCReport.
        /// The header fields are copied without formatting, and the document name is the loaded
        /// header id.
        /// </summary>
        private V3QAQCReport SetReportParameters()
        {
            var report = new V3QAQCReport();

            SetMergeableReportParametersToFalse(report);

            report.DocumentName = Header.HeaderId.ToString();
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

            // Finds the id of the parameter named "InjectionDuration", then the first Method row
            // with that id. The inner Where is evaluated again for each Method row tested. If
            // either First finds no match, or Method was never loaded, the exception is caught and
            // the text "Error" is shown instead.
            try
            {
                report.ReportParameters["M3InjectTime"].Value =
                   Method.Where(x => x.MethodParameterId == _MethodParameter.Where(i => i.Value == "InjectionDuration").First().MethodParameterId).First().Value;
            }
            catch (Exception)
            {
                report.ReportParameters["M3InjectTime"].Value = "Error";
            }

            try
            {
                // Same two-step lookup as M3InjectTime, keyed on "Trap2DesorbDuration", with
                // "Error" shown on any failure.
                report.ReportParameters["FocusTime"].Value = Method.Where(x => x.MethodParameterId == _MethodParameter.Where(i => i.Value == "Trap2DesorbDuration").First().MethodParameterId).First().Value;
            }
            catch (Exception)
            {
                report.ReportParameters["FocusTime"].Value = "Error";
            }

            // Each flow gets the same block. Volume and rate are shown as "actual (setpoint)" with
            // one decimal, and pressures are rounded to two places. The duration is converted from
            // seconds to minutes and formatted "N2", so 90 seconds becomes "1.50".
            report.ReportParameters["IntStdVolume"].Value = FormattedValue(IntStdFlow.Volume, IntStdFlow.VolumeSetpoint, 1);
            report.ReportParameters["IntStdFlow"].Value = FormattedValue(IntStdFlow.FlowRate, IntStdFlow.FlowRateSetpoint, 1);
            report.ReportParameters["IntStdTime"].Value = TimeSpan.FromSeconds(IntStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["IntStdSysPsiaInit"].Value = IntStdFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["IntStdSysPsiaFinal"].Value = IntStdFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["IntStdResPsiaInit"].Value = IntStdFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["IntStdResPsiaFinal"].Value = IntStdFlow.FinalReservoirPressure.RoundNullables(2);
            // The flag is computed from the same volume pair shown in CalStdVolume. Only the
            // calibration standard and sample flows get such a warning.
            report.ReportParameters["CalStdWarning"].Value = ValidateAcceptableVolumeRange(CalStdFlow.Volume, CalStdFlow.VolumeSetpoint);
            report.ReportParameters["CalStdVolume"].Value = FormattedValue(CalStdFlow.Volume, CalStdFlow.VolumeSetpoint, 1);
            report.ReportParameters["CalStdFlow"].Value = FormattedValue(CalStdFlow.FlowRate, CalStdFlow.FlowRateSetpoint, 1);
            report.ReportParameters["CalStdTime"].Value = TimeSpan.FromSeconds(CalStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["CalStdSysPsiaInit"].Value = CalStdFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["CalStdSysPsiaFinal"].Value = CalStdFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["CalStdResPsiaInit"].Value = CalStdFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["CalStdResPsiaFinal"].Value = CalStdFlow.FinalReservoirPressure.RoundNullables(2);
            // Gives 1 when the sample volume misses its setpoint by more than the
            // ValidateAcceptableVolumeRange band. For example, volume 13 against setpoint 10 gives
            // 1.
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
            // Temperatures are shown with no decimals. The trap zone was read from step "7" or
            // "9", depending on the calibration standard volume.
            report.ReportParameters["TrapM1"].Value = FormattedValue(TrapZoneTemperature.M1, TrapZoneTemperature.M1Setpoint, 0);
            report.ReportParameters["TrapM1BulkHead"].Value = FormattedValue(TrapZoneTemperature.M1BulkHead, TrapZoneTemperature.M1BulkHeadSetpoint, 0);
            report.ReportParameters["TrapM2"].Value = FormattedValue(TrapZoneTemperature.M2, TrapZoneTemperature.M2Setpoint, 0);
            report.ReportParameters["TrapM2BulkHead"].Value = FormattedValue(TrapZoneTemperature.M2BulkHead, TrapZoneTemperature.M2BulkHeadSetpoint, 0);
            // Passed through as a raw value, with no setpoint and no rounding.
            report.ReportParameters["TrapM3"].Value = TrapZoneTemperature.M3;
            // Front and back plate readings are both shown against the front plate setpoint.
            report.ReportParameters["TrapRotaryValvePlate"].Value = FormattedRotaryValve(TrapZoneTemperature.FrontRotaryValvePlate, TrapZoneTemperature.BackRotaryValvePlate, TrapZoneTemperature.FrontRotaryValvePlateSetpoint);
            report.ReportParameters["Trap4SampleLine"].Value = FormattedValue(TrapZoneTemperature.SampleTransferLine, TrapZoneTemperature.SampleTransferLineSetpoint, 0);
            report.ReportParameters["M1M2M1"].Value = FormattedValue(M1M2TransferZoneTemperature.M1, M1M2TransferZoneTemperature.M1Setpoint, 0);
            report.ReportParameters["M1M2M1BulkHead"].Value = FormattedValue(M1M2TransferZoneTemperature.M1BulkHead, M1M2TransferZoneTemperature.M1BulkHeadSetpoint, 0);
            report.ReportParameters["M1M2M2"].Value = FormattedValue(M1M2TransferZoneTemperature.M2, M1M2TransferZoneTemperature.M2Setpoint, 0);
            report.ReportParameters["M2PreheatM2"].Value = FormattedValue(M2PreheatZoneTemperature.M2, M2PreheatZoneTemperature.M2Setpoint, 0);
            report.ReportParameters["LN2FocusM2"].Value = FormattedValue(LN2FocusZoneTemperature.M2, LN2FocusZoneTemperature.M2Setpoint, 0);
            report.ReportParameters["LN2FocusM2BulkHead"].Value = FormattedValue(LN2FocusZoneTemperature.M2BulkHead, LN2FocusZoneTemperature.M2BulkHeadSetpoint, 0);
            report.ReportParameters["LN2FocusM3"].Value = FormattedValue(LN2FocusZoneTemperature.M3, LN2FocusZoneTemperature.M3Setpoint, 0);
            // This is a lifted nullable comparison, so it is false when either side is null.
            // Otherwise it is true only when M3 is strictly above its setpoint; for example, -150
            // against -160 gives true.
            report.ReportParameters["IsLN2FocusM3TooWarm"].Value = (LN2FocusZoneTemperature.M3 > LN2FocusZoneTemperature.M3Setpoint);
            report.ReportParameters["LN2FocusM3Warmest"].Value = LN2FocusZoneTemperature.M3WarmestTemperature;
            report.ReportParameters["InjectM3"].Value = FormattedValue(InjectZoneTemperature.M3, InjectZoneTemperature.M3Setpoint, 0);
            report.ReportParameters["InjectGCTransferLine"].Value = FormattedValue(InjectZoneTemperature.GCTransferLine, InjectZoneTemperature.GCTransferLineSetpoint, 0);
            report.ReportParameters["BakeOutM1"].Value = FormattedValue(BakeOutZoneTemperature.M1, BakeOutZoneTemperature.M1Setpoint, 0);
            report.ReportParameters["BakeOutM1BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M1BulkHead, BakeOutZoneTemperature.M1BulkHeadSetpoint, 0);
            report.ReportParameters["BakeOutM2"].Value = FormattedValue(BakeOutZoneTemperature.M2, BakeOutZoneTemperature.M2Setpoint, 0);
            report.ReportParameters["BakeOutM2BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M2BulkHead, BakeOutZoneTemperature.M2BulkHeadSetpoint, 0);
            // Like TrapM3, passed through raw.
            report.ReportParameters["BakeOutM3"].Value = BakeOutZoneTemperature.M3;
            report.ReportParameters["BakeOutRotaryValvePlate"].Value = FormattedRotaryValve(BakeOutZoneTemperature.FrontRotaryValvePlate, BakeOutZoneTemperature.BackRotaryValvePlate, BakeOutZoneTemperature.FrontRotaryValvePlateSetpoint);

            // Tests the AutoSampler parameter just copied from the header. A value starting with
            // "7650" fills the AS7650 parameters, and anything else, including null, fills the
            // rotary ones. The parameters of the branch not taken stay unset.
            if (report.ReportParameters["AutoSampler"].Value != null && report.ReportParameters["AutoSampler"].Value.ToString().StartsWith("7650"))
            {
                report.ReportParameters["AS7650Gripper"].Value = FormattedValue(AS7650.Gripper, AS7650.GripperSetpoint, 0);
                report.ReportParameters["AS7650TransferLine"].Value = FormattedValue(AS7650.TransferLine, AS7650.TransferLineSetpoint, 0);
                report.ReportParameters["AS7650Oven"].Value = FormattedValue(AS7650.Oven, AS7650.OvenSetpoint, 0);
            }
            else
            {
                report.ReportParameters["RotASRotaryValve"].Value = FormattedValue(ASRotary.RotaryValve, ASRotary.RotaryValveSetpoint, 0);
                report.ReportParameters["RotASTransferLine"].Value = FormattedValue(ASRotary.TransferLine, ASRotary.TransferLineSetpoint, 0);
                report.ReportParameters["RotASSample"].Value = FormattedValue(ASRotary.Sample, ASRotary.SampleSetpoint, 0);
            }

            // Same lookup pattern as M3InjectTime, keyed on "IsContinueOnErrorEnabled". On
            // failure, though, the parameter is simply left unset rather than showing "Error".
            try
            {
                report.ReportParameters["COE"].Value =
                    OtherDataPoints.Where(x => x.OtherDataPointTypeId == _OtherDataPointTypes.Where(i => i.Value == "IsContinueOnErrorEnabled").First().OtherDataPointTypeId).First().Value;
            }
            catch (Exception)
            {
            }

            // Both times share one try block, so if the end time fails after the start time was
            // set, the start time stays.
            try
            {
                report.ReportParameters["SampleStartTime"].Value = Step9.StartTime;
                report.ReportParameters["SampleEndTime"].Value = Step9.EndTime;
            }
            catch (Exception)
            {
            }

            // These two are set from AS7650 whichever autosampler branch was taken above.
            report.ReportParameters["AS_X"].Value = FormattedValue(AS7650.X, AS7650.XSetpoint, 0);
            report.ReportParameters["AS_Y"].Value = FormattedValue(AS7650.Y, AS7650.YSetpoint, 0);
            return report;
        }

        #endregion Private Methods
    }
}
