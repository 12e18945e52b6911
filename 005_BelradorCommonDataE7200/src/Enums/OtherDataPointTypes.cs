namespace Belrador.Common.Data.E7200.Enums
{
    // This is meant to be a non-comprehensive list of
    // values that describe the configuration of the sampler.
    // The goal is to keep the number in the single digts.
    // Values start at the number 1.
    public enum OtherDataPointTypes : long
    {
        IsContinueOnErrorEnabled = 1,
    }
}
