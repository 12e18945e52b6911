/*
 * Holds one labelled status light: a fixed Description, the latest Message and a StatusIcon. The
 * owning view models create one per monitored item and call SetResult whenever a matching result
 * event arrives. SetResult copies the message and maps the result's StatusTypes value to a
 * StatusIcons value, so the bound view shows both.
 */
using System.ComponentModel;
using Belrador.Common.Controls.Indicators;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Interfaces;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class IndicatorViewModel : BelradorViewModelBase , INotifyPropertyChanged
    {
        private string _Description;
        private StatusIcons _StatusIcon;
        private string _Message;

        /// <summary>
        /// Used by the designer; Description is always set to "Design Time" here, whether or not
        /// IsDesignTime is true.
        /// </summary>
        public IndicatorViewModel()
        {
            Description = "Design Time";
            if (IsDesignTime)
            {
              
            }
        }

        /// <summary>
        /// In the designer this returns before setting anything, so Description stays null; at run
        /// time each indicator starts with the Active icon until a result arrives.
        /// </summary>
        internal IndicatorViewModel(string description)
        {
            if (IsDesignTime)
                return;

            Description = description;
            StatusIcon = StatusIcons.Active;
        }

        public StatusIcons StatusIcon
        {
            get { return _StatusIcon; }
            private set { SetProperty(ref _StatusIcon , value); }
        }

        public string Description
        {
            get { return _Description; }
           private set { SetProperty(ref _Description , value); }
        }

        public string Message
        {
            get { return _Message; }
           private set { SetProperty(ref _Message , value); }
        }

        /// <summary>
        /// Message is set before StatusIcon, so a view that reacts to the icon change already sees
        /// the new message.
        /// </summary>
        internal void SetResult(IResult result)
        {
            Message = result.Message;
            StatusIcon = ConvertResultToStatusIcon(result.Status);
        }

        /// <summary>
        /// Failed gives Error, Passed gives Complete and Warning gives Warning; any other
        /// StatusTypes value falls to the default and shows Active again, for example a result
        /// whose status is none of those three.
        /// </summary>
        private StatusIcons ConvertResultToStatusIcon(StatusTypes status)
        {
            switch (status)
            {
                case StatusTypes.Failed:
                    return StatusIcons.Error;
                case StatusTypes.Passed:
                    return StatusIcons.Complete;
                case StatusTypes.Warning:
                    return StatusIcons.Warning;
                default:
                    return StatusIcons.Active;
            }
        }
        
    }
}
