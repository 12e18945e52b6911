/*
 * Builds a Telerik QAQC report for one header record by loading that header's stored run data
 * through QAQCDataSource and copying formatted values into the report's named parameters.
 * GetQAQCReport is the entry point: it fetches the header and the list of other data point types,
 * loads flows, zone temperatures, autosampler readings, method entries, an event and other data
 * points only when the header id is non-zero, and then calls SetReportParameters. The read-only
 * properties sit between the loaded dictionaries and the report, returning a default object when a
 * flow type or zone key is missing. The private helpers turn actual/setpoint pairs into display
 * strings.
 */
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.E7200.Reports.QAQC;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;

using Belrador.Common.Extensions.Mathematics;
using Enums = Belrador.Common.Data.E7200.Enums;

namespace Belrador.Common.Data.E7200.Models.Reports.QAQCs
{
    internal sealed class CTSQAQCReportModel
    {
        /// <summary>
        /// Kept from the constructor and used to create a new QAQCDataSource on every GetQAQCReport
        /// call.
        /// </summary>
        private string _ConnectionString;
        private QAQCDataSource _QAQCDataSource;

        /// <summary>
        /// Set by GetQAQCReport or through the public Header property, and read by
        /// TrapZoneTemperature, so it must be assigned before that property is read.
        /// </summary>
        private Header _Header;

        private AS7650 _AS7650;
        private ASRotary _ASRotary;
        private Event _Step9Event;

        /// <summary>
        /// Keyed by flow type; each flow property below looks up one key here.
        /// </summary>
        private IReadOnlyDictionary<Enums.FlowTypes, Flow> _FlowDictionary;
        /// <summary>
        /// Keyed by zone strings; the zone properties look up fixed keys, and TrapZoneTemperature
        /// picks between two of them.
        /// </summary>
        private IReadOnlyDictionary<string, ZoneTemperature> _ZoneTemperatureDictionary;
        private IReadOnlyDictionary<string, string> _MethodDictionary;

        /// <summary>
        /// Fetched on every GetQAQCReport call, even when the header id is zero, and used only to
        /// find the type id for the "IsContinueOnErrorEnabled" data point.
        /// </summary>
        private List<OtherDataPointType> _OtherDataPointTypes;
        private List<OtherDataPoint> _OtherDataPoints;

