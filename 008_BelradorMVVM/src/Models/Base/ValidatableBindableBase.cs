using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Attributes;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Keeps all error state in one BindableValidator; Errors is a flattened copy that is rebuilt
    /// whenever the validator reports a change.
    /// </summary>
    public abstract class ValidatableBindableBase : BindableBase, IValidatableBindableBase
    {
        /// <summary>
        /// This is the object that will be used to validate against and that
        /// keeps our error list consistent in a single place.
        /// </summary>
        private readonly BindableValidator _BindableValidator;

        /// <summary>
        /// A list of errors that have occured against this object.
        /// </summary>
        private IList<string> _Errors;

        /// <summary>
        /// Decided once in the constructor and never updated afterwards.
        /// </summary>
        private bool _IsDesignTime;

        public ValidatableBindableBase()
        {
            // create our validator
            _BindableValidator = new BindableValidator(this);

            // subscribe to our validator's event
            _BindableValidator.ErrorsChanged += BindableValidator_ErrorsChanged;

            // check for design mode
            this.IsDesignTime = DesignModeHelper.IsInDesignMode();

            // Starts as an empty list rather than null, so bindings to Errors never see null.
            this.Errors = new ReadOnlyCollection<String>(new List<String>());
        }

        /// <summary>
        /// This will prevent OutOfRangeExceptions from being thrown when a user
        /// types an out of range value for an integer, double, etc.
        /// </summary>
        protected void PreventInvalidRangeValues()
        {
            _BindableValidator.PreventInvalidRangeValues();
        }

        /// <summary>
        /// This will reset the prevention of exceptions being thrown when a user
        /// types an out of range value for an integer, double, etc.
        /// </summary>
        protected void AllowInvalidRangeValues()
        {
            _BindableValidator.AllowInvalidRangeValues();
        }

        #region INotifyDataErrorInfo Implementation

        /// <summary>
        /// The event handler that should be raised when the error collection has changed.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add
            {
                // Handlers attach straight to the validator, so the sender they see is whatever
                // the validator passes, and they run alongside the internal Errors rebuild.
                _BindableValidator.ErrorsChanged += value;
            }
            remove
            {
                _BindableValidator.ErrorsChanged -= value;
            }
        }

        /// <summary>
        /// A read only collection of error messages that are associated with us.
        /// </summary>
        [XmlIgnore]
        [PublishIgnore]
        public IList<String> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }

        /// <summary>
        /// Indicates whether or not our object is currently in an error state.
        /// </summary>
        [XmlIgnore]
        [PublishIgnore]
        public bool HasErrors
        {
            // Reads the validator's live error state, not the flattened Errors list.
            get { return _BindableValidator.Errors.Count > 0; }
        }

        /// <summary>
        /// Indicates if running inside the designer.
        /// </summary>
        [XmlIgnore]
        [PublishIgnore]
        public bool IsDesignTime
        {
            get { return _IsDesignTime; }
            private set { _IsDesignTime = value; }
        }

        /// <summary>
        /// Indicates if Errors should be processed for this object.
        /// </summary>
        [XmlIgnore]
        [PublishIgnore]
        public bool IsValidationEnabled
        {
            get { return _BindableValidator.IsValidationEnabled; }
            set { _BindableValidator.IsValidationEnabled = value; }
        }

        /// <summary>
        /// Gets a list of all error messages associated with us.
        /// </summary>
        /// <returns>A read only collection of all error messages associated with us.</returns>
        public ReadOnlyDictionary<String, ReadOnlyCollection<String>> GetAllErrors()
        {
            return _BindableValidator.GetAllErrors();
        }

        /// <summary>
        /// Gets a list of all errors associated with a specific property.
        /// </summary>
        /// <param name="propertyName">The name of the property to get the errors for.</param>
        /// <returns>An enumerable collection of error messages.</returns>
        public IEnumerable GetErrors(String propertyName)
        {
            return _BindableValidator[propertyName];
        }

        /// <summary>
        /// A read only collection of error messages associated with a give property name.
        /// </summary>
        /// <param name="propertyName">The name of the property to retrieve the errors for.</param>
        /// <returns>A read only collection of error messages associated with a give property name.</returns>
        public IReadOnlyCollection<String> GetErrorsByPropertyName(String propertyName)
        {
            // The cast assumes the validator indexer returns a read-only collection; any other
            // type throws InvalidCastException.
            return (IReadOnlyCollection<String>)_BindableValidator[propertyName];
        }

        /// <summary>
        /// Sets all of the errors associated with this class instance.
        /// </summary>
        /// <param name="entityErrors">A dictionary of errors associated with specific properties.</param>
        public void SetAllErrors(IDictionary<String, ReadOnlyCollection<String>> entityErrors)
        {
            _BindableValidator.SetAllErrors(entityErrors);
        }

        /// <summary>
        /// This will perform validation for all properties on this instance.
        /// </summary>
        /// <returns>True if all properties pass the validation, otherwise false.</returns>
        public bool ValidateProperties()
        {
            // With validation disabled this reports success without clearing errors that already
            // exist.
            if (!_BindableValidator.IsValidationEnabled)
                return true;

            return _BindableValidator.ValidateProperties();
        }

        /// <summary>
        /// This performs validation on a selected property from this instance.
        /// </summary>
        /// <param name="propertyName">The name of the property to validate.</param>
        /// <returns>True if the property passes validation, otherwise false.</returns>
        public bool ValidateProperty(String propertyName)
        {
            if (!_BindableValidator.IsValidationEnabled)
                return true;

            return _BindableValidator.ValidateProperty(propertyName);
        }

        /// <summary>
        /// This performs class level validation on this instance.
        /// </summary>
        /// <returns>True if the class level validation passes, otherwise false.</returns>
        public bool ValidateClass()
        {
            if (!_BindableValidator.IsValidationEnabled)
                return true;

            return _BindableValidator.ValidateClass();
        }
        #endregion

        #region BindableBase Overrides
        /// <summary>
        /// This is our virtual method that is overriden from the base class.  We first call the
        /// base's version of SetProperty because it notifies us if the value changed or not.  If
        /// the value changed, we then perform validations on our properties.  If there are
        /// errors, validation will handle raising the proper INotifyDataErrorInfo events for
        /// us.
        /// </summary>
        /// <typeparam name="T">The type of property to set.</typeparam>
        /// <param name="storage">A reference to the private storage for the property.</param>
        /// <param name="value">The value of the property to set.</param>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <returns></returns>
        protected override bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            // Validation runs only when the value actually changed, so assigning the same value
            // again leaves stale errors in place.
            bool valueChanged = base.SetProperty(ref storage, value, propertyName);

            if (valueChanged)
                if (!String.IsNullOrEmpty(propertyName))
                    if (_BindableValidator.IsValidationEnabled)
                        _BindableValidator.ValidateProperty(propertyName);

            return valueChanged;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Triggered when errors change against this object.  This will just reset our
        /// local collection of errors.
        /// </summary>
        /// <param name="sender">Refers to this object.</param>
        /// <param name="e">Event args used to identify those properties that had errors change.</param>
        private void BindableValidator_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Builds a new list on every change, so the Errors setter always sees a different
            // reference and raises PropertyChanged.
            List<string> errors = new List<string>();
            foreach (var errorList in GetAllErrors().Values)
            {
                foreach (var error in errorList)
                {
                    errors.Add(error);
                }
            }

            this.Errors = new ReadOnlyCollection<string>(errors);
        }
        #endregion
    }
}
