/*
 * Local-notification delegate whose entry and receive callbacks both complete immediately, so
 * tapping or receiving a notification starts no app action here.
 */
using System.Threading.Tasks;
using Shiny.Notifications;

namespace lanvaNix.Helpers
{
    public class NotificationDelegate : INotificationDelegate
    {
        public NotificationDelegate()
        {
        }

        public Task OnEntry(NotificationResponse response)
        {
            return Task.CompletedTask;
        }

        public Task OnReceived(Notification notification)
        {
            return Task.CompletedTask;
        }
    }
}
