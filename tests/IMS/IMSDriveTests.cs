/*
 * Exercises the motor drive protocol. Commands are turned into ASCII buffers, and status replies
 * that arrive in pieces are parsed into position and moving state. A drive on port 0 is treated as
 * absent: writes and status calls do nothing and the values stay at zero.
 */
using System.Text;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.Models;
using Belrador.IMS.Protocols;
using Xunit;

namespace Brivabex.Tests.IMS
{
    public class IMSDriveTests
    {
        [Fact]
        public void MoveHomeAndStatusCommandsAreWrittenAsTheDriveTakesThem()
        {
            var model = new IMSModel();

            // As called here, each command is its mnemonic, a space, the argument and a carriage
            // return. MoveToAbsolutePosition is written as MA, HomeCheckStartup as HM and STATUS
            // as EX, while MR and prt go out under their own names.
            Assert.Equal("MA 5000\r", Encoding.ASCII.GetString(model.ConvertToBuffer(IMSCommands.MoveToAbsolutePosition, "5000", true)));
            Assert.Equal("MR -6000\r", Encoding.ASCII.GetString(model.ConvertToBuffer(IMSCommands.MR, "-6000", true)));
            Assert.Equal("HM 1\r", Encoding.ASCII.GetString(model.ConvertToBuffer(IMSCommands.HomeCheckStartup, "1", true)));
            Assert.Equal("EX M1\r", Encoding.ASCII.GetString(model.ConvertToBuffer(IMSCommands.STATUS, "M1", true)));
            Assert.Equal("prt 3\r", Encoding.ASCII.GetString(model.ConvertToBuffer(IMSCommands.prt, "3", true)));
        }

        [Fact]
        public void StatusReplyGivesPositionAndMovingAcrossSplitReads()
        {
            var model = new IMSModel();

            // A reply without its line end is held back, and P stays null until the rest arrives.
            model.Process("P=12", false);
            Assert.Null(model.P);

            // The second piece completes the line, so P joins both parts into "1234" and MV=1 sets
            // IsMoving.
            model.Process("34 MV=1 IL=253\r\n", false);
            Assert.Equal("1234", model.P);
            Assert.True(model.IsMoving);
            Assert.Equal("253", model.IL);

            model.Process("MV=0\r\n", false);
            // A relative move marks the drive as moving before it reports so; the next reply
            // clears it even though MV has not changed.
            model.IsMoving = true;
            model.Process("MV=0\r\n", false);
            Assert.False(model.IsMoving);
        }

        [Fact]
        public void PortZeroIsADriveThatIsNotThere()
        {
            var port = new MForce(0);
            port.Write("MA 100\r");
            Assert.False(port.IsOpen);
            Assert.False(port.IsCommunicating);
            Assert.Equal(string.Empty, port.ReadExisting);

            // With port 0 none of these calls fail, and Comport, Position and IsMoving stay at
            // their zero values.
            var controller = new IMSController(null, InstrumentType.E7650, 0, "");
            controller.WriteCommand(IMSCommands.MoveToAbsolutePosition, "5000");
            controller.Communicate();
            controller.SendExM1();
            Assert.Equal(0, controller.Comport);
            Assert.Equal(0, controller.Position);
            Assert.False(controller.IsMoving);
        }
    }
}
