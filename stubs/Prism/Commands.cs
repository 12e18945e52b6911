// Stand-in for Prism.Commands (the Prism library is not served by the registry): a CompositeCommand
// that runs every registered command and can execute only when each of them can.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Prism.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _RegisteredCommands = new List<ICommand>();

        public event EventHandler CanExecuteChanged;

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));
            if (command == this)
                throw new ArgumentException("Cannot register a CompositeCommand in itself.");

            // Unlike Prism, which throws InvalidOperationException on a second registration of the
            // same command, this stub adds it again, so Execute runs it twice.
            _RegisteredCommands.Add(command);
            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        public virtual bool CanExecute(object parameter)
        {
            return _RegisteredCommands.Count > 0 && _RegisteredCommands.All(c => c.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            foreach (var command in _RegisteredCommands.ToList())
                command.Execute(parameter);
        }

        protected virtual void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }
    }
}
