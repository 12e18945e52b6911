/*
 * Chooses the position view model for an inlet's rotary type. E7016CA2, E7016D and E7032 get their
 * own models, and every other type, including E7032D, gets the disabled model.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position
{
    public static class PositionViewModelFactory
    {
        public static PositionViewModelBase Create(IEventAggregator eventAggregator, RotaryInletTypes rotaryType, byte boardNumber)
        {
            switch (rotaryType)
            {
                case RotaryInletTypes.E7016CA2: return new E7016CAPositionViewModel(eventAggregator, boardNumber);
                case RotaryInletTypes.E7016D: return new E7016DPositionViewModel(eventAggregator, boardNumber);
                // The board number is not passed on, because the 7032 model always uses board 7.
                case RotaryInletTypes.E7032: return new E7032PositionViewModel(eventAggregator);
                default: return new DisabledPositionViewModel(boardNumber);
            }         
        }
    }
}