        /// <summary>
        /// Only stores the connection string; no data is read until GetQAQCReport runs.
        /// </summary>
        public CTSQAQCReportModel(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        /// <summary>
        /// Public setter, so callers can replace the header, and TrapZoneTemperature's key choice
        /// changes with it.
        /// </summary>
        public Header Header { get => _Header; set => _Header = value; }
        public IReadOnlyDictionary<string, string> MethodDictionary { get => _MethodDictionary; set => _MethodDictionary = value; }
        public AS7650 AS7650 { get => _AS7650; private set => _AS7650 = value; }
        public ASRotary ASRotary { get => _ASRotary; private set => _ASRotary = value; }
        /// <summary>
        /// Each zone property checks ContainsKey and returns a freshly built ZoneTemperature when
        /// the key is absent, so report code reads its members instead of getting a
        /// KeyNotFoundException. Every read repeats the lookup and, on a miss, builds another new
        /// instance.
        /// </summary>
        public ZoneTemperature BakeOutZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("20A") ? _ZoneTemperatureDictionary["20A"] : new ZoneTemperature(); }
        /// <summary>
        /// Same pattern for flows: a missing flow type yields a new Flow, whose values then feed
        /// FormattedValue and the pressure rounding in SetReportParameters.
        /// </summary>
        public Flow CalStdFlow { get => _FlowDictionary.ContainsKey(Enums.FlowTypes.CalibrationStandard) ? _FlowDictionary[Enums.FlowTypes.CalibrationStandard] : new Flow(); }
        public ZoneTemperature InjectZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("17") ? _ZoneTemperatureDictionary["17"] : new ZoneTemperature(); }
        public Flow IntStdFlow { get => _FlowDictionary.ContainsKey(Enums.FlowTypes.InternalStandard) ? _FlowDictionary[Enums.FlowTypes.InternalStandard] : new Flow(); }
        public ZoneTemperature M2HoldZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("16") ? _ZoneTemperatureDictionary["16"] : new ZoneTemperature(); }
        public Flow M1M2TransferFlow { get => _FlowDictionary.ContainsKey(Enums.FlowTypes.M1M2) ? _FlowDictionary[Enums.FlowTypes.M1M2] : new Flow(); }
        public ZoneTemperature M1M2TransferZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("13") ? _ZoneTemperatureDictionary["13"] : new ZoneTemperature(); }
        public ZoneTemperature M2PreheatZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("15") ? _ZoneTemperatureDictionary["15"] : new ZoneTemperature(); }
        public ZoneTemperature M1PreheatZoneTemperature { get => _ZoneTemperatureDictionary.ContainsKey("12C") ? _ZoneTemperatureDictionary["12C"] : new ZoneTemperature(); }
        public List<OtherDataPoint> OtherDataPoints { get => _OtherDataPoints; private set => _OtherDataPoints = value; }
        public Flow SampleFlow { get => _FlowDictionary.ContainsKey(Enums.FlowTypes.Sample) ? _FlowDictionary[Enums.FlowTypes.Sample] : new Flow(); }
        public Event Step9 { get => _Step9Event; private set => _Step9Event = value; }
        public Flow SweepPurgeFlow { get => _FlowDictionary.ContainsKey(Enums.FlowTypes.Flush) ? _FlowDictionary[Enums.FlowTypes.Flush] : new Flow(); }
        /// <summary>
        /// Picks the zone by the header's calibration standard volume: above zero it reads key "7",
        /// otherwise key "9". For example, a volume of 0.5 selects "7" and a volume of 0 selects
        /// "9". Unlike the other zone properties, it also checks for a null dictionary and returns
        /// a new ZoneTemperature in that case.
        /// </summary>
        public ZoneTemperature TrapZoneTemperature { get => Header.CalibrationStandardVolume > 0d ? (_ZoneTemperatureDictionary != null && _ZoneTemperatureDictionary.ContainsKey("7") ? _ZoneTemperatureDictionary["7"] : new ZoneTemperature()) : (_ZoneTemperatureDictionary != null && _ZoneTemperatureDictionary.ContainsKey("9") ? _ZoneTemperatureDictionary["9"] : new ZoneTemperature()); }

        /// <summary>
        /// The fields are filled only inside the non-zero header id branch. When the id is zero
        /// they are left as they were, either unset or holding values from an earlier call on the
        /// same instance.
        /// </summary>
        public Report GetQAQCReport(long headerId)
        {
            // A new data source is built per call, so nothing is cached between reports except the
            // fields below.
            _QAQCDataSource = new QAQCDataSource(_ConnectionString);
            Header = _QAQCDataSource.GetHeader(headerId);

            _OtherDataPointTypes = _QAQCDataSource.GetOtherDataPointTypes();

            // A header id of zero is treated as no header found, and the detail queries are
            // skipped.
            if (Header.HeaderId != 0)
            {
                _FlowDictionary = _QAQCDataSource.GetFlowDictionary(headerId);
                _ZoneTemperatureDictionary = _QAQCDataSource.GetZoneTemperatureDictionary(headerId);

                // The autosampler readings and the event are all requested with the same key "9".
                _ASRotary = _QAQCDataSource.GetASRotary(headerId, "9");
                _AS7650 = _QAQCDataSource.GetAS7650(headerId, "9");
                _MethodDictionary = _QAQCDataSource.GetMethodDictionary(headerId);
                _Step9Event = _QAQCDataSource.GetEvent(headerId, "9");
                _OtherDataPoints = _QAQCDataSource.GetOtherDataPoints(headerId);

            }

            // Runs last because every report value is read from the fields and properties filled
            // above.
            return SetReportParameters();
        }

        /// <summary>
        /// Creates a CTSQAQCReport and writes values into its parameters by name. Method entries
        /// are copied first, then header fields, flows, zone temperatures and autosampler readings,
        /// then the continue-on-error data point value, which is null when OtherDataPoints is null
        /// or nothing matches. The step start and end times and the autosampler X/Y readings come
        /// last.
        /// </summary>
        private Report SetReportParameters()
        {
            var report = new CTSQAQCReport();


            // The header id becomes the document name.
            report.DocumentName = Header.HeaderId.ToString();



            // Sets every parameter to non-mergeable and nullable before values are assigned, so
            // that null results from FormattedValue or missing data can be stored.
            foreach (ReportParameter rp in report.ReportParameters)
            {

                rp.Mergeable = false;
                rp.AllowNull = true;
                try
                {
                    // Copies a method entry into any parameter whose name matches a dictionary
                    // key; later explicit assignments to the same names overwrite these values.
                    if (MethodDictionary.ContainsKey(rp.Name)) report.ReportParameters[rp.Name].Value = MethodDictionary[rp.Name];
                }
                catch (Exception)
                {

                    // Any exception from the lookup turns that parameter's value into the literal
                    // "Error" instead of stopping report creation.
                    report.ReportParameters[rp.Name].Value = "Error";
                }
            }

            // These direct writes use parameter names that must exist in CTSQAQCReport; an unknown
            // name throws here.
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

            // M1

            // IS - INTERNAL STANDARD

            report.ReportParameters["IntStdVolume"].Value = FormattedValue(IntStdFlow.Volume, IntStdFlow.VolumeSetpoint, 1);
            // Volume and flow rate use one decimal for the actual value, while the setpoint is
            // printed unrounded by string.Format.
            report.ReportParameters["IntStdFlow"].Value = FormattedValue(IntStdFlow.FlowRate, IntStdFlow.FlowRateSetpoint, 1);
            // The duration in seconds is converted to minutes with two decimals using the current
            // culture's "N2" format; for example, 90 seconds gives TotalMinutes 1.5 and prints
            // "1.50".
            report.ReportParameters["IntStdTime"].Value = TimeSpan.FromSeconds(IntStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            // Pressures are passed through RoundNullables with two decimals and stored as values,
            // not as formatted strings.
            report.ReportParameters["IntStdSysPsiaInit"].Value = IntStdFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["IntStdSysPsiaFinal"].Value = IntStdFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["IntStdResPsiaInit"].Value = IntStdFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["IntStdResPsiaFinal"].Value = IntStdFlow.FinalReservoirPressure.RoundNullables(2);


            // CS

            report.ReportParameters["CalStdVolume"].Value = FormattedValue(CalStdFlow.Volume, CalStdFlow.VolumeSetpoint, 1);
            report.ReportParameters["CalStdFlow"].Value = FormattedValue(CalStdFlow.FlowRate, CalStdFlow.FlowRateSetpoint, 1);
            report.ReportParameters["CalStdTime"].Value = TimeSpan.FromSeconds(CalStdFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["CalStdSysPsiaInit"].Value = CalStdFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["CalStdSysPsiaFinal"].Value = CalStdFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["CalStdResPsiaInit"].Value = CalStdFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["CalStdResPsiaFinal"].Value = CalStdFlow.FinalReservoirPressure.RoundNullables(2);

            // SA - SAMPLE

            report.ReportParameters["SampleVolume"].Value = FormattedValue(SampleFlow.Volume, SampleFlow.VolumeSetpoint, 1);
            report.ReportParameters["SampleFlow"].Value = FormattedValue(SampleFlow.FlowRate, SampleFlow.FlowRateSetpoint, 1);
            report.ReportParameters["SampleTime"].Value = TimeSpan.FromSeconds(SampleFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["SampleSysPsiaInit"].Value = SampleFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["SampleSysPsiaFinal"].Value = SampleFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["SampleResPsiaInit"].Value = SampleFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["SampleResPsiaFinal"].Value = SampleFlow.FinalReservoirPressure.RoundNullables(2);

            // SP - SWEEP PURGE

            report.ReportParameters["SweepPurgeVolume"].Value = FormattedValue(SweepPurgeFlow.Volume, SweepPurgeFlow.VolumeSetpoint, 1);
            report.ReportParameters["SweepPurgeFlow"].Value = FormattedValue(SweepPurgeFlow.FlowRate, SweepPurgeFlow.FlowRateSetpoint, 1);
            report.ReportParameters["SweepPurgeTime"].Value = TimeSpan.FromSeconds(SweepPurgeFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["SweepPurgeSysPsiaInit"].Value = SweepPurgeFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["SweepPurgeSysPsiaFinal"].Value = SweepPurgeFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["SweepPurgeResPsiaInit"].Value = SweepPurgeFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["SweepPurgeResPsiaFinal"].Value = SweepPurgeFlow.FinalReservoirPressure.RoundNullables(2);

            // MM

            report.ReportParameters["M1M2TransferVolume"].Value = FormattedValue(M1M2TransferFlow.Volume, M1M2TransferFlow.VolumeSetpoint, 1);
            report.ReportParameters["M1M2TransferFlow"].Value = FormattedValue(M1M2TransferFlow.FlowRate, M1M2TransferFlow.FlowRateSetpoint, 1);
            report.ReportParameters["M1M2TransferTime"].Value = TimeSpan.FromSeconds(M1M2TransferFlow.DurationInSeconds).TotalMinutes.ToString("N2");
            report.ReportParameters["M1M2TransferSysPsiaInit"].Value = M1M2TransferFlow.InitialSystemPressure.RoundNullables(2);
            report.ReportParameters["M1M2TransferSysPsiaFinal"].Value = M1M2TransferFlow.FinalSystemPressure.RoundNullables(2);
            report.ReportParameters["M1M2TransferResPsiaInit"].Value = M1M2TransferFlow.InitialReservoirPressure.RoundNullables(2);
            report.ReportParameters["M1M2TransferResPsiaFinal"].Value = M1M2TransferFlow.FinalReservoirPressure.RoundNullables(2);




            // The trap rows read TrapZoneTemperature, which chooses its zone from the header's
            // calibration standard volume on each read.
            report.ReportParameters["TrapM1"].Value = FormattedValue(TrapZoneTemperature.M1, TrapZoneTemperature.M1Setpoint);
            report.ReportParameters["TrapM1BulkHead"].Value = FormattedValue(TrapZoneTemperature.M1BulkHead, TrapZoneTemperature.M1BulkHeadSetpoint);
            report.ReportParameters["TrapM2"].Value = FormattedValue(TrapZoneTemperature.M2, TrapZoneTemperature.M2Setpoint);
            report.ReportParameters["TrapM2BulkHead"].Value = FormattedValue(TrapZoneTemperature.M2BulkHead, TrapZoneTemperature.M2BulkHeadSetpoint);
            // Stored raw because the zone model has no matching setpoint member.
            report.ReportParameters["TrapM3"].Value = TrapZoneTemperature.M3; // no setpoint
            // Combines the front and back plate readings into one value, using only the front
            // plate setpoint.
            report.ReportParameters["TrapRotaryValvePlate"].Value = FormattedRotaryValve(TrapZoneTemperature.FrontRotaryValvePlate, TrapZoneTemperature.BackRotaryValvePlate, TrapZoneTemperature.FrontRotaryValvePlateSetpoint);
            report.ReportParameters["Trap4SampleLine"].Value = FormattedValue(TrapZoneTemperature.SampleTransferLine, TrapZoneTemperature.SampleTransferLineSetpoint);
            report.ReportParameters["M1M2M1"].Value = FormattedValue(M1M2TransferZoneTemperature.M1, M1M2TransferZoneTemperature.M1Setpoint);
            report.ReportParameters["M1M2M1BulkHead"].Value = FormattedValue(M1M2TransferZoneTemperature.M1BulkHead, M1M2TransferZoneTemperature.M1BulkHeadSetpoint);
            report.ReportParameters["M1M2M2"].Value = FormattedValue(M1M2TransferZoneTemperature.M2, M1M2TransferZoneTemperature.M2Setpoint);
            report.ReportParameters["M1Preheat"].Value = FormattedValue(M1PreheatZoneTemperature.M1, M1PreheatZoneTemperature.M1Setpoint);
            report.ReportParameters["M2PreheatM2"].Value = FormattedValue(M2PreheatZoneTemperature.M2, M2PreheatZoneTemperature.M2Setpoint);
            report.ReportParameters["LN2FocusM2"].Value = FormattedValue(M2HoldZoneTemperature.M2, M2HoldZoneTemperature.M2Setpoint);
            report.ReportParameters["LN2FocusM2BulkHead"].Value = FormattedValue(M2HoldZoneTemperature.M2BulkHead, M2HoldZoneTemperature.M2BulkHeadSetpoint);
            report.ReportParameters["LN2FocusM3"].Value = FormattedValue(M2HoldZoneTemperature.M3, M2HoldZoneTemperature.M3Setpoint);
            report.ReportParameters["InjectM3"].Value = FormattedValue(InjectZoneTemperature.M3, InjectZoneTemperature.M3Setpoint);
            report.ReportParameters["InjectGCTransferLine"].Value = FormattedValue(InjectZoneTemperature.GCTransferLine, InjectZoneTemperature.GCTransferLineSetpoint);
            report.ReportParameters["BakeOutM1"].Value = FormattedValue(BakeOutZoneTemperature.M1, BakeOutZoneTemperature.M1Setpoint);
            report.ReportParameters["BakeOutM1BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M1BulkHead, BakeOutZoneTemperature.M1BulkHeadSetpoint);
            report.ReportParameters["BakeOutM2"].Value = FormattedValue(BakeOutZoneTemperature.M2, BakeOutZoneTemperature.M2Setpoint);
            report.ReportParameters["BakeOutM2BulkHead"].Value = FormattedValue(BakeOutZoneTemperature.M2BulkHead, BakeOutZoneTemperature.M2BulkHeadSetpoint);
            report.ReportParameters["BakeOutM3"].Value = BakeOutZoneTemperature.M3; // no setpoint
            report.ReportParameters["BakeOutRotaryValvePlate"].Value = FormattedRotaryValve(BakeOutZoneTemperature.FrontRotaryValvePlate, BakeOutZoneTemperature.BackRotaryValvePlate, BakeOutZoneTemperature.FrontRotaryValvePlateSetpoint);
           
            // AS7650 and ASRotary are read without a null check, so they depend on the loads in
            // GetQAQCReport having run.
            report.ReportParameters["AS7650Gripper"].Value = FormattedValue(AS7650.Gripper, AS7650.GripperSetpoint);
            report.ReportParameters["AS7650TransferLine"].Value = FormattedValue(AS7650.TransferLine, AS7650.TransferLineSetpoint);
            report.ReportParameters["AS7650Oven"].Value = FormattedValue(AS7650.Oven, AS7650.OvenSetpoint);
            report.ReportParameters["AS7650LoopValve"].Value = FormattedValue(AS7650.LoopValve, AS7650.LoopValveSetpoint);

            report.ReportParameters["RotASRotaryValve"].Value = FormattedValue(ASRotary.RotaryValve, ASRotary.RotaryValveSetpoint);
            report.ReportParameters["RotASTransferLine"].Value = FormattedValue(ASRotary.TransferLine, ASRotary.TransferLineSetpoint);
            report.ReportParameters["RotASSample"].Value = FormattedValue(ASRotary.Sample, ASRotary.SampleSetpoint);


            // METHODS
            report.ReportParameters["COE"].Value = OtherDataPoints?.Where(x => x.OtherDataPointTypeId == _OtherDataPointTypes.Where(i => i.Value == "IsContinueOnErrorEnabled").FirstOrDefault()?.OtherDataPointTypeId).FirstOrDefault()?.Value;


            // The sample start and end times come from the event fetched with key "9".
            report.ReportParameters["SampleStartTime"].Value = Step9.StartTime;
            report.ReportParameters["SampleEndTime"].Value = Step9.EndTime;


            // The X and Y positions use the same actual/setpoint format as the temperatures, with
            // zero decimals.
            report.ReportParameters["AS_X"].Value = FormattedValue(AS7650.X, AS7650.XSetpoint);
            report.ReportParameters["AS_Y"].Value = FormattedValue(AS7650.Y, AS7650.YSetpoint);

            return report;

        }

        /// <summary>
        /// Returns 1 when the value is outside the allowed band around the setpoint and 0
        /// otherwise, including when either input is null. The band is ±2 for setpoints up to and
        /// including 20 and ±4 above 20.
        /// </summary>
        private int ValidateAcceptableVolumeRange(double? value, double? setpoint)
        {

            if (value == null || setpoint == null) return 0;


            // For example, setpoint 10 with value 12.5 is below 8 or above 12, so it returns 1;
            // setpoint 20 with value 22 stays inside and falls through.
            if (setpoint <= 20 && (value < (setpoint - 2) || value > (setpoint + 2))) return 1;

            // For example, setpoint 25 with value 21 lies between 21 and 29, so it does not return
            // here and reaches the final 0.
            if (setpoint > 20 && (value < (setpoint - 4) || value > (setpoint + 4))) return 1;

            return 0;
        }

        /// <summary>
        /// Produces "actual (setpoint)", with the actual value passed through RoundNullables using
        /// decimals and the setpoint written by its default string conversion.
        /// </summary>
        private string FormattedValue(double? actual, double? setpoint, int decimals = 0)
        {
            // Null is returned only when both inputs are null; when one is present the format
            // still runs, and the null side prints as whatever string.Format gives it.
            if (actual == null && setpoint == null) return null;

            // For example, actual 150.4 with setpoint 150 and the default zero decimals is rounded
            // by RoundNullables before being placed in front of "(150)".
            return string.Format("{0} ({1})", actual.RoundNullables(decimals), setpoint);
        }

        /// <summary>
        /// Formats the front and back plate readings as "front/back (setpoint)" and returns null
        /// only when all three inputs are null.
        /// </summary>
        private string FormattedRotaryValve(double? front, double? back, double? setpoint)
        {
            if (front == null && back == null && setpoint == null) return null;
            // The placeholder order differs from the argument order: {0} is front, {2} is back and
            // {1} is the setpoint, so reordering the arguments would move values into the wrong
            // positions.
            return string.Format("{0}/{2} ({1})", front.RoundNullables(0), setpoint, back.RoundNullables(0));
        }
    }
}
