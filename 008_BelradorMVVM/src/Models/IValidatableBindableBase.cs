/*
 * Bindable validation contract: validation can be switched on or off, one or all properties can be
 * validated with a bool result, and errors can be read, replaced or watched per property through
 * ErrorsChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Belrador.MVVM.Models
{
    public interface IValidatableBindableBase : INotifyPropertyChanged
    {
        bool IsValidationEnabled { get; set; }
        IList<string> Errors { get; }
        event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        ReadOnlyDictionary<string, ReadOnlyCollection<string>> GetAllErrors();
        bool ValidateProperties();
        bool ValidateProperty(string propertyName);
        void SetAllErrors(IDictionary<string, ReadOnlyCollection<string>> entityErrors);
    }
}
