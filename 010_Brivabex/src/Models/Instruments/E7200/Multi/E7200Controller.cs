/*
 * Builds a multi-unicard controller that registers three unicards on the given COM numbers, all
 * sharing one configuration, and creates an IMS controller on the X-axis port. Derived classes
 * send their IMS commands through that one controller.
 */
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.SL2.Controllers;
using Brivabex.Infrastructure.Constants;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal abstract class E7200Controller : MultiUnicardController
    {
        public E7200Controller(
            IEventAggregator eventAggregator,
            ConfigurationSub configuration, 
            byte com4, byte com5, byte com6, byte xAxisComport) : base(eventAggregator)
        {
            // Cards are added in the order 4, 5, 6, and each receives its own port number.
            AddUnicard(new Unicard4(eventAggregator, com4, configuration));
            AddUnicard(new Unicard5(eventAggregator, com5, configuration));
            AddUnicard(new Unicard6(eventAggregator, com6, configuration));

            IMSController = new IMSController(
                eventAggregator, InstrumentType.NX7200, xAxisComport, Constants.COM_PORT_NAME_6);
        }

        protected IMSController IMSController { get; }

        internal void SetHC(int value)
        {
            // The integer is sent in its default string form, so 120 goes out as "120".
            IMSController.WriteCommand(IMSCommands.hc, value.ToString());
        } 

        protected void InternalWriteCommand(IMSCommands command, string value)
        {
            IMSController.WriteCommand(command, value);
        }

        protected void InternalWriteCommand(IMSCommands command, IMSCommands value)
        {
            IMSController.WriteCommand(command, value);
        }
    }
}
