// Stand-in for the Windows Phone host (Microsoft.Phone.Controls and Microsoft.Phone.Shell), not it: only the members MathTables calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly Stack<KeyValuePair<Uri, PhoneApplicationPage>> _backStack =
            new Stack<KeyValuePair<Uri, PhoneApplicationPage>>();

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationPage Content { get; private set; }

        public Uri CurrentSource { get; private set; }

        public bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        // The page's XAML is a resource of the application's assembly, named by its URI; its x:Class is the page.
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            var xaml = assembly.GetManifestResourceStream(source.OriginalString);
            if (xaml == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs(source));
                return false;
            }

            string pageClass;
            using (xaml)
            {
                pageClass = (string)XDocument.Load(xaml).Root.Attribute(XamlNamespace + "Class");
            }

            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(pageClass, true));
            if (Content != null)
                _backStack.Push(new KeyValuePair<Uri, PhoneApplicationPage>(CurrentSource, Content));
            // The page's OnNavigatedTo and the Navigated event run before Navigate returns,
            // whereas the phone navigates asynchronously and raises them later.
            Show(source, page);
            return true;
        }

        public void GoBack()
        {
            var previous = _backStack.Pop();
            Show(previous.Key, previous.Value);
        }

        private void Show(Uri source, PhoneApplicationPage page)
        {
            Content = page;
            CurrentSource = source;
            var e = new NavigationEventArgs(source);
            page.OnNavigatedTo(e);
            if (Navigated != null)
                Navigated(this, e);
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

    public class PhoneApplicationService
    {
        private static readonly PhoneApplicationService Instance = new PhoneApplicationService();

        public static PhoneApplicationService Current
        {
            get { return Instance; }
        }

        /// <summary>
        /// Only stores the mode, whereas on the phone Disabled keeps the screen from locking while
        /// the user is idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
