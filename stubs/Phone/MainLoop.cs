// Stand-in for the phone's main (UI) thread: one queue of work run on the thread that pumps it, and a
// measure of when the app has settled (no queued work, no request in flight, no async handler running
// unless it waits for the user).
using System.Collections.Concurrent;
using System.Diagnostics;

namespace Phone;

public sealed class MainLoop : SynchronizationContext
{
    readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new();
    readonly Stopwatch clock = Stopwatch.StartNew();
    int asyncHandlers;
    int requests;
    long lastActivity;

    public int ThreadId { get; set; } = Environment.CurrentManagedThreadId;

    /// <summary>Work that failed on the main thread (on a phone the app would crash).</summary>
    public event Action<Exception> Crashed;

    public override void Post(SendOrPostCallback d, object state)
    {
        Touch();
        queue.Add((d, state));
    }

    public override void Send(SendOrPostCallback d, object state)
    {
        if (Environment.CurrentManagedThreadId == ThreadId) { d(state); return; }
        using var done = new ManualResetEventSlim();
        Post(s => { try { d(s); } finally { done.Set(); } }, state);
        done.Wait();
    }

    public override SynchronizationContext CreateCopy() => this;
    public override void OperationStarted() { Touch(); Interlocked.Increment(ref asyncHandlers); }
    public override void OperationCompleted() { Touch(); Interlocked.Decrement(ref asyncHandlers); }

    public void RequestStarted() { Touch(); Interlocked.Increment(ref requests); }
    public void RequestEnded() { Touch(); Interlocked.Decrement(ref requests); }

    void Touch() => Interlocked.Exchange(ref lastActivity, clock.ElapsedMilliseconds);

    /// <summary>Runs one queued item, waiting up to the given time for one.</summary>
    public bool RunOne(int waitMilliseconds)
    {
        if (!queue.TryTake(out var item, waitMilliseconds)) return false;
        try { item.Callback(item.State); }
        catch (Exception ex) { Crashed?.Invoke(ex); }
        return true;
    }

    /// <summary>Pumps until the app has settled, or the timeout passes.</summary>
    public void Settle(Func<bool> waitingForUser, int timeoutMilliseconds = 30000, int quietMilliseconds = 60)
    {
        var deadline = clock.ElapsedMilliseconds + timeoutMilliseconds;
        while (clock.ElapsedMilliseconds < deadline)
        {
            if (RunOne(5)) continue;
            var busy = Volatile.Read(ref requests) > 0 || (Volatile.Read(ref asyncHandlers) > 0 && !waitingForUser());
            if (!busy && clock.ElapsedMilliseconds - Interlocked.Read(ref lastActivity) >= quietMilliseconds) return;
        }
    }

    /// <summary>Counts the HTTP requests in flight, from the runtime's HTTP diagnostics.</summary>
    public IDisposable TrackRequests() => new RequestTracker(this);

    sealed class RequestTracker : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
    {
        readonly MainLoop loop;
        readonly List<IDisposable> subscriptions = new();

        public RequestTracker(MainLoop loop)
        {
            this.loop = loop;
            subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                lock (subscriptions) subscriptions.Add(listener.Subscribe(this, (name, _, _) => true));
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start") loop.RequestStarted();
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop") loop.RequestEnded();
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }

        public void Dispose()
        {
            lock (subscriptions) subscriptions.ForEach(s => s.Dispose());
        }
    }
}
