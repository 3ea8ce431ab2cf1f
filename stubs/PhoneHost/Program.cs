/*
 * Does the phone's part in running the app and no more: on the UI thread it creates App, starts
 * each of its lifetime objects and navigates its root frame to the start page that
 * WMAppManifest.xml names; at the end of standard input it stops the lifetime objects, as the
 * phone does when the app closes.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Xml.Linq;

namespace MyFirstLetters
{
    public static class Program
    {
        private static readonly TimeSpan UI_THREAD_TIMEOUT = TimeSpan.FromSeconds(30);

        public static void Main()
        {
            var app = Start();
            Console.WriteLine("Running; end standard input to close the app.");
            while (Console.ReadLine() != null)
            {
            }

            Close(app);
        }

        public static App Start()
        {
            App app = null;
            OnUiThread(() =>
                {
                    app = new App();
                    Console.WriteLine("Created App");
                    foreach (IApplicationService service in app.ApplicationLifetimeObjects)
                    {
                        service.StartService(new ApplicationServiceContext());
                        Console.WriteLine("Started " + service.GetType().Name);
                    }

                    var startPage = new Uri("/" + ReadStartPage(), UriKind.Relative);
                    app.RootFrame.Navigate(startPage);
                    Console.WriteLine("Navigated to " + startPage);
                });
            return app;
        }

        public static void Close(App app)
        {
            OnUiThread(() =>
                {
                    foreach (IApplicationService service in app.ApplicationLifetimeObjects)
                    {
                        service.StopService();
                        Console.WriteLine("Stopped " + service.GetType().Name);
                    }
                });
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it, passing on what it throws.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        try
                        {
                            action();
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        done.Set();
                    });
                if (!done.Wait(UI_THREAD_TIMEOUT))
                    throw new TimeoutException("The UI thread did not run the action.");
            }

            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static string ReadStartPage()
        {
            using (var stream = typeof(Program).Assembly.GetManifestResourceStream("WMAppManifest.xml"))
            {
                return XElement.Load(stream).Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
            }
        }
    }
}
