using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Validations
{
    /// <summary>
    /// Tells which property was validated.
    /// </summary>
    public class PropertyValidationEvent : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValidationEvent"/> class.
        /// </summary>
        public PropertyValidationEvent(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the validated property.
        /// </summary>
        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// Runs the validation handler of a property each time the view model raises PropertyChanged
    /// for it, and keeps the messages of each property.
    /// </summary>
    public class ValidationHandlerEngine<T>
    {
        private readonly Dictionary<string, Func<List<T>>> _handlers = new Dictionary<string, Func<List<T>>>();
        private readonly Dictionary<string, List<T>> _errors = new Dictionary<string, List<T>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationHandlerEngine{T}"/> class.
        /// </summary>
        public ValidationHandlerEngine(INotifyPropertyChanged viewModel)
        {
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != null && _handlers.ContainsKey(e.PropertyName))
                {
                    Validate(e.PropertyName);
                }
            };
        }

        /// <summary>
        /// Occurs after a property was validated.
        /// </summary>
        public event EventHandler<PropertyValidationEvent> ViewModelPropertyValidated;

        /// <summary>
        /// Sets the handler that validates a property.
        /// </summary>
        public void AddValidationHandler(string propertyName, Func<List<T>> handler)
        {
            _handlers[propertyName] = handler;
        }

        /// <summary>
        /// Validates every property that has a handler.
        /// </summary>
        public void RunValidationHandlers()
        {
            foreach (var propertyName in _handlers.Keys.ToList())
            {
                Validate(propertyName);
            }
        }

        /// <summary>
        /// Gets the messages of a property, or of all properties for a null or empty name.
        /// </summary>
        public IEnumerable<T> GetValidationErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return _errors.Values.SelectMany(messages => messages).ToList();
            }

            List<T> errors;
            return _errors.TryGetValue(propertyName, out errors) ? errors : new List<T>();
        }

        /// <summary>
        /// Tells whether any property has a message.
        /// </summary>
        public bool HasValidationErrors()
        {
            return _errors.Values.Any(messages => messages.Count > 0);
        }

        private void Validate(string propertyName)
        {
            _errors[propertyName] = _handlers[propertyName]() ?? new List<T>();
            var handler = ViewModelPropertyValidated;
            if (handler != null)
            {
                handler(this, new PropertyValidationEvent(propertyName));
            }
        }
    }

    /// <summary>
    /// Shows message boxes.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// Shows a question and returns the answer.
        /// </summary>
        public static MessageBoxResult ShowMessageBoxQuestion(string message, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return MessageBox.Show(message, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// Shows a message and returns the answer.
        /// </summary>
        public static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(message, caption, button, icon);
        }
    }
}
