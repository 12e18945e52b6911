/*
 * Validates the DataAnnotations attributes on the properties of a change-notifying entity and
 * keeps the resulting messages per name, exposing them through an indexer, a read-only view and an
 * ErrorsChanged event. The constructor uses reflection to find the properties carrying any
 * ValidationAttribute and, separately, those carrying RangeAttribute. ValidateProperty and
 * ValidateProperties run per-property checks through TryValidateProperty, while ValidateClass
 * validates the whole object and files its messages under the entity's type name. Every path
 * stores results through SetPropertyErrors, and ErrorsChanged plus an "Item[name]" notification
 * are raised only when that reports a change. After PreventInvalidRangeValues, a failing Range
 * property is clamped to its nearest bound and validated again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;

using Belrador.MVVM.Utils.Reflection;

using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
  {
    public class BindableValidator : BindableBase
      {
        #region Fields

        /// <summary>
        /// The entity given to the constructor; every validation run reads property values from it,
        /// and the clamping path writes corrected values back to it.
        /// </summary>
        private readonly INotifyPropertyChanged _EntityToValidate;

        /// <summary>
        /// False until PreventInvalidRangeValues is called, so by default out-of-range values are
        /// only reported, not corrected.
        /// </summary>
        private bool _PreventInvalidRangeValues;
        /// <summary>
        /// Keyed by property name and filled once in the constructor; only the properties listed
        /// here are seen by ValidateProperties and ValidateProperty.
        /// </summary>
        private Dictionary<String, PropertyInfo> _PropertiesToValidate = new Dictionary<String, PropertyInfo>();
        /// <summary>
        /// Read only by CorrectInvalidRangeValue to decide whether a failing property can be
        /// clamped.
        /// </summary>
        private Dictionary<String, PropertyInfo> _PropertiesWithRangeValidation = new Dictionary<String, PropertyInfo>();

        #endregion

        #region Constructors

        public BindableValidator(INotifyPropertyChanged entityToValidate)
          {
            if(entityToValidate == null) { throw new ArgumentNullException("entityToValidate"); }

            // Both scans read only the entity's type, so they can run before the field is set;
            // Dictionary.Add in them throws if two returned properties share a name.
            LoadPropertiesToValidate(entityToValidate);
            LoadPropertiesWithRangeValidation(entityToValidate);

            _EntityToValidate = entityToValidate;
            IsValidationEnabled = true;
          }

        #endregion

        #region Events

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion

        #region Properties

        #region INotifyDataErrorInfo Implementation

        /// <summary>
        /// Holds only names with at least one message, because SetPropertyErrors removes a key once
        /// its list becomes empty; keys are property names plus, after ValidateClass, the entity's
        /// type name.
        /// </summary>
        public IDictionary<String, ReadOnlyCollection<String>> Errors { get; } = new Dictionary<String, ReadOnlyCollection<String>>();

        #endregion

        public Boolean IsValidationEnabled { get; set; }



        public ReadOnlyCollection<String> this[String propertyName]
          {
            get
              {
                // Null or empty names and names without errors both yield a fresh empty
                // collection, so a binding never receives null.
                if(String.IsNullOrEmpty(propertyName))
                  {
                    return new ReadOnlyCollection<String>(new List<String>());
                  }

                return Errors.ContainsKey(propertyName) ? Errors[propertyName] : new ReadOnlyCollection<String>(new List<String>());
              }
          }



        #endregion Properties

        #region Methods

        public void AllowInvalidRangeValues()
          {
            _PreventInvalidRangeValues = false;
          }

        public ReadOnlyDictionary<String, ReadOnlyCollection<String>> GetAllErrors()
          {
            // The wrapper is a live read-only view over Errors rather than a copy, so later
            // validation runs show through it.
            return new ReadOnlyDictionary<String, ReadOnlyCollection<String>>(Errors);
          }

        public void PreventInvalidRangeValues()
          {
            _PreventInvalidRangeValues = true;
          }

        public void SetAllErrors(IDictionary<String, ReadOnlyCollection<String>> entityErrors)
          {
            if(entityErrors == null) { throw new ArgumentNullException("entityErrors"); }

            // Clearing first means any name absent from entityErrors loses its messages; each
            // entry then goes through SetPropertyErrors, so empty lists are dropped and a null
            // list throws on its Count.
            Errors.Clear();

            foreach(KeyValuePair<String, ReadOnlyCollection<String>> kvp in entityErrors)
              {
                SetPropertyErrors(kvp.Key, kvp.Value);
              }

            // "Item[]" tells bindings that every indexer value may have changed, and an empty name
            // in DataErrorsChangedEventArgs marks the change as entity-wide, since per-name
            // changes are not tracked here.
            RaisePropertyChanged("Item[]");
            OnErrorsChanged(String.Empty);
          }



        public Boolean ValidateProperties()
          {
            // Names whose messages changed are gathered first so that notifications go out only
            // after all properties are validated, one pair per changed name.
            List<String> propertiesWithErrorStateChanges = new List<String>();

            foreach(PropertyInfo propertyInfo in _PropertiesToValidate.Values)
              {
                List<String> propertyErrors = new List<String>();
                TryValidateProperty(propertyInfo, propertyErrors);

                if(SetPropertyErrors(propertyInfo.Name, propertyErrors) &&
                    !propertiesWithErrorStateChanges.Contains(propertyInfo.Name))
                  {
                    propertiesWithErrorStateChanges.Add(propertyInfo.Name);
                  }
              }

            foreach(String propertyName in propertiesWithErrorStateChanges)
              {
                OnErrorsChanged(propertyName);
                RaisePropertyChanged(String.Format(CultureInfo.CurrentCulture, "Item[{0}]", propertyName));
              }

            // This counts every key in Errors, including class-level messages stored by
            // ValidateClass under the type name, so earlier class errors make the result false
            // even when every property passes.
            return Errors.Values.Count == 0;
          }

        public Boolean ValidateProperty(String propertyName)
          {
            // An empty name throws just like null, while a name without validation attributes is
            // reported as invalid (false) instead of being ignored.
            if(String.IsNullOrEmpty(propertyName)) { throw new ArgumentNullException("propertyName"); }
            if(!_PropertiesToValidate.ContainsKey(propertyName)) { return false; }

            PropertyInfo propertyToValidate = _PropertiesToValidate[propertyName];
            if(propertyToValidate == null) { return false; }

            Boolean isPropertyValid = false;
            List<String> propertyErrors = new List<String>();

            // The returned flag comes from validation, but notifications depend on whether the
            // stored messages changed; for example, a property that fails twice with the same
            // message returns false both times but raises events only the first time.
            isPropertyValid = TryValidateProperty(propertyToValidate, propertyErrors);
            Boolean wereErrorStatesChanged = SetPropertyErrors(propertyToValidate.Name, propertyErrors);

            if(wereErrorStatesChanged)
              {
                OnErrorsChanged(propertyName);
                RaisePropertyChanged(String.Format(CultureInfo.CurrentCulture, "Item[{0}]", propertyName));
              }

            return isPropertyValid;
          }

        public Boolean ValidateClass()
          {
            Boolean isClassValid = false;

            String className = _EntityToValidate.GetType().Name;

            ValidationContext context = new ValidationContext(_EntityToValidate);
            List<ValidationResult> validationResults = new List<ValidationResult>();
            List<String> classErrors = new List<String>();

            // Without the validateAllProperties flag, Validator.TryValidateObject checks Required
            // properties, class-level attributes and IValidatableObject, not the other property
            // attributes.
            isClassValid = Validator.TryValidateObject(_EntityToValidate, context, validationResults);

            if(validationResults.Any())
              {
                classErrors.AddRange(validationResults.Select(c => c.ErrorMessage));
              }

            // Class messages are filed under the short type name, so they share the Errors
            // dictionary and indexer with property messages and would merge with a property of the
            // same name.
            Boolean wereErrorStatesChanged = SetPropertyErrors(className, classErrors);

            if(wereErrorStatesChanged)
              {
                OnErrorsChanged(className);
                RaisePropertyChanged(String.Format(CultureInfo.CurrentCulture, "Item[{0}]", className));
              }

            return isClassValid;
          }



        private void CorrectInvalidRangeValue(PropertyInfo propertyInfo)
          {
            // Properties without RangeAttribute are left untouched even when their other
            // validations fail.
            if(!_PropertiesWithRangeValidation.ContainsKey(propertyInfo.Name))
              {
                return;
              }

            RangeAttribute rangeAttribute = propertyInfo.GetCustomAttribute<RangeAttribute>();
            Object rangeValue = propertyInfo.GetValue(_EntityToValidate);

            // The property value and both Range bounds are converted to Double for the comparison,
            // and ReflectionHelper converts the clamped value back to the property's own type.
            Double typedRangeValue = Convert.ToDouble(rangeValue, CultureInfo.InvariantCulture);
            Double minimum = Convert.ToDouble(rangeAttribute.Minimum, CultureInfo.InvariantCulture);
            Double maximum = Convert.ToDouble(rangeAttribute.Maximum, CultureInfo.InvariantCulture);

            // Example: with [Range(0, 100)], a value of 150 gives 150 > 100, so 100 is written
            // back; with -5, the minimum 0 is written. The change notification is raised on this
            // validator, not on the entity.
            if(typedRangeValue > maximum)
              {
                ReflectionHelper.SetValue<Double>(propertyInfo, _EntityToValidate, maximum);
                RaisePropertyChanged(propertyInfo.Name);
              }

            if(typedRangeValue < minimum)
              {
                ReflectionHelper.SetValue<Double>(propertyInfo, _EntityToValidate, minimum);
                RaisePropertyChanged(propertyInfo.Name);
              }
          }

        /// <summary>
        /// The attributes are read from each property's own declaration, which leaves the
        /// property's type unloaded: a view model's WPF-typed properties need no WPF runtime here.
        /// </summary>
        private void LoadPropertiesToValidate(INotifyPropertyChanged entityToValidate)
          {
            // GetRuntimeProperties returns public and non-public, declared and inherited
            // properties, so private validated properties are included too.
            List<PropertyInfo> validatableProperties = entityToValidate.GetType()
                                                                       .GetRuntimeProperties()
                                                                       .Where(c => c.GetCustomAttributes(typeof(ValidationAttribute), true).Any())
                                                                       .ToList();

            // An entity without such attributes leaves the dictionary empty, and validation calls
            // then have nothing to check.
            if(validatableProperties == null || !validatableProperties.Any())
              {
                return;
              }

            foreach(PropertyInfo propertyInfo in validatableProperties)
              {
                _PropertiesToValidate.Add(propertyInfo.Name, propertyInfo);
              }
          }

        private void LoadPropertiesWithRangeValidation(INotifyPropertyChanged entityToValidate)
          {
            // The same scan as above, restricted to RangeAttribute; since RangeAttribute is a
            // ValidationAttribute, every name found here also sits in _PropertiesToValidate.
            List<PropertyInfo> validatableProperties = entityToValidate.GetType()
                                                                       .GetRuntimeProperties()
                                                                       .Where(c => c.GetCustomAttributes(typeof(RangeAttribute), true).Any())
                                                                       .ToList();

            if(validatableProperties == null || !validatableProperties.Any())
              {
                return;
              }

            foreach(PropertyInfo propertyInfo in validatableProperties)
              {
                _PropertiesWithRangeValidation.Add(propertyInfo.Name, propertyInfo);
              }
          }

        private void OnErrorsChanged(String propertyName)
          {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
          }

        /// <summary>
        /// Returns true only when the stored messages for the name differ from the new list.
        /// Example: stored ["Required"] and new ["Required"] give equal counts and an intersection
        /// of 1, so nothing changes; new [] removes the key. Intersect yields distinct items, so a
        /// list holding the same message twice always counts as changed. The list is wrapped, not
        /// copied, so callers pass a fresh list each time.
        /// </summary>
        private Boolean SetPropertyErrors(String propertyName, IList<String> propertyNewErrors)
          {
            Boolean wasErrorStateChanged = false;

            if(!Errors.ContainsKey(propertyName))
              {
                // An empty list for an unknown name stores nothing, which keeps Errors free of
                // empty entries.
                if(propertyNewErrors.Count > 0)
                  {
                    Errors.Add(propertyName, new ReadOnlyCollection<String>(propertyNewErrors));
                    wasErrorStateChanged = true;
                  }
              }
            else if(propertyNewErrors.Count != Errors[propertyName].Count ||
                    Errors[propertyName].Intersect(propertyNewErrors)
                                        .Count() != propertyNewErrors.Count)
              {
                if(propertyNewErrors.Count > 0)
                  {
                    Errors[propertyName] = new ReadOnlyCollection<String>(propertyNewErrors);
                  }
                else
                  {
                    Errors.Remove(propertyName);
                  }

                wasErrorStateChanged = true;
              }

            return wasErrorStateChanged;
          }

        /// <summary>
        /// Appends messages to the caller's list and returns the validity from the last validation
        /// run.
        /// </summary>
        private Boolean TryValidateProperty(PropertyInfo propertyInfo, List<String> propertyErrors)
          {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            // MemberName tells Validator which property's attributes to apply to the supplied
            // value.
            ValidationContext context = new ValidationContext(_EntityToValidate) { MemberName = propertyInfo.Name };

            Object propertyValue = propertyInfo.GetValue(_EntityToValidate);
            Boolean isPropertyValid = Validator.TryValidateProperty(propertyValue, context, validationResults);

            // After clamping, the value is re-read and validated again with the results cleared,
            // so messages about the out-of-range value disappear; a property that still fails for
            // another reason keeps only its new messages.
            if(!isPropertyValid && _PreventInvalidRangeValues)
              {
                CorrectInvalidRangeValue(propertyInfo);
                validationResults.Clear();

                propertyValue = propertyInfo.GetValue(_EntityToValidate);
                isPropertyValid = Validator.TryValidateProperty(propertyValue, context, validationResults);
              }

            if(validationResults.Any())
              {
                propertyErrors.AddRange(validationResults.Select(c => c.ErrorMessage));
              }

            return isPropertyValid;
          }

        #endregion Methods
      }
  }
