/*
 * Shared base for diagnostic result payloads. It keeps the StatusTypes value in the base
 * GenericChangedEventArgs together with a diagnostic category and a message, and exposes that
 * value as Status through IResult.
 */
using Belrador.MVVM.Events;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Interfaces;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base
{
    internal abstract class ResultBaseEventArgs : GenericChangedEventArgs<StatusTypes>, IResult
    {
        public ResultBaseEventArgs() {}

        /// <summary>
        /// When derived constructors call this through base(...), CallerMemberName fills
        /// propertyName with ".ctor" and sender stays null.
        /// </summary>
        internal ResultBaseEventArgs(StatusTypes value, DiagnosticTypes diagnostic, string message, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            Message = message;
            DiagnosticType = diagnostic;
        }

        public DiagnosticTypes DiagnosticType { get; private set; }

        public string Message { get; private set; }

        public StatusTypes Status
        {
            // Reads base.Value explicitly, because the private Value property below hides the
            // inherited one inside this class.
            get { return base.Value; }
        }

        private StatusTypes Value { get; set; }
    }
}
