/*
 * Chooses the step-item list for an instrument variant. The CTS variant gets CtsStepItemFactory's
 * items and the CTS C2 variant gets C2StepItemFactory's. Every other value, including the loop and
 * LN2 variants, gets CtdStepItemFactory's.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Belrador.Common.Modules.StepStatus.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Steps;
using Brivabex.Modules.Ctd.Process.Steps;
using Brivabex.Modules.Cts.Process.Steps;

namespace Brivabex.Infrastructure.Models.Steps
{
    internal static class E7200StepItemsFactory
    {

        internal static IEnumerable<StepItem> Create(E7200Types e7200Type)
        {
            switch (e7200Type)
            {
                case E7200Types.Is7200: return CtdStepItemFactory.Create();
                case E7200Types.Is7200WithLoop: return CtdStepItemFactory.Create();
                case E7200Types.Is7200Cts: return CtsStepItemFactory.Create();
                case E7200Types.Is7200CtsC2: return C2StepItemFactory.Create();
                case E7200Types.Is7200CtsLN2: return CtdStepItemFactory.Create();

                // Unlisted values fall back to the Ctd list instead of throwing.
                default:
                    return CtdStepItemFactory.Create();
            }
        }
    }
}
