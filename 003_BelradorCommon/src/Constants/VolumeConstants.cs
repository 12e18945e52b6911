namespace Belrador.Common.Constants
{
    public static class VolumeConstants
    {
        /// <summary>
        /// The value used in code is 100, not the 97 given by VOLUME_100CC.
        /// </summary>
        public const double VOLUME_ML_100ML_CANISTER = 100; //should be 97 as the see through cylinder is misleading
        public const double VOLUME_100CC = 97; //typically used for amount of liquid in the 100mL "see-through" canister
        public const double VOLUME_ML_450ML_CANISTER = 450;
        /// <summary>
        /// Defined through VOLUME_600CC, so the two always stay equal.
        /// </summary>
        public const double VOLUME_ML_600ML_CANISTER = VOLUME_600CC;
        public const double VOLUME_600CC = 600;
        public const double VOLUME_ML_1L_CANISTER = 1000;
        /// <summary>
        /// The measured volume, kept apart from the 1400 mL that is reported for all 1.4L
        /// canisters.
        /// </summary>
        public const double VOLUME_ML_1DOT4L_CANISTER_TRUE = 1290;
        public const double VOLUME_ML_1DOT4L_CANISTER_MASKED = 1400; //This value is being changed to be consistent for all 1.4L Canisters
        public const double VOLUME_ML_1DOT4L_CANISTER_REV_2 = 1400; //The new value moving forward unless he bare canister is used.  
        public const double VOLUME_ML_2DOT7L_CANISTER = 2700;
        /// <summary>
        /// As with the 1.4L canister, the true value (3000) and the reported value (3200) differ,
        /// so use the one that fits the purpose.
        /// </summary>
        public const double VOLUME_ML_3DOT2L_CANISTER_TRUE = 3000;
        public const double VOLUME_ML_3DOT2L_CANISTER_MASKED = 3200;
        public const double VOLUME_ML_6L_CANISTER = 6000;
        public const double VOLUME_ML_15L_CANISTER = 15000;

        /// <summary>
        /// Internal volumes in mL of the assemblies and fittings, used as small dead-volume figures
        /// next to the canister volumes.
        /// </summary>
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_8_Position = 5;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_1_POSITION = 5.1;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_1_REV_2 = 5.3;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_2_1_POSITION = 4.3;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_2_REV_2 = 4.85; 
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CHAMELEON = 4.2;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_MANIFOLD_ONLY = 2;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_REV_1 = 4.3;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_REV_2 = 3.95;
        public const double VOLUME_ML_1900_RESTRICTOR_MANIFOLD = 0.09;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200P = 4.5;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_RT_TUBING = 4.693;
        public const double VOLUME_ML_MICRO_QT = 0.2;

        public const double VOLUME_ML_OTHER_BRAND = 5.4; //superlok and swagelok
        public const double VOLUME_ML_SUPERLOK_QUARTER_INCH_FITTING_TO_QUARTER_INCH_TUBE = 0.4;

        /// <summary>
        /// Example: 1.4 L times 1000 gives 1400 mL.
        /// </summary>
        public const double LITER_TO_MILLILITER = 1000;
    }
}
