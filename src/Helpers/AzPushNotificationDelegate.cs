/*
 * Turns incoming push payloads into local notifications: the push delegate reads the message text
 * from the data dictionary and hands it to the injected notification manager under a fixed title.
 * The entry and token-change callbacks complete at once without doing anything.
 */
using Shiny.Push;
using Shiny.Notifications;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lanvaNix.Helpers
{
    public class AzPushNotificationDelegate : IPushDelegate
    {
        private readonly INotificationManager notificationManager;

        public AzPushNotificationDelegate(INotificationManager notificationManager)
        {
            this.notificationManager = notificationManager;
        }

        public Task OnEntry(PushEntryArgs args) => Task.CompletedTask;

        public Task OnReceived(IDictionary<string, string> data)
        {
            var message = "";

            if (data.ContainsKey("message")) message = data["message"];

            // This check runs after the "message" check, so when both keys are present the "alert"
            // value wins.
            if (data.ContainsKey("alert")) message = data["alert"];

            // With neither key present, message stays empty and no notification is sent.
            if (message == string.Empty) return Task.CompletedTask;            

            var notificationTitle = "Aviso";

            return this.notificationManager.Send(notificationTitle, message);            
        }

        public Task OnTokenChanged(string token) => Task.CompletedTask;
    }
}
