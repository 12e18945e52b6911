using System;
using System.Collections.Concurrent;
using System.Text;
using Belrador.IMS.Enums;
using Prism.Mvvm;

namespace Belrador.IMS.Models
{
    /// <summary>
    /// The state an IMS drive reports, and the command text it takes. The drive answers a status
    /// request with NAME=value pairs (P position, MV moving, ST stalled, IL input lines, I2, I5,
    /// I11 inputs), separated by spaces, commas or line ends. A change of a value is raised under
    /// its name; MV and ST also set IsMoving and IsStalled.
    /// </summary>
    public sealed class IMSModel : BindableBase
    {
        private static readonly char[] LINE_ENDS = { '\r', '\n' };
        private static readonly char[] SEPARATORS = { ' ', ',', '\t', '\r', '\n' };

        private readonly ConcurrentDictionary<string, string> _Values = new ConcurrentDictionary<string, string>();
        private bool _IsMoving;
        private bool _IsStalled;
        private string _Pending = string.Empty;

        public string IL => GetValue("IL");

        public bool IsMoving
        {
            get => _IsMoving;
            set => SetProperty(ref _IsMoving, value);
        }

        public bool IsStalled
        {
            get => _IsStalled;
            private set => SetProperty(ref _IsStalled, value);
        }

        public string P => GetValue("P");

        /// <summary>
        /// The command as the drive takes it: its name, a space and the value (no space when the
        /// value is empty), then a carriage return when asked for.
        /// </summary>
        public byte[] ConvertToBuffer(IMSCommands command, string value, bool isCarriageReturnAppended)
        {
            string text = GetCommandText(command);

            if (!string.IsNullOrEmpty(value))
                text += " " + value;

            if (isCarriageReturnAppended)
                text += "\r";

            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// Reads the pairs in a reply. A reply read off the port may stop inside a line: unless
        /// isLineComplete is true, the text after the last line end is kept and read with the next
        /// reply.
        /// </summary>
        public void Process(string reply, bool isLineComplete)
        {
            string text = _Pending + reply;
            int end = isLineComplete ? text.Length : text.LastIndexOfAny(LINE_ENDS) + 1;
            _Pending = text.Substring(end);

            foreach (string pair in text.Substring(0, end).Split(SEPARATORS, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                    SetValue(pair.Substring(0, equals), pair.Substring(equals + 1));
            }
        }

        internal static string GetCommandText(IMSCommands command)
        {
            switch (command)
            {
                case IMSCommands.STATUS:
                    return "EX";
                case IMSCommands.MA:
                    return "MA";
                case IMSCommands.MR:
                    return "MR";
                case IMSCommands.AC:
                    return "AC";
                case IMSCommands.HC:
                    return "HC";
                case IMSCommands.HM:
                    return "HM";
                case IMSCommands.DI:
                    return "DI";
                case IMSCommands.CC:
                    return "CC";
                case IMSCommands.CB:
                    return "CB";
                default:
                    return command.ToString();
            }
        }

        internal string GetValue(string name)
        {
            return _Values.TryGetValue(name, out string value) ? value : null;
        }

        private void SetValue(string name, string value)
        {
            // A move sets IsMoving before the drive reports it, so MV is applied on every reply.
            if (name == "MV")
                IsMoving = value != "0";
            else if (name == "ST")
                IsStalled = value != "0";

            if (GetValue(name) == value)
                return;

            _Values[name] = value;
            RaisePropertyChanged(name);
        }
    }
}
