// Stand-in for Acr.UserDialogs: toasts and prompts go to the phone host, which shows them and takes
// the user's answer.
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Imitates Acr.UserDialogs by passing toasts and prompts to Phone.Show and building the result
    /// from the answer the host gives back.
    /// </summary>
    public enum InputType { Default, Email, Name, Number, Password, Phone, Url }
    public enum ToastPosition { Bottom, Top }

    public class ToastAction
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Action Action { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message) => Message = message;
        public string Message { get; set; }
        public TimeSpan Duration { get; set; }
        public Color BackgroundColor { get; set; }
        public Color MessageTextColor { get; set; }
        public ToastPosition Position { get; set; }
        public ToastAction Action { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }
        public string Text { get; }
        public string Value => Text;
    }

    public interface IUserDialogs
    {
        IDisposable Toast(ToastConfig config);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null,
            string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new PhoneUserDialogs();

        class PhoneUserDialogs : IUserDialogs
        {
            public IDisposable Toast(ToastConfig config)
            {
                var action = config.Action;
                Phone.Show("toast", config.Message, action == null ? null : new[] { action.Text.Trim() },
                    action == null ? null : (Action<string>)(_ => action.Action?.Invoke()));
                // Disposing this returned source does not dismiss the toast as it does in
                // Acr.UserDialogs, and Duration, colours and Position are ignored.
                return new CancellationTokenSource();
            }

            /// <summary>The user's answer is the text typed; answering the cancel button cancels.</summary>
            public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null,
                string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null)
            {
                if (!Phone.HasListener) return Task.FromResult(new PromptResult(false, string.Empty));
                var tcs = new TaskCompletionSource<PromptResult>();
                Phone.Show("prompt", $"{title}: {message} [{placeholder}]", new[] { okText ?? "OK", cancelText ?? "Cancel" },
                    answer => tcs.TrySetResult(answer == null || answer == cancelText ? new PromptResult(false, string.Empty) : new PromptResult(true, answer)));
                return tcs.Task;
            }
        }
    }
}
