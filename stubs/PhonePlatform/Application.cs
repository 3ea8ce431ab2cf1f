/*
 * Stands in for the phone platform's System.Windows application model: Application with its
 * lifetime objects, which LoadComponent reads from the app's own App.xaml, the UI thread's
 * Deployment, and the IApplicationService contract.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class UIElement
    {
    }

    public class Application
    {
        private const string CLR_NAMESPACE = "clr-namespace:";
        private const string COMPONENT = ";component/";

        public Application()
        {
            Current = this;
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public SilverlightHost Host { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Reads the XAML that the component's assembly embeds under the address's file name,
        /// creates each lifetime object and wires each of its attributes, an event, to the
        /// component's method of that name.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var address = resourceLocator.OriginalString;
            XElement root;
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(address.Substring(address.IndexOf(COMPONENT) + COMPONENT.Length)))
            {
                root = XElement.Load(stream);
            }

            // The platform's LoadComponent builds every object and property the XAML declares, but
            // this one builds only the lifetime objects and treats each of their attributes as an
            // event, so an attribute that names a property throws.
            var lifetimeObjects = root.Element(root.Name.Namespace + "Application.ApplicationLifetimeObjects");
            if (lifetimeObjects == null)
                return;

            foreach (var element in lifetimeObjects.Elements())
            {
                var typeName = element.Name.NamespaceName.Split(';')[0].Substring(CLR_NAMESPACE.Length) + "." + element.Name.LocalName;
                var type = component.GetType().Assembly.GetType(typeName) ?? typeof(Application).Assembly.GetType(typeName, true);
                var lifetimeObject = Activator.CreateInstance(type);

                foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                {
                    var eventInfo = type.GetEvent(attribute.Name.LocalName);
                    eventInfo.AddEventHandler(lifetimeObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, attribute.Value));
                }

                ((Application)component).ApplicationLifetimeObjects.Add(lifetimeObject);
            }
        }

        /// <summary>
        /// Raised for an exception that escapes the UI thread; false leaves it unhandled.
        /// </summary>
        internal bool OnUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
            var handler = UnhandledException;
            if (handler != null)
                handler(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);

        void StopService();
    }

    public class ApplicationServiceContext
    {
    }

    public class Deployment
    {
        private static readonly Deployment _current = new Deployment();
        private readonly Dispatcher _dispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return _current; }
        }

        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        private readonly Settings _settings = new Settings();

        public Settings Settings
        {
            get { return _settings; }
        }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
