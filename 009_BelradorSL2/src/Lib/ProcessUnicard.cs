/*
 * Encodes the state of a Unicard model into a 16-byte output frame and decodes a 32-byte input
 * frame back into it. Process always rebuilds the output from the model's analog outputs,
 * solenoids, GC, valve, LED and heater settings. Only when the input is flushed does it read
 * GC-ready bits, thermocouple and analog readings into the model. Heater bytes are computed before
 * the input is decoded, so they use temperatures from the previous flushed frame. Between calls
 * the object keeps the last five readings of each temperature zone and two lookup tables built in
 * the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Extensions.Format;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.SL2.Enums;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Lib
{
    class ProcessUnicard
    {
        /// <summary>
        /// _Input holds a copy of the last input frame; _Output is the frame returned by GetOutput
        /// and rewritten on every Process call.
        /// </summary>
        byte[] _Input = new byte[32];
        byte[] _Output = new byte[16];
        /// <summary>
        /// Entries 0 to 200 are filled by InitializeTCCorrection; LookupCorrection never reads
        /// above index 200.
        /// </summary>
        readonly short[] _TC_Correction = new short[221];
        const byte SIXTYFOUR = 64;
        const byte THIRTEEN = 13;
        const int V_OFFSET = 1750;
        const int V_OFFSET2 = 1543;
        const int V_SCALE = 5000;
        /// <summary>
        /// Indexed by multi-position valve number; entry 0 stays zero and entries 1 to 16 are set
        /// by InitializeMPOS.
        /// </summary>
        byte[] _MPOS_WR;
        readonly Unicard _Unicard;
        /// <summary>
        /// Each queue holds the last five converted readings of one zone; all four are filled and
        /// trimmed together, so their counts stay equal.
        /// </summary>
        readonly Queue<double> _H1Average;
        readonly Queue<double> _H2Average;
        readonly Queue<double> _H3Average;
        readonly Queue<double> _H4Average;

        public ProcessUnicard(Unicard unicard)
        {
            _Unicard = unicard;
            // The tables and queues must exist before the Process call below, which reads _MPOS_WR
            // and, if LastProcess already has a value, the queues.
            InitializeTCCorrection();
            InitializeMPOS();
            _H1Average = new Queue<double>(5);
            _H2Average = new Queue<double>(5);
            _H3Average = new Queue<double>(5);
            _H4Average = new Queue<double>(5);
            // Builds an initial output frame from the all-zero input without decoding it, since
            // isInputFlushed is false.
            Process(_Input, false);
        }

        /// <summary>
        /// Returns the field itself, so a caller holding the array sees it change on the next
        /// Process call.
        /// </summary>
        internal byte[] GetOutput()
        {
            return _Output;
        }

        internal void Process(byte[] input, bool isInputFlushed)
        {

            for (int i = 0; i < 32; i++)
                _Input[i] = 0;

            // Copies exactly 32 bytes: a shorter input throws IndexOutOfRangeException and extra
            // bytes are ignored.
            for (int i = 0; i < 32; i++)
                _Input[i] = input[i];

            // Convert.ToByte throws OverflowException if board number plus 64 exceeds 255, for
            // example board number 200.
            if (_Unicard.LinkActive)
                _Output[0] = Convert.ToByte(_Unicard.BoardNumber + SIXTYFOUR);
            else
                _Output[0] = _Unicard.BoardNumber;

            // Cleared after every frame, so the flag must be set again before the next call for
            // that frame to carry the +64.
            _Unicard.LinkActive = false;

            //Set Analog Out
            _Output[1] = _Unicard.AnalogOut1.Value.LimitToByte().Replace(THIRTEEN, (byte)12);
            _Output[2] = _Unicard.AnalogOut2.Value.LimitToByte().Replace(THIRTEEN, (byte)12);
            _Output[3] = _Unicard.AnalogOut3.Value.LimitToByte().Replace(THIRTEEN, (byte)12);
            _Output[4] = _Unicard.AnalogOut4.Value.LimitToByte().Replace(THIRTEEN, (byte)12);
            _Output[5] = _Unicard.AnalogOut5.Value.LimitToByte().Replace(THIRTEEN, (byte)12);
            _Output[6] = _Unicard.AnalogOut6.Value.LimitToByte().Replace(THIRTEEN, (byte)12);

            //Generate Solenoid Values
            _Output[7] = GenerateSolenoids().LimitToByte().Replace(THIRTEEN, (byte)12);

            //Generate GC Start & MPOS_WR Values
            if (_Unicard.IsMPOSBitsEnabled)
                _Output[8] = GenerateGCStartAndMPOSBits().LimitToByte().Replace(THIRTEEN, (byte)12);
            else
                _Output[8] = GenerateGCStartAndMPOS().LimitToByte().Replace(THIRTEEN, (byte)12);

            //Generated LED and TWO_POS1
            _Output[9] = GenerateLEDsAndTwoPosValve().LimitToByte().Replace(THIRTEEN, (byte)12);

            //Generated Heaters
            GenerateHeaters();

            //End bytes
            _Output[14] = 255;
            _Output[15] = 13;

            // The output frame is always rebuilt. Inputs are decoded, and LastProcess is set, only
            // when isInputFlushed is true.
            if (isInputFlushed)
            {
                //Set Digital Inputs
                _Unicard.LastProcess = DateTime.Now;
                // BitArray bit 0 is the least significant bit of byte 1, so GCIn1 comes from bit 6
                // and GCIn2 from bit 7.
                var bitArray = new BitArray(new[] { _Input[1] });
                _Unicard.GCIn1 = GetIsGCReady(bitArray[6]);
                _Unicard.GCIn2 = GetIsGCReady(bitArray[7]);
                bitArray = null;

                //Average temperatures zone queue
                if (_H1Average.Count >= 5)
                {
                    _H1Average.Dequeue();
                    _H2Average.Dequeue();
                    _H3Average.Dequeue();
                    _H4Average.Dequeue();
                }
                // Zones are read in reverse byte order: zone 1 from bytes 8 and 9, zone 4 from
                // bytes 2 and 3, low byte first.
                _H1Average.Enqueue(ConvertTC(_Unicard.TemperatureZone1, _Input[8], _Input[9]));
                _H2Average.Enqueue(ConvertTC(_Unicard.TemperatureZone2, _Input[6], _Input[7]));
                _H3Average.Enqueue(ConvertTC(_Unicard.TemperatureZone3, _Input[4], _Input[5]));
                _H4Average.Enqueue(ConvertTC(_Unicard.TemperatureZone4, _Input[2], _Input[3]));

                //Set Temperature Values
                _Unicard.TemperatureZone1.SetValue(Math.Round(_H1Average.Average(), 0));
                _Unicard.TemperatureZone2.SetValue(Math.Round(_H2Average.Average(), 0));
                _Unicard.TemperatureZone3.SetValue(Math.Round(_H3Average.Average(), 0));
                _Unicard.TemperatureZone4.SetValue(Math.Round(_H4Average.Average(), 0));

                //Set Analog Inputs
                _Unicard.AnalogIn1.SetValue(ConvertAnalog(_Unicard.AnalogIn1, _Input[10], _Input[11]));
                _Unicard.AnalogIn2.SetValue(ConvertAnalog(_Unicard.AnalogIn2, _Input[12], _Input[13]));
                _Unicard.AnalogIn3.SetValue(ConvertAnalog(_Unicard.AnalogIn3, _Input[14], _Input[15]));
                _Unicard.AnalogIn4.SetValue(ConvertAnalog(_Unicard.AnalogIn4, _Input[16], _Input[17]));
                _Unicard.AnalogIn5.SetValue(ConvertAnalog(_Unicard.AnalogIn5, _Input[18], _Input[19]));
                _Unicard.AnalogIn6.SetValue(ConvertAnalog(_Unicard.AnalogIn6, _Input[20], _Input[21]));

                //Set Physical Sensor Values
                _Unicard.VoltageSensor3.SetValue(ConvertAnalog(_Unicard.VoltageSensor3, _Input[22], _Input[23]));
                _Unicard.VoltageSensor1.SetValue(ConvertAnalog(_Unicard.VoltageSensor1, _Input[24], _Input[25]));
                _Unicard.VoltageSensor2.SetValue(ConvertAnalog(_Unicard.VoltageSensor2, _Input[26], _Input[27]));
                _Unicard.PressureSensors1.SetValue(ConvertAnalog(_Unicard.PressureSensors1, _Input[28], _Input[29]));
                _Unicard.PressureSensors2.SetValue(ConvertAnalog(_Unicard.PressureSensors2, _Input[30], _Input[31]));
            }
        }

        /// <summary>
        /// True only once a reading has been queued and every zone average is exactly zero;
        /// GenerateHeaters then sends all heaters off.
        /// </summary>
        bool AreAllThermoCouplesReadingZero()
        {
            if ((_H1Average.Count > 0) && (_H1Average.Average() == 0) && (_H2Average.Average() == 0) && (_H3Average.Average() == 0) && (_H4Average.Average() == 0))
                return true;
            return false;
        }

        /// <summary>
        /// Integer arithmetic: the 16-bit reading is divided by 16 first, then scaled by Gain over
        /// 1000 and reduced by Zero, each division truncating. Example: bytes 0 and 16 give 4096,
        /// then 256; with Gain 1000 and Zero 0 the result is 256. The item must implement
        /// ICalibrationItems or the cast throws.
        /// </summary>
        int ConvertAnalog(ICalibrationSetValue<double> item, int lowByte, int HiByte)
        {
            //Passthrough Value
            var iCalibrationItems = (ICalibrationItems)item;
            return iCalibrationItems.Gain.Value * ((lowByte + (HiByte * 256)) / 16) / 1000 - iCalibrationItems.Zero.Value;
        }

        double ConvertTC(object temperatureZone, int lowByte, int hiByte)
        {
            var tempZone = (TemperatureZone)temperatureZone;
            double nInput = 0;
            double nMillivolts = 0;
            double tempValue = 0;

            // Example: bytes 255 and 255 give 65535 and 5000 millivolts; with Gain 1000 and Zero 0
            // the value is 3457, and after the division by 10 it is 345.7.
            nInput = lowByte + (hiByte * 256);
            nMillivolts = ((double)((V_SCALE * nInput) / 65535));

            tempValue = ((double)((tempZone.Gain.Value * (nMillivolts - V_OFFSET2)) / 1000)) - tempZone.Zero.Value;

            // Example: -100 is looked up, matches entry 10 (-96) and stays -100, so the result is
            // -10; a value of exactly 0 also stays 0.
            if (tempValue <= 0)
                tempValue = LookupCorrection(Convert.ToInt32(tempValue));
            tempValue = tempValue / 10;
            return tempValue;
        }

        int GenerateGCStartAndMPOS()
        {
            // Masks the valve number to its low five bits before the table lookup.
            var value = _Unicard.MultiPositionValve & 31;
            int value2 = _MPOS_WR[value];

            // Example: valve 1 gives 127; with both GC outputs on the byte is 124, with only
            // GCOut2 on it is 125.
            if (_Unicard.GCOut1 && _Unicard.GCOut2)
                value2 -= 3;
            else if (!_Unicard.GCOut1 && _Unicard.GCOut2)
                value2 -= 2;
            else if (_Unicard.GCOut1 && !_Unicard.GCOut2)
                value2--;

            return value2;
        }

        byte GenerateGCStartAndMPOSBits()
        {
            byte byReturn = 0;
            // Uses the unmasked valve number as the table index.
            var mposLookup = _MPOS_WR[_Unicard.MultiPositionValve];

            // Starts from all ones. Bits 0 and 1 are the inverted GC outputs and bits 2 to 4 are
            // copied from the table entry. Bits 5 to 7 take MPOSBit3, MPOSBit2 and MPOSBit1 in
            // that order.
            var dwMPos = new BitArray(new[] { mposLookup });
            var dwData = new BitArray(new[] { (byte)255 });
            dwData.Set(0, !_Unicard.GCOut1);
            dwData.Set(1, !_Unicard.GCOut2);
            dwData.Set(2, dwMPos[2]);
            dwData.Set(3, dwMPos[3]);
            dwData.Set(4, dwMPos[4]);
            dwData.Set(5, _Unicard.MPOSBit3);
            dwData.Set(6, _Unicard.MPOSBit2);
            dwData.Set(7, _Unicard.MPOSBit1);
            var dwArray = new byte[1];
            dwData.CopyTo(dwArray, 0);
            byReturn = dwArray[0];
            dwArray = null;
            return byReturn;
        }

        byte NewGenerateHeater(object obj)
        {
            TemperatureZone tz;
            if ((tz = obj as TemperatureZone) != null)
            {
                var result = BitBdn.Generate(tz.TemperatureZoneType, tz);
                if (result.IgnoreVT)
                {
                    return result.HeaterPower;
                }
                else
                {
                    tz.HeaterVT1 = result.VT1;
                    tz.HeaterVT2 = result.VT2;
                    var value = (result.HeaterPower + tz.HeaterPowerOffset).LimitToByte();

                    if (value > tz.HeaterMax)
                    {
                        value = tz.HeaterMax;
                    }

                    tz.SetHeaterPower(value);
                    return value;
                }
            }
            else
            {
                throw new ArgumentException("object must be of type TemperatureZone");
            }
        }

        /// <summary>
        /// Cryo and Pid zones get their maximum, and Valve zones are fully on only when Setpoint
        /// equals double.MaxValue. Every other zone type goes through the calculation below.
        /// </summary>
        byte GenerateHeater(object temperatureZone)
        {
            var tempZone = (TemperatureZone)temperatureZone;
            if (tempZone.TemperatureZoneType == TemperatureZoneTypes.Cryo)
            {
                return tempZone.HeaterMax.LimitToByte();
            }
            if (tempZone.TemperatureZoneType == TemperatureZoneTypes.Pid)
            {
                return tempZone.HeaterMax.LimitToByte();
            }
            if (tempZone.TemperatureZoneType == TemperatureZoneTypes.Valve)
            {
                if (tempZone.Setpoint == double.MaxValue)
                    return byte.MaxValue;
                return 0;
            }

            double value = 0;
            double weirdMultipleOf10 = 10;
            // lastTemperature is HeaterVT2, which holds the reading from two calls back because of
            // the shift after the calculation.
            double lastTemperature = tempZone.HeaterVT2 * weirdMultipleOf10;
            double measuredTemp = tempZone.Value * weirdMultipleOf10;
            double setpointValue = tempZone.Setpoint * weirdMultipleOf10;

            value = setpointValue - measuredTemp;

            // The substitute 1 is used only as the divisor; the C2 term still uses the real
            // difference.
            if (value == 0)
                //Protection against a divide by zero
                value = 1;


            // Example: setpoint 100, value 90, HeaterVT2 90, C1 0, C2 1 and C3 0 give an error of
            // 100 and (640 + 100) / 10 = 74 before the offset.
            var newValueHolder = (SIXTYFOUR * 10 + tempZone.HeaterConfig.C1 + tempZone.HeaterConfig.C2 * (setpointValue - measuredTemp)
                              - (tempZone.HeaterConfig.C3 * (measuredTemp - lastTemperature) / value)) / weirdMultipleOf10;
            // Shifts the history only after it has been used: the old HeaterVT1 moves to HeaterVT2
            // and HeaterVT1 takes the current reading.
            tempZone.HeaterVT2 = tempZone.HeaterVT1;
            tempZone.HeaterVT1 = tempZone.Value;

            newValueHolder = newValueHolder + tempZone.HeaterPowerOffset;

            // Only HeaterMax is applied as a limit here, before LimitToByte.
            if (newValueHolder > tempZone.HeaterMax)
                newValueHolder = tempZone.HeaterMax;

            tempZone.SetHeaterPower(Bytes.LimitToByte(newValueHolder));
            return Bytes.LimitToByte(newValueHolder);
        }

        void GenerateHeaters()
        {
            // Heaters stay off until a flushed input has set LastProcess, and while all four zone
            // averages are zero; the || skips the queue check when LastProcess is unset.
            if (!_Unicard.LastProcess.HasValue || AreAllThermoCouplesReadingZero())
            {
                _Output[10] = 0;
                _Output[11] = 0;
                _Output[12] = 0;
                _Output[13] = 0;
            }
            else
            {
                // Output bytes run in reverse zone order: zone 4 goes to byte 10 and zone 1 to
                // byte 13.
                _Output[10] = GenerateHeater(_Unicard.TemperatureZone4).Replace(THIRTEEN, (byte)12);
                _Output[11] = GenerateHeater(_Unicard.TemperatureZone3).Replace(THIRTEEN, (byte)12);
                _Output[12] = GenerateHeater(_Unicard.TemperatureZone2).Replace(THIRTEEN, (byte)12);
                _Output[13] = GenerateHeater(_Unicard.TemperatureZone1).Replace(THIRTEEN, (byte)12);
            }

        }

        byte GenerateLEDsAndTwoPosValve()
        {
            // Bits 3, 5, 6 and 7 stay set and LEDs are written inverted. With both valves off,
            // both LEDs off and no inversion, the byte is 252.
            var value = new BitArray(new[] { byte.MaxValue });
            value.Set(0, TwoPosValveInverseGate(_Unicard.TwoPosA));
            value.Set(1, TwoPosValveInverseGate(_Unicard.TwoPosB));
            value.Set(2, !_Unicard.LED2);
            value.Set(4, !_Unicard.LED1);
            var bArray = new byte[1];
            value.CopyTo(bArray, 0);
            byte byReturn = bArray[0];
            bArray = null;
            return byReturn;
        }

        byte GenerateSolenoids()
        {
            // Bits 0 to 3 stay set and bits 4 to 7 carry solenoids 4 to 1. With all solenoids off
            // the byte is 15 without inversion and 255 with it.
            var value = new BitArray(new[] { byte.MaxValue });
            value.Set(4, SolenoidInverseGate(_Unicard.Solenoid4));
            value.Set(5, SolenoidInverseGate(_Unicard.Solenoid3));
            value.Set(6, SolenoidInverseGate(_Unicard.Solenoid2));
            value.Set(7, SolenoidInverseGate(_Unicard.Solenoid1));
            var byArray = new byte[1];
            value.CopyTo(byArray, 0);
            byte byReturn = byArray[0];
            byArray = null;
            return byReturn;
        }

        void InitializeMPOS()
        {
            _MPOS_WR = new byte[17];
            _MPOS_WR[1] = 127;
            _MPOS_WR[2] = 191;
            _MPOS_WR[3] = 63;
            _MPOS_WR[4] = 223;
            _MPOS_WR[5] = 95;
            _MPOS_WR[6] = 159;
            _MPOS_WR[7] = 31;
            _MPOS_WR[8] = 239;
            _MPOS_WR[9] = 111;
            _MPOS_WR[10] = 247;
            _MPOS_WR[11] = 119;
            _MPOS_WR[12] = 183;
            _MPOS_WR[13] = 55;
            _MPOS_WR[14] = 215;
            _MPOS_WR[15] = 87;
            _MPOS_WR[16] = 151;
        }

        /// <summary>
        /// Fills each run of nine entries between the given tens by equal steps, using integer
        /// division that truncates toward zero. Example: between 0 and -96 the step is -9, so
        /// entries 1 to 9 become -9 to -81.
        /// </summary>
        void InitializeTCCorrection()
        {
            short temp1 = 0;
            short temp2 = 0;
            int i;
            int j;
            _TC_Correction[200] = -1446;
            _TC_Correction[190] = -1404;
            _TC_Correction[180] = -1362;
            _TC_Correction[170] = -1312;
            _TC_Correction[160] = -1262;
            _TC_Correction[150] = -1204;
            _TC_Correction[140] = -1146;
            _TC_Correction[130] = -1081;
            _TC_Correction[120] = -1016;
            _TC_Correction[110] = -944;
            _TC_Correction[100] = -872;
            _TC_Correction[90] = -795;
            _TC_Correction[80] = -717;
            _TC_Correction[70] = -634;
            _TC_Correction[60] = -551;
            _TC_Correction[50] = -463;
            _TC_Correction[40] = -375;
            _TC_Correction[30] = -283;
            _TC_Correction[20] = -191;
            _TC_Correction[10] = -96;
            _TC_Correction[0] = 0;
            for (i = 0; i <= 199; i = i + 10)
            {
                temp1 = _TC_Correction[i];
                temp2 = _TC_Correction[i + 10];
                var incVal = Convert.ToInt16((temp2 - temp1) / 10);
                for (j = 1; j <= 9; j++)
                {
                    _TC_Correction[i + j] = Convert.ToInt16(temp1 + (j * incVal));
                }
            }
        }

        /// <summary>
        /// Normally open passes the raw bit, normally closed negates it, and any other contact type
        /// throws. InverseGCReady then flips the result, so normally closed with inversion returns
        /// the raw bit.
        /// </summary>
        bool GetIsGCReady(bool rawIsReady)
        {
            var bResult = false;
            if (_Unicard.GCReadyContactType == Belrador.Common.Enums.ContactType.NormallyOpen)
                bResult = rawIsReady;
            else if (_Unicard.GCReadyContactType == Belrador.Common.Enums.ContactType.NormallyClosed)
                bResult = !rawIsReady;
            else
                throw new NotImplementedException("Contact enumeration value has not been implemented");

            if (_Unicard.InverseGCReady)
                return !bResult;
            else
                return bResult;
        }

        /// <summary>
        /// Scans down from entry 200 and returns -10 times the first index whose entry is at or
        /// above the value. Values below -1446 give -2000, and values above entry 1 (-9) give 0.
        /// </summary>
        int LookupCorrection(int lAdjustedVal)
        {
            int i = 200;
            if (lAdjustedVal < -1446)
            {
                return -2000;
            }

            double temp = 0;
            while (i > 0)
            {
                if (lAdjustedVal <= _TC_Correction[i])
                {
                    temp = -1 * i * 10;
                    break;
                }
                else
                    i = i - 1;
            }
            return Convert.ToInt32(temp);
        }

        /// <summary>
        /// Returns the value unchanged unless IsSolenoidsInversed is set, and otherwise its
        /// negation.
        /// </summary>
        bool SolenoidInverseGate(bool value)
        {
            if (_Unicard.IsSolenoidsInversed == false)
                return value;
            if (value)
                return false;
            return true;
        }

        /// <summary>
        /// Same rule as SolenoidInverseGate, driven by IsTwoPosValvesInversed.
        /// </summary>
        bool TwoPosValveInverseGate(bool value)
        {
            if (_Unicard.IsTwoPosValvesInversed == false)
                return value;
            if (value)
                return false;
            return true;
        }
    }
}
