// Stand-in for the Windows Phone host (Silverlight's System.Windows), not it: only the members MathTables calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Navigation;

namespace System.Windows
{
    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The phone builds this from App.xaml; its lifetime handlers are empty, so nothing is built here.
        public void InitializeComponent()
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class Page : FrameworkElement
    {
        // The phone builds the visual tree from the page's XAML; the stand-in has none to build.
        public void InitializeComponent()
        {
        }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }
}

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
        public NavigationFailedEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        // A started timer stays alive, as on the phone, while nothing else holds it.
        private static readonly List<DispatcherTimer> Running = new List<DispatcherTimer>();
        private Timer _timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            lock (Running)
            {
                Running.Add(this);
            }
            _timer = new Timer(
                state =>
                {
                    if (Tick != null)
                        Tick(this, EventArgs.Empty);
                },
                null, Interval, Interval);
        }
    }
}
