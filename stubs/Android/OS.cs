// Stand-in for the Android host: Android.OS. Looper.MainLooper is the app's main thread: one thread
// with a queue and a SynchronizationContext, to which Device.BeginInvokeOnMainThread, StartTimer and
// Activity.RunOnUiThread post. A host (the start example, the tests) runs work on it with Invoke and
// waits with WaitForIdle/WaitUntil. Bundle, Build and Environment are plain.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Looper
    {
        private static readonly object mainGate = new object();
        private static Looper main;
        private readonly object gate = new object();
        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly List<Action> idleHandlers = new List<Action>();
        private readonly List<Exception> errors = new List<Exception>();
        private readonly HashSet<Timer> timers = new HashSet<Timer>();
        private bool busy;
        private bool idleDue;
        private int operations;
        private Exception crash;

        private Looper()
        {
            SynchronizationContext = new LooperSynchronizationContext(this);
            // On Android the main looper runs on the process's first thread, which the system
            // starts. Here a background thread named main is started on the first read of
            // MainLooper, so the host's own thread is never the main thread.
            Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        public static Looper MainLooper
        {
            get
            {
                lock (mainGate)
                    return main ?? (main = new Looper());
            }
        }

        public Thread Thread { get; }

        public bool IsCurrentThread => Thread.CurrentThread == Thread;

        public SynchronizationContext SynchronizationContext { get; }

        /// <summary>Every exception that posted work threw, handled by the app or not.</summary>
        public IReadOnlyList<Exception> Errors
        {
            get
            {
                lock (gate)
                    return errors.ToArray();
            }
        }

        public void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void PostDelayed(Action action, long delayMillis)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (timers)
                    timers.Remove(timer);
                timer.Dispose();
                Post(action);
            });
            lock (timers)
                timers.Add(timer);
            timer.Change(Math.Max(0, delayMillis), Timeout.Infinite);
        }

        /// <summary>Runs the handler each time the queue has run empty.</summary>
        public void AddIdleHandler(Action handler)
        {
            // Android's MessageQueue.IdleHandler is dropped once its queueIdle returns false. A
            // handler here can never be removed and runs after every drain of the queue for the
            // looper's whole life.
            lock (gate)
                idleHandlers.Add(handler);
        }

        public void Invoke(Action action)
        {
            Invoke<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>Runs the function on this looper and waits for its result; its exception is
        /// thrown here.</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrentThread)
                return function();
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                while (!done.Wait(100))
                    ThrowIfCrashed();
            }
            error?.Throw();
            return result;
        }

        /// <summary>Waits until the queue is empty, no async void method that started here is still
        /// running, and nothing has been posted for 50 ms. False when the time runs out first.</summary>
        public bool WaitForIdle(TimeSpan timeout)
        {
            if (IsCurrentThread)
                throw new InvalidOperationException("WaitForIdle can't run on the main looper.");
            var end = DateTime.UtcNow + timeout;
            lock (gate)
            {
                while (true)
                {
                    ThrowIfCrashed();
                    var idle = queue.Count == 0 && !busy && !idleDue && operations == 0;
                    if (idle && !Monitor.Wait(gate, 50) && queue.Count == 0 && !busy && !idleDue && operations == 0)
                        return true;
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        return false;
                    if (!idle)
                        Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                }
            }
        }

        /// <summary>Checks the condition on this looper until it holds or the time runs out.</summary>
        public bool WaitUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (!Invoke(condition))
            {
                if (DateTime.UtcNow >= end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        internal void ChangeOperations(int delta)
        {
            lock (gate)
            {
                operations += delta;
                Monitor.PulseAll(gate);
            }
        }

        private void ThrowIfCrashed()
        {
            if (crash != null)
                throw new InvalidOperationException("The app crashed on the main looper.", crash);
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
            while (crash == null)
            {
                Action item = null;
                Action[] idle = null;
                lock (gate)
                {
                    while (queue.Count == 0 && !idleDue)
                    {
                        busy = false;
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate);
                    }
                    busy = true;
                    if (queue.Count > 0)
                        item = queue.Dequeue();
                    else
                    {
                        idleDue = false;
                        idle = idleHandlers.ToArray();
                    }
                }
                if (item != null)
                {
                    Run(item);
                    lock (gate)
                        idleDue = true;
                }
                else
                {
                    foreach (var handler in idle)
                        Run(handler);
                }
            }
            lock (gate)
                Monitor.PulseAll(gate);
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                lock (gate)
                    errors.Add(ex);
                if (!AndroidEnvironment.Raise(ex))
                {
                    Console.Error.WriteLine("FATAL EXCEPTION: main" + System.Environment.NewLine + ex);
                    // On Android an exception that nothing handles kills the process. Here it is
                    // only recorded: the loop stops, later posted work never runs, the host
                    // process goes on, and Invoke and WaitForIdle throw from then on through
                    // ThrowIfCrashed.
                    crash = ex;
                }
            }
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper looper;

            public LooperSynchronizationContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => looper.Invoke(() => d(state));

            public override void OperationStarted() => looper.ChangeOperations(1);

            public override void OperationCompleted() => looper.ChangeOperations(-1);

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool IsEmpty => values.Count == 0;

        public ICollection<string> KeySet() => values.Keys;

        public object Get(string key) => values.TryGetValue(key, out var value) ? value : null;

        public string GetString(string key) => Get(key) as string;

        public void PutString(string key, string value) => values[key] = value;
    }

    public enum BuildVersionCodes
    {
        JellyBean = 16,
        O = 26,
        R = 30
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in device runs Android 11.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        /// <summary>The shared storage is a folder of this machine beside the app's data.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var root = Android.Content.Context.DataDirectory("sdcard");
            // The Download folder is always created, whatever type is asked for, and the folder
            // for type itself is not. Android's call creates no folder and points into the
            // device's shared storage.
            Directory.CreateDirectory(Path.Combine(root, DirectoryDownloads));
            return new Java.IO.File(Path.Combine(root, type));
        }
    }
}
