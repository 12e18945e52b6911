// Stand-in for Prism.Mvvm (the Prism library is not served by the registry): BindableBase and
// PropertySupport with the members the tree calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            // This stub raises PropertyChanged before it calls onChanged; Prism calls onChanged
            // first, so PropertyChanged handlers there already see its effects.
            if (!SetProperty(ref storage, value, propertyName))
                return false;

            onChanged?.Invoke();
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> propertyExpression)
        {
            return SetProperty(ref storage, value, PropertySupport.ExtractPropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }

    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException(nameof(propertyExpression));

            if (!(propertyExpression.Body is MemberExpression memberExpression))
                throw new ArgumentException("The expression is not a member access expression.", nameof(propertyExpression));

            if (!(memberExpression.Member is PropertyInfo property))
                throw new ArgumentException("The member access expression does not access a property.", nameof(propertyExpression));

            if (property.GetMethod == null || property.GetMethod.IsStatic)
                throw new ArgumentException("The referenced property is a static property.", nameof(propertyExpression));

            return memberExpression.Member.Name;
        }
    }
}
