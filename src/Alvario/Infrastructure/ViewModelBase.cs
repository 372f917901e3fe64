/*
 * Base for bindable models: subclasses raise PropertyChanged by name or through a property lambda.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Alvario.Infrastructure
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // Only a lambda whose body is a direct member access, such as () => Title, works; any
            // other body shape makes this cast throw InvalidCastException.
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
