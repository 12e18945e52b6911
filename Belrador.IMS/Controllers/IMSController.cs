using System.ComponentModel;
using Belrador.IMS.Enums;
using Belrador.IMS.Models;
using Belrador.IMS.Protocols;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.IMS.Controllers
{
    /// <summary>
    /// One IMS drive on its own serial port. Position, IsMoving and the inputs I2, I5 and I11 come
    /// from the status lines the drive sends back, and each change is raised under the property's
    /// name. Port 0 is the controller of a drive that is not there: it opens no port, so its
    /// commands go nowhere and its state stays at zero.
    /// </summary>
    public class IMSController : BindableBase
    {
        private readonly InstrumentType _InstrumentType;
        private readonly IMSModel _Model = new IMSModel();
        private readonly MForce _Port;

        public IMSController() : this(null, InstrumentType.SixteenPort, 0, "")
        {
        }

        public IMSController(IEventAggregator eventAggregator, InstrumentType instrumentType, byte comport, string name)
        {
            _InstrumentType = instrumentType;
            Comport = comport;

            _Port = new MForce(comport);
            _Model.PropertyChanged += Model_PropertyChanged;
        }

        public byte Comport { get; }

        public bool I11 => GetInput(nameof(I11)) != 0;

        public bool I2 => GetInput(nameof(I2)) != 0;

        public int I5 => GetInput(nameof(I5));

        public bool IsMoving => _Model.IsMoving;

        public int Position => int.TryParse(_Model.P, out int position) ? position : 0;

        /// <summary>
        /// The status poll: reads what the drive has answered so far, then asks for a new status
        /// line.
        /// </summary>
        public void Communicate()
        {
            SendExM1();
        }

        /// <summary>
        /// Raises a change of every reported value, so that listeners take the current state.
        /// </summary>
        public void Refresh()
        {
            RaisePropertyChanged(nameof(Position));
            RaisePropertyChanged(nameof(IsMoving));
            RaisePropertyChanged(nameof(I2));
            RaisePropertyChanged(nameof(I5));
            RaisePropertyChanged(nameof(I11));
        }

        /// <summary>
        /// Runs the drive's M1 routine ("EX M1"), which prints the status line, after reading what
        /// the drive has answered so far.
        /// </summary>
        public void SendExM1()
        {
            if (_Port.BytesToRead > 0)
                _Model.Process(_Port.ReadExisting, false);

            WriteCommand(IMSCommands.STATUS, "M1");
        }

        public void WriteCommand(IMSCommands command, string value)
        {
            _Port.Write(_Model.ConvertToBuffer(command, value, true));
        }

        public void WriteCommand(IMSCommands command, IMSCommands value)
        {
            WriteCommand(command, IMSModel.GetCommandText(value));
        }

        /// <summary>
        /// Turns the motor by a number of steps from where it stands; negative steps turn it
        /// towards higher encoder voltages. The 7200 drive takes "move", the others "MR".
        /// </summary>
        internal void MoveSteps(long steps)
        {
            WriteCommand(_InstrumentType == InstrumentType.NX7200 ? IMSCommands.move : IMSCommands.MR, steps.ToString());
        }

        private int GetInput(string name)
        {
            return int.TryParse(_Model.GetValue(name), out int value) ? value : 0;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "P":
                    RaisePropertyChanged(nameof(Position));
                    break;
                case nameof(IsMoving):
                case nameof(I2):
                case nameof(I5):
                case nameof(I11):
                    RaisePropertyChanged(e.PropertyName);
                    break;
            }
        }
    }
}
