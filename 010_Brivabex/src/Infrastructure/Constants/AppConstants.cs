namespace Brivabex.Infrastructure.Constants
{
    /// <summary>
    /// Instrument-wide constants: temperature limits, heater maxima, file extensions, instrument
    /// IDs and board numbers.
    /// </summary>
    internal static class AppConstants
    {
        #region General Constants

        public const string CELSIUS = "°C";
        public const double ZERO = 0.0;
        /// <summary>
        /// Atmospheric pressure in psi.
        /// </summary>
        public const double ATMOSPHERE = 14.7;
        /// <summary>
        /// Upper limits for the trap, bulkhead, rotary and transfer line ranges. Every minimum here
        /// is 0.
        /// </summary>
        public const int TRAP_MAX = 250;
        public const int TRAP_MIN = 0;
        public const int BULKHEAD_MAX = 200;
        public const int BULKHEAD_MIN = 0;
        public const int ROTARY_MAX = 200;
        public const int ROTARY_MIN = 0;
        public const int TRANSFER_LINE_MAX = 200;
        public const int TRANSFER_LINE_MIN = 0;
        /// <summary>
        /// Declared as a byte, so it cannot exceed 255.
        /// </summary>
        public const byte TRAPPING_MAINTAIN_HEATER_MAX = 25;

        #endregion General Constants

        #region Directory Constants

        public const string APPLICATION_FOLDER_NAME = "7200";

        #endregion Directory Constants

        #region Configuration Constants

        /// <summary>
        /// Shared prefix of the extensions below. DAC_EXTENSION gives file names such as
        /// "name.7200.Dac".
        /// </summary>
        public const string BASE_EXTENSION = "7200.";
        public const string CONFIGURATION_EXTENSION = "7200.Config";
        public const string OVERRIDE_EXTENSION = "7200.Override";
        public const string TEMPERATURES_EXTENSION = "7200.Temps";
        public const string SEQUENCE_EXTENSION = "7200.Seq";
        public const string DAC_EXTENSION = "7200.Dac";

        #endregion Configuration Constants

        #region Instrument ID Constants

        /// <summary>
        /// This constant is the instrument ID 7200 using a Liquid Nitrogen trapping system.  The 
        /// instrument is shipped with a Liquid Nitrogen trap by default.  This value will be saved
        /// to the solution file if a Liquid Nitrogen trapping system is selected.
        /// </summary>
        public const string INSTRUMENT_ID_7200 = "E7200";

        /// <summary>
        /// Instrument IDs are saved as text, so changing one stops existing saved values from
        /// matching.
        /// </summary>
        public const string INSTRUMENT_ID_7200_LN2_RV2 = "E7200 LN2 RV2";

        public const string INSTRUMENT_ID_7200_LN2_RV3 = "E7200 LN2 RV3";

        public const string INSTRUMENT_ID_7200_CTS = "E7200 CTS";

        public const string INSTRUMENT_ID_7200_CTS_C2 = "E7200 CTS C2";

        /// <summary>
        /// This constant is the instrument ID 7200 using a Liquid Nitrogen trapping system and
        /// advanced tower for 10 canisters.
        /// </summary>
        public const string INSTRUMENT_ID_7200_CTS_LN2 = "E7200 CTS LN2";  // Note: Obsolete:  Due to DB and other logical references not using this value 20210224

        public const string INSTRUMENT_ID_7650 = "E7650";

        public const string INSTRUMENT_ID_7410 = "7410";

        public const string INSTRUMENT_ID_7032D = "7032D";

        #endregion Instrument ID Constants

        #region IMS Constants

        /// <summary>
        /// Board numbers for ports A to C of the unicard, numbered in sequence from 4.
        /// </summary>
        public const byte UNICARD_PORT_A_BOARD_NUMBER = 4;
        public const byte UNICARD_PORT_B_BOARD_NUMBER = 5;
        public const byte UNICARD_PORT_C_BOARD_NUMBER = 6;

        #endregion IMS Constants

        #region 7200 Constants

        /// <summary>
        /// Must match the connection string name in the application configuration.
        /// </summary>
        public const string CONNECTION_STRING_NAME = "BrivabexSQL2015Entities";
        public const string DATABASE_NAME = "BrivabexSQL2015.db";
        public const string DATABASE_VERSION = "1.2";

        /// <summary>
        /// 9/11/2015 - 20210217 - Leaving this "as is" in this release 3.1.8 to limit refactoring of values.
        /// 
        /// </summary>
        public const byte DEFAULT_VALVE_MAX_CYCLES = 10;
        /// <summary>
        /// Number of steps used during valve calibration.
        /// </summary>
        public const int VALVE_CALIBRATION_STEPS = 4500;
        public const byte DEFAULT_VALVE_MAX_MOVEMENT_ATTEMPTS = 4;

        public const byte HEATER_MAX_OFF = 0;

        /// <summary>
        /// The off setpoint of -220 lies below every low shutoff limit in this class, the lowest
        /// being -200.
        /// </summary>
        public const double HEATER_SETPOINT_OFF = -220.0;
        public const double HEATER_SETPOINT_IDLE = 0.0;
        public const double SHUTOFF_LOW_TEMPERATURE = -20;  //Minimum expected temperature for 7032, 7066, and 7057 models.

        // 7200 Constants
        // These shutoff temperatures are the maximum allowed show below.  Exceeding these temperatures
        // will cause the instrument to shut off.  Additionally, if the device temperature is below zero,
        // it will register as a control failure.  These temperatures are based upon user feedback.
        // Users may release these constraints.
        private const double BULKHEAD_SHUTOFF_HIGH_TEMPERATURE = 200.0;   // Note: This value was present in 3.1.6 and 3.1.7 and before
        /// <summary>
        /// These private limits are visible only inside this class. The public C2 and CTS limits
        /// further down hold their own values.
        /// </summary>
        private const double ROTARY_SHUTOFF_HIGH_TEMPERATURE = 165.0;  // NOTE:  In v4 the setpoint per docs is 180°C
        private const double TRANSFERLINE_SHUTOFF_HIGH_TEMPERATURE = 150.0;
        private const double TRAP_SHUTOFF_HIGH_TEMPERATURE = 260.0;  /* CAUTION: NOTE: Maximum achieved through delta MAX was 240°C 20210220; 100°C/min. ramp down to idle temperature. */
        private const double TRAP_SHUTOFF_LOW_TEMPERATURE = -200.0; // NOTE:  In v4 the value was -300°C


        // Changed to public 2/6/2019 in v.3.1.6.0
        public const byte TRANSFERLINE_HEATER_MAX_CEILING = 192;

        /// <summary>
        /// CTS Constants
        /// Currently, we use either the 240 and 260 shutoff temperatures to shutoff or throttle the valves and 
        /// lock the heaters to maximum output, while overriding 10,000 steps to move to the inject position.
        /// Increased to 240 from 220 on 4/26/16
        /// </summary>
        public const double C2COLUMN_SHUTOFF_TEMPERATURE_HIGH = 240;   // Note: No Delta in v3.1.8
        public const double C2TRAP_SHUTOFF_TEMPERATURE_HIGH = 260;     // Note: Delta of 260 in v4    USED in Phase I and II 20210218
        public const double C2TRAP_SHUTOFF_TEMPERATURE_LOW = -20;	   // Note: 3.13.8.7  20210211 -- No Delta in v4
        public const double BACKROTARY_SHUTOFF_TEMPERATURE_HIGH = 165;// Note: Per 7200v4 it is 180.0°C  USED in Phase I and II 20210218
        public const double BACKROTARY_SHUTOFF_TEMPERATURE_LOW = -20; // Note: Delta of 180 in v4
        public const double FRONTROTARY_SHUTOFF_TEMPERATURE_HIGH = 165; // Note: In v4  = 180°C USED in Phase I and II 20210218
        public const double FRONTROTARY_SHUTOFF_TEMPERATURE_LOW = -20; // Note: Delta of 180 in v4.
        public const double GCTRANSFERLINE_SHUTOFF_TEMPERATURE_HIGH = 150;
        public const double GCTRANSFERLINE_SHUTOFF_TEMPERATURE_LOW = -20; // Delta of 180 in v4
        public const double M1BULKHEAD_SHUTOFF_TEMPERATURE_HIGH = 200;  // Note: Per 7200v4 it is 180.0°C
        public const double M1BULKHEAD_SHUTOFF_TEMPERATURE_LOW = -20; // Note: Delta of 180 in v4
        public const double M2BULKHEAD_SHUTOFF_TEMPERATURE_HIGH = 200; // Note: Per 7200v4 it is 180°C
        public const double M2BULKHEAD_SHUTOFF_TEMPERATURE_LOW = -20;  // Note: Per 7200v4 Delta of 160 in v4
        public const double SAMPLETRANSFERLINE_SHUTOFF_TEMPERATURE_HIGH = 150;
        public const double SAMPLETRANSFERLINE_SHUTOFF_TEMPERATURE_LOW = -20; // Delta of 180 in v4
        public const double TRAP1_SHUTOFF_TEMPERATURE_HIGH = 260; // was 240 then changed to 260 2/7/17
        public const double TRAP1_SHUTOFF_TEMPERATURE_LOW = -200;
        public const double TRAP2_SHUTOFF_TEMPERATURE_HIGH = 260; // USED in Phase I and II 20210218  Changed from 250 to 260 20210211
        public const double TRAP2_SHUTOFF_TEMPERATURE_LOW = -200;
        /// <summary>
        /// Amount subtracted from the M1 and M2 setpoints.
        /// </summary>
        public const double CTS_M1M2_SETPOINT_REDUCTION = 10;
        /// <summary>
        /// Heater maxima are bytes, and 255 is the largest a byte holds.
        /// </summary>
        public const byte CTS_TRAP1_HEATERMAX = 255;
        public const byte CTS_TRAP2_HEATERMAX = 255;
        public const byte CTS_TRAP3_HEATERMAX = 255;
        public const byte C2_TRAP_HEATERMAX = 255;
        /// <summary>
        /// Allowed ranges are 25 to 180 for M1 and 25 to 210 for M2.
        /// </summary>
        public const double CTS_M1_MIN_TEMPERATURE = 25;
        public const double CTS_M1_MAX_TEMPERATURE = 180;
        public const double CTS_M2_MIN_TEMPERATURE = 25;
        public const double CTS_M2_MAX_TEMPERATURE = 210;
        public const double CTS_MAX_SYSTEM_PRESSURE = 26;

        // 7650 Constants
        public const byte UNICARD_7650_PORT_A_BOARD_NUMBER = 16;
        public const byte UNICARD_7650_PORT_B_BOARD_NUMBER = 17;

        #endregion 7200 Constants

        #region 7410/7032D Constants

        /// <summary>
        /// Startup maxima are at or below the running maxima further down, for example 192 against
        /// 255 for the gripper and 127 for both oven values.
        /// </summary>
        public const int GRIPPER_STARTUP_HEATERMAX = 192;

        public const int TRANSFERLINE_STARTUP_HEATERMAX = 192;

        public const int OVEN_STARTUP_HEATERMAX = 127;

        /// <summary>
        /// A maximum of 0 means the AUX heaters get no output at startup.
        /// </summary>
        public const int AUX1_STARTUP_HEATERMAX = 0;

        public const int LOOP_STARTUP_HEATERMAX = 192;

        public const int LINEJUNCTION_STARTUP_HEATERMAX = 192;

        public const int TRANSFERLINE_TO_7200_STARTUP_HEATERMAX = 192;

        public const int AUX2_STARTUP_HEATERMAX = 0;

        public const byte GRIPPER_HEATERMAX = 255;

        public const byte OVEN_HEATERMAX = 127;

        public const byte MIXING_OVEN_HEATERMAX = 127;

        public const byte TRANSFERLINE_HEATERMAX = 255;  

        /// <summary>
        /// A maximum of 0 keeps the AUX heaters off while running as well.
        /// </summary>
        public const byte AUX1_HEATERMAX = 0;

        public const byte LOOP_HEATERMAX = 255;

        public const byte LINEJUNCTION_HEATERMAX = 255;

        public const byte TRANSFERLINE_TO_7200_HEATERMAX = 255;

        public const byte AUX2_HEATERMAX = 0;

        /// <summary>
        /// Shared lower temperature limit for these models. Each heater has its own upper limit
        /// below.
        /// </summary>
        public const int DEFAULT_MIN_TEMP = -20;

        public const int GRIPPER_MAX_TEMP = 165;

        public const int TRANSFERLINE_MAX_TEMP = 165;

        public const int OVEN_MAX_TEMP = 190;

        public const int MIXING_OVEN_MAX_TEMP = 75;

        public const int AUX1_MAX_TEMP = 165;

        public const int LOOP_MAX_TEMP = 165;

        public const int LINEJUNCTION_MAX_TEMP = 165;

        public const int TRANSFERLINE_TO_GC_MAX_TEMP = 165;

        public const int AUX2_MAX_TEMP = 165;

        #endregion 7410/7032D Constants
    }
}
