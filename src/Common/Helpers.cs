using System;
using System.Net.Mail;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Runs actions on the UI dispatcher.
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// The dispatcher of the thread that first uses the helper: the UI thread, which builds the
        /// views and view models.
        /// </summary>
        private static readonly Dispatcher UIDispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Runs the action on the UI dispatcher and waits for it.
        /// </summary>
        public static void Execute(Action action)
        {
            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Queues the action on the UI dispatcher, to run when the application is idle.
        /// </summary>
        public static void ExecuteWhenIdle(Action action)
        {
            UIDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, action);
        }
    }

    /// <summary>
    /// Facts about the Windows user running the application.
    /// </summary>
    public static class UserHelper
    {
        /// <summary>
        /// Tells whether the Windows user running the application is an administrator.
        /// </summary>
        public static bool IsAdmin()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }

    /// <summary>
    /// Sends e-mail through SMTP.
    /// </summary>
    public static class MailSender
    {
        /// <summary>
        /// Sends a message through the given SMTP server, with a file attached when a path is given,
        /// and answers whether it went.
        /// </summary>
        public static async Task<bool> SendMailAsync(string server, string from, string to, string subject, string body, string attachmentPath)
        {
            try
            {
                using (var client = new SmtpClient(server))
                using (var message = new MailMessage(from, to, subject, body))
                {
                    if (!string.IsNullOrEmpty(attachmentPath))
                    {
                        message.Attachments.Add(new Attachment(attachmentPath));
                    }
                    await client.SendMailAsync(message);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
