/*
 * Runs one sequence item as a fixed chain of thirteen steps that all share one parameters object.
 * PerformProcess casts its argument to a SequenceItem and checks the method name. It builds the
 * parameters from a freshly loaded default configuration, the named method file and the core's
 * temperature model. It then marks the item Running and disabled and executes S01 to S13 in order
 * through PerformWork. The first step that reports failure stops the chain, the item ends as
 * Completed or Canceled, and the returned flag is true on error.
 */
using System;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Mil.Process.Parameters;
using Brivabex.Modules.Mil.Process.Steps;
using Brivabex.Modules.Methods.ViewModels.Mil;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Models.Core;
using Prism.Events;

namespace Brivabex.Modules.Mil.Process
{
    internal sealed class MilProcess : ProcessBase
    {
        #region Constructor

        /// <summary>
        /// Core passed to every step; CreateParameters also reads its temperature model.
        /// </summary>
        private readonly Core _Core;

        internal MilProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "MilProcess", "Default", true)
        {
            _Core = core;
        }

        #endregion

        #region Process Steps
        
        protected override bool PerformProcess(object obj)
        {
            bool isError = false;
            
            // The argument must be a SequenceItem; any other type makes this cast throw.
            SequenceItem item = (SequenceItem) obj;

            // IsMethodValid throws for a null or empty method name, so such an item leaves
            // PerformProcess by exception before any parameters are built.
            if (!IsMethodValid(item)) isError = true;

            // If CreateParameters throws, for example because the method file fails to load, the
            // item's Status and IsEnabled are left unchanged.
            var m_Parameters = CreateParameters(item);
            m_Parameters.SequenceItem.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Running;
            m_Parameters.SequenceItem.IsEnabled = false;

            if (!isError)
            {
                // Each line runs only while no earlier step has failed, so the first failing step
                // skips all later ones; every step receives the same m_Parameters instance.
                if (!isError && !PerformWork(new S01(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S02(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S03(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S04(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S05(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S06(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S07_Pressurize(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S08(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S09(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S10(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S11(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S12(_Core, m_Parameters))) isError = true;
                if (!isError && !PerformWork(new S13(_Core, m_Parameters))) isError = true;

                // EndTime is stamped after the chain whether it ran to the end or stopped at a
                // failing step.
                m_Parameters.SequenceItem.EndTime = DateTime.Now;
            }

            // Completed only when every step succeeded; any failure leaves the item Canceled.
            if (!isError) m_Parameters.SequenceItem.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Completed;
            else m_Parameters.SequenceItem.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Canceled;

            m_Parameters = null;

            // True means failure, false means all thirteen steps succeeded.
            return isError;
        }

        /// <summary>
        /// Resets the status line to an empty string whatever the value of isCancelled.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            SetStatus(string.Empty);
        }

        /// <summary>
        /// Loads the default configuration file and the method file named by item.MethodName, and
        /// throws with the method view model's FileErrorMessage when LoadFromPath fails. The
        /// configuration, method and temperature models come from ShallowCloneOfUnderLyingModel,
        /// and status goes out through this process's ProcessStatusPublisher.
        /// </summary>
        private MilParameters CreateParameters(SequenceItem item)
        {
            ConfigurationViewModel configurationViewModel = new ConfigurationViewModel();
            configurationViewModel.LoadDefaultFile();

            MilMethodViewModel methodViewModel = new MilMethodViewModel();
            if (!methodViewModel.LoadFromPath(item.MethodName))
                throw new Exception(methodViewModel.FileErrorMessage);
            
            MilParameters parameters = new MilParameters(configurationViewModel.ShallowCloneOfUnderLyingModel(),
            	ProcessStatusPublisher);
            parameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();
            parameters.SequenceItem = item;
            parameters.Method = methodViewModel.ShallowCloneOfUnderLyingModel();

            return parameters;
        }

        /// <summary>
        /// Returns true for a non-empty name; a null or empty name throws with error 109 instead of
        /// returning false.
        /// </summary>
        private bool IsMethodValid(SequenceItem item)
        {
            if (!string.IsNullOrEmpty(item.MethodName)) return true;
            throw new Exception(ErrorDictionary.GetErrorMessage(109));
        }

        /// <summary>
        /// Accepts the item when it has a positive sample volume with a position, or any positive
        /// internal-standard or calibration-standard volume. For example, SampleVolume 5 with no
        /// position but IntStdVolume 1 passes. Any other item throws with error 113.
        /// </summary>
        private bool IsPositionValid(MilParameters parameters)
        {
            if (parameters.SequenceItem.SampleVolume > 0 && !string.IsNullOrEmpty(parameters.SequenceItem.Position)) return true;
            if (parameters.SequenceItem.IntStdVolume > 0) return true;
            if (parameters.SequenceItem.CalStdVolume > 0) return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(113));
        }
        #endregion
    }
}
