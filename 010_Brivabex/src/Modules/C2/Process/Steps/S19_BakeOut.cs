/*
 * Runs a timed pre-bake-out sequence driven by repeated Tick calls measured against Elapsed. The
 * valves are positioned first. For the first 15 seconds M2 desorb and the pump isolation valve are
 * open. From 15 to 20 seconds the isolation valve is closed for the equilibration shown in the
 * status. At 20 seconds M1 desorb and M1 bake out are opened and the timer is stopped. Finish
 * records data and closes all valves.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;

    internal sealed class S19_BakeOut : C2StepBase
    {
        public S19_BakeOut(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "19")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M1M2, LoopValvePositions.Inline))
            {
                // While the valves are not yet positioned, the master cryo valve is held on and
                // the tick ends; once they are positioned it is turned off below.
                Valves.MasterCryoValve = true;

                return;
            }

            Valves.MasterCryoValve = false;

            double stageOneEquilization = 15; // in seconds
            double stageTwoEquilization = 20 ; // in seconds

            if (Elapsed.TotalSeconds < stageOneEquilization)
            {
                Valves.M2DesorbIn = true;
                Valves.CtsPumpIsoValve = true;  // this must be open to bake out Trap 1
                
                SetStatus(string.Format("Pre M2 Bake Out. {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), stageOneEquilization.ToString("N0")));
            }
            else
            {
                
                // This valve stays closed for all time after 15 seconds, while M2DesorbIn stays on
                // from the first stage.
                Valves.CtsPumpIsoValve = false;

                if (Elapsed.TotalSeconds < stageTwoEquilization)
                {

                    SetStatus(string.Format("Pre M2 Bake Out Equilibration. {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), stageTwoEquilization.ToString("N0")));
                }
                else
                {
                    Valves.M1DesorbIn = true;
                    Valves.M1BakeOut = true;

                    Valves.M2DesorbIn = true;

                    StopTimer();

                }
            }
        }


    }
}
