/*
 * Hosts the settings module in a bare WPF window: it loads the settings store, builds the platform
 * services on it, composes the module's assembly with MEF and wires the Prism event aggregator so
 * that the module's events drive the window. Every subscription exists before any module is
 * initialized. The page list publishes OpenSettings only after OpenSettingsWindow has gone out.
 * The store is written once the dispatcher loop has ended.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;

namespace SettingsHost
{
    /// <summary>
    /// Does the shell's part: composes the module with the platform stand-ins, lists the pages and shows
    /// the one the module is asked for, shows the module's messages, keeps the chosen theme, closes the
    /// settings with the window and saves the store when it ends.
    /// Usage: SettingsHost.exe [General|AccountSettings|Security|PlateAdapters|PlateTemplates|ResultSettings|StandardCurves|KFactor]
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var store = SettingsStore.Load(SettingsStore.DefaultPath);
            var authorization = new AuthorizationService(store);
            var eventAggregator = new EventAggregator();
            // Set before the module is composed, so code in it that reads Thread.CurrentPrincipal
            // sees the store's current user; the empty array gives the principal no roles.
            Thread.CurrentPrincipal = new GenericPrincipal(new PlatformIdentity(authorization.GetCurrentUser()), new string[0]);

            var container = new CompositionContainer(new AssemblyCatalog(typeof(Brimerel.MIP.UI.SettingsModule.SettingsModule).Assembly));
            container.ComposeExportedValue<IEventAggregator>(eventAggregator);
            container.ComposeExportedValue<ILog>(new LogService());
            container.ComposeExportedValue<IFacadeFactory>(new FacadeFactory(new SettingsFacade(store)));
            // The cast makes the export's contract the ApplicationVersion type, which is the type
            // ModuleBase's constructor takes.
            container.ComposeExportedValue((ApplicationVersion)store.ApplicationSettings.ApplicationVersion);
            container.ComposeExportedValue<IAuthorization>(authorization);
            // Only exports that derive from ModuleBase are kept, because the shell reaches views
            // through their ModuleId and ModuleInfo delegates.
            var modules = container.GetExportedValues<IModule>().OfType<ModuleBase>().ToList();

            // Lists every SettingsViewType value in declaration order.
            var pages = new ListBox { ItemsSource = Enum.GetValues(typeof(SettingsViewType)) };
            DockPanel.SetDock(pages, Dock.Left);
            var pageHost = new ContentControl();
            // The pages list is docked left, and pageHost, as the last child, fills the rest of
            // the panel.
            var window = new Window { Title = "Settings", Width = 1000, Height = 700, Content = new DockPanel { Children = { pages, pageHost } } };
            eventAggregator.GetEvent<ActivateModule>().Subscribe(p =>
            {
                // First throws when no composed module has the published id; Parameters[0] must be
                // a SettingsViewType, and the returned view replaces the page shown before.
                var module = modules.First(m => m.ModuleId == p.ModuleId);
                window.Title = p.Description;
                pageHost.Content = module.ModuleInfo.ContentAction((SettingsViewType)p.Parameters[0]);
            });
            // Only the text is shown, captioned with the current window title; IsPopUp and
            // SendMessageType are not read here.
            eventAggregator.GetEvent<SendMessage>().Subscribe(m => MessageBox.Show(m.Message, window.Title));
            // Only the static value every Theme getter reads changes; existing view models raise
            // no PropertyChanged for it.
            eventAggregator.GetEvent<ThemeChanged>().Subscribe(theme => ViewModelBase.CurrentTheme = theme);
            // Parameters[0] must be the Guid of the view to close; an unknown module id throws, as
            // above.
            eventAggregator.GetEvent<CloseModule>().Subscribe(p =>
                modules.First(m => m.ModuleId == p.ModuleId).ModuleInfo.CloseAction((Guid)p.Parameters[0]));
            // Events published while a module initializes already reach the subscriptions above.
            foreach (var module in modules)
            {
                module.Initialize();
            }

            // Enum.Parse ignores case and also takes numbers, so "security" opens Security and "3"
            // opens PlateAdapters; an unknown name throws before the application runs.
            var page = args.Length > 0 ? (SettingsViewType)Enum.Parse(typeof(SettingsViewType), args[0], true) : SettingsViewType.General;
            eventAggregator.GetEvent<OpenSettingsWindow>().Publish(null);
            // Attached before the selection is set, so setting it on the next line already
            // publishes OpenSettings for the first page.
            pages.SelectionChanged += (s, e) => eventAggregator.GetEvent<OpenSettings>().Publish((SettingsViewType)pages.SelectedItem);
            pages.SelectedItem = page;
            window.Closing += (s, e) => eventAggregator.GetEvent<CloseSettings>().Publish(null);

            // The application ends only after the closed window's page has unloaded and written back
            // what it holds; then the store keeps everything for the next start.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            window.Closed += (s, e) => application.Dispatcher.BeginInvoke(new Action(application.Shutdown), DispatcherPriority.ApplicationIdle);
            // Run shows the window and blocks until the queued Shutdown ends the dispatcher loop.
            application.Run(window);
            store.Save(SettingsStore.DefaultPath);
        }
    }
}
