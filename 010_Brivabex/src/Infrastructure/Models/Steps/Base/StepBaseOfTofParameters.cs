/*
 * Generic step base that holds a typed parameter object. The constructor takes the status
 * publisher from the parameters, Configuration reads through them, and the three-argument valve
 * helper derives the loop-valve flag from the configured 7200 type.
 */
using Brivabex.Models.Core.Base;
using System;
namespace Brivabex.Infrastructure.Models.Steps.Base
{
    internal abstract class StepBase<TofParameters> : StepBase where TofParameters : ParametersBase
    {
        #region Construction
        public StepBase(CoreBase core, TofParameters parameters, String id) : base(core, parameters.ProcessStatusPublisher, id)
        {
            Parameters = parameters;
        }
        #endregion

        #region Protected Properties
        protected Brivabex.Modules.Configuration.Models.ConfigurationModel Configuration => Parameters.Configuration;
        protected virtual TofParameters Parameters { get; private set; }
        #endregion

        #region Valve Methods
        protected bool SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions sv, Infrastructure.Enums.TrapValvePositions tv, Infrastructure.Enums.LoopValvePositions lv)
        {
            // Shares the IsValveMovementFinished latch with the base overload.
            if (!IsValveMovementFinished)
                IsValveMovementFinished = SetValves(sv, tv, lv);

            return IsValveMovementFinished;
        }
        /// <summary>
        /// The loop valve counts as installed for Is7200WithLoop, Is7200Cts and Is7200CtsC2; any
        /// other E7200Value passes false.
        /// </summary>
        private bool SetValves(Belrador.IMS.Enums.EightPortValvePositions sv, Infrastructure.Enums.TrapValvePositions tv, Enums.LoopValvePositions lv) => SetValves(sv, tv, lv, Configuration.E7200Value == Enums.E7200Types.Is7200WithLoop || Configuration.E7200Value == Enums.E7200Types.Is7200Cts || Configuration.E7200Value == Enums.E7200Types.Is7200CtsC2);
        #endregion
    }
}
