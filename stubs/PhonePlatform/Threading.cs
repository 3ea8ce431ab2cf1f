/*
 * Stands in for the phone platform's UI thread: the Dispatcher runs what BeginInvoke posts, one at
 * a time and in order, on one thread of its own, and a DispatcherTimer raises Tick on that thread
 * every Interval while started; Start on a started timer leaves it as it is.
 */
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        internal Dispatcher()
        {
            new Thread(Run) { IsBackground = true, Name = "UI thread" }.Start();
        }

        public void BeginInvoke(Action a)
        {
            _queue.Add(a);
        }

        private void Run()
        {
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                // As on the phone, an exception that the application leaves unhandled ends it.
                try
                {
                    action();
                }
                catch (Exception ex) when (Application.Current != null && Application.Current.OnUnhandledException(ex))
                {
                }
            }
        }
    }

    public class DispatcherTimer
    {
        private Timer _timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            if (_timer != null)
                return;
            Timer timer = null;
            timer = new Timer(state => Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    // A tick that was posted before Stop or a later Start is dropped.
                    var handler = Tick;
                    if (_timer == timer && handler != null)
                        handler(this, EventArgs.Empty);
                }));
            _timer = timer;
            timer.Change(Interval, Interval);
        }

        public void Stop()
        {
            if (_timer == null)
                return;
            _timer.Dispose();
            _timer = null;
        }
    }
}
