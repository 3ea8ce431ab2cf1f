/*
 * Stands in for the phone platform's frame, navigation events, application service and
 * Marketplace licence. The frame raises Navigated for each address it is sent to; the service is
 * the one App.xaml creates and raises Launching when started and Closing when stopped; the licence
 * always answers that the app is a trial.
 */
using System;
using System.Windows;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            var handler = Navigated;
            if (handler != null)
                handler(this, new NavigationEventArgs(source));
            return true;
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService : IApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            var handler = Launching;
            if (handler != null)
                handler(this, new LaunchingEventArgs());
        }

        void IApplicationService.StopService()
        {
            var handler = Closing;
            if (handler != null)
                handler(this, new ClosingEventArgs());
        }
    }
}

namespace Microsoft.Phone.Marketplace
{
    public class LicenseInformation
    {
        public bool IsTrial()
        {
            return true;
        }
    }
}
