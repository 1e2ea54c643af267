/*
 * Backs a dialog that edits one KFactor in place and hands it, together with an operation string,
 * to a caller-supplied action. KFactorName and KFactorValue read and write straight through to
 * EditedKFactor. Two handlers registered on a ValidationHandlerEngine check them: the name must
 * contain an alphanumeric character, and the value must lie in (0, 1]. Each handler also
 * recomputes IsKFactorValid. The engine's validated event is relayed as ErrorsChanged, so
 * INotifyDataErrorInfo bindings show the messages. Only the three-argument constructor sets up the
 * factor, the command and the validation engine.
 */
namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;

    using Microsoft.Practices.Prism.Events;

    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
    using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
    using Brimerel.MIP.UI.SettingsModule.Resources;

    public class KFactorDialogViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        private string _operation;
        /// <summary>
        /// Created by InitValidationHandlers. HasErrors and GetErrors dereference it, so they need
        /// that method to have run first.
        /// </summary>
        private ValidationHandlerEngine<string> _stringValidationHandlerEngine;

        /// <summary>
        /// Initializes a new instance of the <see cref="KFactorDialogViewModel" /> class.
        /// </summary>
        public KFactorDialogViewModel()
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KFactorDialogViewModel" /> class.
        /// </summary>
        public KFactorDialogViewModel(ISettingsFacade settingsFacade)
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Creates ProcessKFactorCommand only when an action is supplied; with a null action the
        /// command stays null.
        /// </summary>
        public KFactorDialogViewModel(KFactor theKFactor, string operation, Action<KFactor, string> processKFactorAction)
            : base(Guid.NewGuid())
        {
            ProcessKFactorAction = processKFactorAction;

            EditedKFactor = theKFactor;
            _operation = operation;

            if (ProcessKFactorAction != null)
            {
                // The lambda reads EditedKFactor and _operation when it executes, so it passes the
                // current factor object, including edits made through the bound properties.
                ProcessKFactorCommand = new RelayCommand(_ => ProcessKFactorAction(EditedKFactor, _operation));
            }

            InitValidationHandlers();

            OnPropertyChanged(() => KFactorName);
            OnPropertyChanged(() => KFactorValue);
            // Sets the flag directly from the initial factor, so the starting state does not
            // depend on a handler having run. A factor with value 0 starts invalid whatever its
            // name.
            IsKFactorValid = IsKFactorValidCheck(EditedKFactor);
        }

        /// <summary>
        /// Occurs when [errors changed].
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Gets or sets the edited k-Factor.
        /// </summary>
        public KFactor EditedKFactor
        {
            get
            {
                return Get<KFactor>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Writes go directly into EditedKFactor, so the caller's object changes even if the action
        /// is never invoked. A null EditedKFactor makes this getter and setter throw
        /// NullReferenceException.
        /// </summary>
        public string KFactorName
        {
            get
            {
                return EditedKFactor.Name;
            }

            set
            {
                EditedKFactor.Name = value;
                OnPropertyChanged(() => KFactorName);
            }
        }

        public decimal KFactorValue
        {
            get
            {
                return EditedKFactor.Value;
            }

            set
            {
                EditedKFactor.Value = value;
                OnPropertyChanged(() => KFactorValue);
            }
        }

        /// <summary>
        /// Recomputed by both validation handlers and once at construction, always through
        /// IsKFactorValidCheck.
        /// </summary>
        public bool IsKFactorValid
        {
            get
            {
                return Get<bool>();
            }

            set
            {
                Set(value);
                OnPropertyChanged(() => IsKFactorValid);
            }
        }

        /// <summary>
        /// Gets or sets the process k-factor action.
        /// </summary>
        public Action<KFactor, string> ProcessKFactorAction { get; set; }

        /// <summary>
        /// Gets or sets the process KFactor command.
        /// </summary>
        public RelayCommand ProcessKFactorCommand { get; set; }

        /// <summary>
        /// Determines whether this instance has errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return _stringValidationHandlerEngine.HasValidationErrors();
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // A null name, which INotifyDataErrorInfo uses to ask for object-level errors, yields
            // null here because only per-property handlers exist.
            if (propertyName == null)
            {
                return null;
            }

            return _stringValidationHandlerEngine.GetValidationErrors(propertyName);
        }


        public void InitValidationHandlers()
        {
            _stringValidationHandlerEngine = new ValidationHandlerEngine<string>(this);
            // Relaying this event as ErrorsChanged is what makes the view query GetErrors again
            // for the validated property.
            _stringValidationHandlerEngine.ViewModelPropertyValidated += _validationHandlerEngine_ViewModelPropertyValidated;

            // GetErrors passes the binding's property name straight to the engine, so these keys
            // must match the property names exactly.
            _stringValidationHandlerEngine.AddValidationHandler("KFactorName", () =>
            {
                var messages = ValidateIsNonEmptyAlphaNumeric(KFactorName, "KFactorName");
                
                IsKFactorValid = IsKFactorValidCheck(EditedKFactor);
                return messages;
            });
            _stringValidationHandlerEngine.AddValidationHandler("KFactorValue", () =>
            {
                List<string> messages = new List<string>();
                // Accepts values in (0, 1]. For example, 0.5 and 1 pass, while 0, -0.2 and 1.2
                // each add the message.
                if (KFactorValue <= 0 || KFactorValue > 1)
                {
                    messages.Add("K-factor value must more than 0 and less than equal to 1");
                }
                // The flag depends on name and value together, so recomputing it here keeps it
                // current whenever either field is validated.
                IsKFactorValid = IsKFactorValidCheck(EditedKFactor);
                return messages;
            });
           
        }

        /// <summary>
        /// Handles the <see cref="E:ErrorsChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnErrorsChanged(string propertyName)
        {
            // Copying the delegate to a local avoids a null reference if the last subscriber
            // detaches between the check and the call.
            var handler = ErrorsChanged;

            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void _validationHandlerEngine_ViewModelPropertyValidated(object sender, PropertyValidationEvent e)
        {
            OnErrorsChanged(e.PropertyName);
        }

        /// <summary>
        /// The two checks are independent, so one input can produce both messages. Each message is
        /// prefixed with the field label from GetLocalizedString.
        /// </summary>
        public List<string> ValidateIsNonEmptyAlphaNumeric(string input, string propertyName)
        {
            var errorMessages = new List<string>();
            var localizedString = GetLocalizedString(propertyName);

            if (input == null || input.Length == 0)
            {
                errorMessages.Add(localizedString + " " + KFactors.CannotBeEmpty);
            }

            if (!InputValidationUtil.IsAlphanumericCharacterContainingString(input, 1))
            {
                errorMessages.Add(localizedString + " " + KFactors.HasToContainCharacter);
            }

            return errorMessages;
        }

        /// <summary>
        /// Only "KFactorName" maps to a resource label. Any other name, or null, returns null,
        /// which string concatenation treats as empty.
        /// </summary>
        public string GetLocalizedString(string propertyName)
        {
            if (propertyName == null)
            {
                return null;
            }
            if (propertyName.Equals("KFactorName"))
            {
                return KFactors.KFactorName;
            }

            return null;
        }

        /// <summary>
        /// Applies both handler rules in one pass without producing messages; a null factor counts
        /// as invalid.
        /// </summary>
        public bool IsKFactorValidCheck(KFactor kfactor)
        {
            if (kfactor != null)
            {
                if (!InputValidationUtil.IsAlphanumericCharacterContainingString(kfactor.Name, 1))
                {
                    return false;
                }

                if (kfactor.Value <= 0 || kfactor.Value > 1)
                {
                    return false;
                }

                return true;
            }
            return false;
        }
    }
}
