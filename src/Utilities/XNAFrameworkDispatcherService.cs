/*
 * Keeps XNA's FrameworkDispatcher pumped inside this Silverlight app by calling Update on a UI
 * timer while the application runs, which XNA audio such as the microphone and sound effects
 * relies on.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xna.Framework;

namespace MyFirstLetters.Utilities
{
    public class XNAFrameworkDispatcherService : IApplicationService
    {
        private readonly DispatcherTimer _frameworkDispatcherTimer;

        public XNAFrameworkDispatcherService()
        {
            // 333333 ticks of 100 ns is about 33 ms, so the timer fires roughly 30 times a second.
            _frameworkDispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromTicks(333333) };
            _frameworkDispatcherTimer.Tick += FrameworkDispatcherTimerTick;

            // One immediate update makes XNA usable before StartService starts the timer.
            FrameworkDispatcher.Update();
        }

        private static void FrameworkDispatcherTimerTick(object sender, EventArgs e)
        {
            FrameworkDispatcher.Update();
        }

        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            _frameworkDispatcherTimer.Start();
        }

        void IApplicationService.StopService() 
        {
            _frameworkDispatcherTimer.Stop();
        }
    }
}
