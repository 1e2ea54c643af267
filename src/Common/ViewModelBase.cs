using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Base class of the view models: keeps property values by name and raises PropertyChanged.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Whether Dispose has run.
        /// </summary>
        protected bool _disposed;

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
        /// </summary>
        protected ViewModelBase(Guid viewId)
        {
            ViewId = viewId;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the id of the view this model belongs to.
        /// </summary>
        public Guid ViewId { get; private set; }

        /// <summary>
        /// Gets or sets whether the model is waiting for an answer.
        /// </summary>
        public bool IsBusy
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the name of the theme the shell applies, which every view model's Theme gives.
        /// </summary>
        public static string CurrentTheme { get; set; }

        /// <summary>
        /// Gets or sets the name of the current theme.
        /// </summary>
        public string Theme
        {
            get { return CurrentTheme; }
            set
            {
                CurrentTheme = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Closes the view model; the base releases it.
        /// </summary>
        public virtual void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Releases the view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Raises PropertyChanged for the named property, by default the calling one.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property the expression reads.
        /// </summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Releases the subscribers of PropertyChanged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    PropertyChanged = null;
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Gets the value kept for the named property, by default the calling one.
        /// </summary>
        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return _values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Keeps the value for the named property, by default the calling one, and raises
        /// PropertyChanged for it.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            _values[propertyName] = value;
            OnPropertyChanged(propertyName);
        }
    }
}
