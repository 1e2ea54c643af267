using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Brimerel.MIP.Platform.Domain;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// The pages of the settings module.
    /// </summary>
    public enum SettingsViewType
    {
        General,
        AccountSettings,
        Security,
        PlateAdapters,
        PlateTemplates,
        ResultSettings,
        StandardCurves,
        KFactor
    }

    /// <summary>
    /// Asks the settings module to open the given page.
    /// </summary>
    public class OpenSettings : CompositePresentationEvent<SettingsViewType>
    {
    }

    /// <summary>
    /// Tells that the settings are being closed.
    /// </summary>
    public class CloseSettings : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Tells that the settings window is being opened.
    /// </summary>
    public class OpenSettingsWindow : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Asks the shell to show a module's view.
    /// </summary>
    public class ActivateModule : CompositePresentationEvent<ModuleActionParameters>
    {
    }

    /// <summary>
    /// Asks the shell to close a module's view.
    /// </summary>
    public class CloseModule : CompositePresentationEvent<ModuleActionParameters>
    {
    }

    /// <summary>
    /// Tells the shell to apply the named theme.
    /// </summary>
    public class ThemeChanged : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Asks the shell to show a message to the user.
    /// </summary>
    public class SendMessage : CompositePresentationEvent<SendMessagePayload>
    {
    }

    /// <summary>
    /// A message for the user.
    /// </summary>
    public class SendMessagePayload
    {
        /// <summary>
        /// Kinds of message.
        /// </summary>
        public enum MessageType
        {
            Info,
            Warning,
            Error
        }

        /// <summary>
        /// Gets or sets whether the message pops up.
        /// </summary>
        public bool IsPopUp { get; set; }

        /// <summary>
        /// Gets or sets the kind of message.
        /// </summary>
        public MessageType SendMessageType { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// What a module asks the shell to show or close.
    /// </summary>
    public class ModuleActionParameters
    {
        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// Gets or sets the view id.
        /// </summary>
        public string ViewId { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the parameters for the module's delegates.
        /// </summary>
        public object[] Parameters { get; set; }
    }

    /// <summary>
    /// The delegates through which the shell gets a module's views and closes them.
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> class.
        /// </summary>
        public ModuleInfo(string name, string moduleId)
        {
            Name = name;
            ModuleId = moduleId;
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the module id.
        /// </summary>
        public string ModuleId { get; private set; }

        /// <summary>
        /// Gets the delegate that gives the view of a page.
        /// </summary>
        public Func<SettingsViewType, UserControl> ContentAction { get; private set; }

        /// <summary>
        /// Gets the delegate that gives the views to build before they are asked for.
        /// </summary>
        public Func<IEnumerable<UserControl>> PreLoadAction { get; private set; }

        /// <summary>
        /// Gets the delegate that closes a view by its id.
        /// </summary>
        public Func<Guid, bool> CloseAction { get; private set; }

        /// <summary>
        /// Gets the views built when the module was initialized.
        /// </summary>
        public List<UserControl> PreloadedViews { get; private set; }

        /// <summary>
        /// Sets the delegate that gives the view of a page.
        /// </summary>
        public void SetAction(Func<SettingsViewType, UserControl> contentAction)
        {
            ContentAction = contentAction;
        }

        /// <summary>
        /// Sets the delegate that gives the views to build in advance.
        /// </summary>
        public void SetPreLoadAction(Func<IEnumerable<UserControl>> preLoadAction)
        {
            PreLoadAction = preLoadAction;
        }

        /// <summary>
        /// Sets the delegate that closes a view by its id.
        /// </summary>
        public void SetCloseAction(Func<Guid, bool> closeAction)
        {
            CloseAction = closeAction;
        }

        /// <summary>
        /// Builds the views of the preload delegate.
        /// </summary>
        public void Preload()
        {
            PreloadedViews = PreLoadAction == null ? new List<UserControl>() : new List<UserControl>(PreLoadAction());
        }
    }

    /// <summary>
    /// Base class of the shell's modules: keeps the services the shell hands over and the module's
    /// delegates.
    /// </summary>
    public abstract class ModuleBase : IModule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleBase"/> class.
        /// </summary>
        protected ModuleBase(string name, string moduleId, IEventAggregator eventAggregator, ILog log,
            ApplicationVersion applicationVersion, IAuthorization authorization)
        {
            ModuleId = moduleId;
            EventAggregator = eventAggregator;
            Log = log;
            ApplicationVersion = applicationVersion;
            ModuleInfo = new ModuleInfo(name, moduleId);
        }

        /// <summary>
        /// Gets the module id.
        /// </summary>
        public string ModuleId { get; private set; }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        public IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Gets the log.
        /// </summary>
        public ILog Log { get; private set; }

        /// <summary>
        /// Gets the application edition.
        /// </summary>
        public ApplicationVersion ApplicationVersion { get; private set; }

        /// <summary>
        /// Gets the module's delegates for the shell.
        /// </summary>
        public ModuleInfo ModuleInfo { get; private set; }

        /// <summary>
        /// Builds the views the module preloads; the delegates must be set before.
        /// </summary>
        public virtual void Initialize()
        {
            ModuleInfo.Preload();
        }
    }
}
