using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace MathTables.Example
{
    // Does the phone's part: starts App on its first page, shows the page its frame shows as text,
    // read from that page's XAML in order, and taps what the XAML makes tappable.
    public class Phone
    {
        /// <summary>
        /// Elements made tappable by the last Show(), in screen order. Tap(n) indexes this list, so
        /// the numbers hold only until the next Show().
        /// </summary>
        private readonly List<XElement> _tappable = new List<XElement>();

        public Phone()
        {
            App = new App();
            // The first page, as the phone opens it.
            App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        public App App { get; private set; }

        public PhoneApplicationPage Page
        {
            get { return App.RootFrame.Content; }
        }

        public string Show()
        {
            _tappable.Clear();
            var lines = new List<string>();
            var assembly = App.GetType().Assembly;
            // The XAML is read from an embedded resource named exactly as the frame's current
            // source, e.g. "/MainPage.xaml".
            using (var xaml = assembly.GetManifestResourceStream(App.RootFrame.CurrentSource.OriginalString))
            {
                foreach (var element in XDocument.Load(xaml).Descendants())
                {
                    // This takes the first of Text, Content and Header that the element has. A
                    // bound null becomes "", so the element then gives no line unless it is
                    // tappable.
                    var text = Convert.ToString(Value(element, "Text") ?? Value(element, "Content") ?? Value(element, "Header"));
                    var isChecked = BindingPath(element, "IsChecked");
                    // An IsChecked binding makes the element tappable only when it is two-way,
                    // because Tap writes the value back.
                    var twoWay = isChecked != null && ((string)element.Attribute("IsChecked")).Contains("Mode=TwoWay");
                    if (element.Attribute("Command") != null || element.Attribute("Click") != null || twoWay)
                    {
                        _tappable.Add(element);
                        // "(x) " is shown only when the bound value is the boolean true. Anything
                        // else shows "( ) ".
                        var state = isChecked == null ? "" : (true.Equals(Value(element, "IsChecked")) ? "(x) " : "( ) ");
                        // Numbering starts at 1, e.g. "[3] (x) Division".
                        text = string.Format("[{0}] {1}{2}", _tappable.Count, state, text);
                    }
                    if (text != "")
                        lines.Add(text);
                }
            }
            return string.Join(Environment.NewLine, lines);
        }

        // Taps control number n of the last Show(), a Click handler with the event args its signature takes;
        // false when there is none.
        public bool Tap(int n)
        {
            // n is 1-based, as shown.
            if (n < 1 || n > _tappable.Count)
                return false;

            var element = _tappable[n - 1];
            var click = (string)element.Attribute("Click");
            // Command wins over Click, and Click wins over IsChecked.
            if (element.Attribute("Command") != null)
                ((ICommand)Value(element, "Command")).Execute(Value(element, "CommandParameter"));
            else if (click != null)
            {
                var handler = Page.GetType().GetMethod(click, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // The handler gets the XElement as sender. Its second parameter type must have a
                // parameterless constructor.
                handler.Invoke(Page, new object[] { element, Activator.CreateInstance(handler.GetParameters()[1].ParameterType) });
            }
            else
                SetValue(BindingPath(element, "IsChecked"), true);
            return true;
        }

        // The phone's back key; false when it ends the app.
        public bool Back()
        {
            if (!App.RootFrame.CanGoBack)
                return false;
            App.RootFrame.GoBack();
            return true;
        }

        // A literal as it stands, a {Binding Path} from the page's DataContext; null without the attribute.
        private object Value(XElement element, string name)
        {
            var path = BindingPath(element, name);
            if (path == null)
                return (string)element.Attribute(name);

            // E.g. "Settings.Kind" reads DataContext.Settings.Kind.
            return Walk(path.Split('.'));
        }

        private void SetValue(string path, object value)
        {
            var parts = path.Split('.');
            // All parts but the last find the owner, and the last names the property that is set.
            var owner = Walk(parts.Take(parts.Length - 1));
            owner.GetType().GetProperty(parts[parts.Length - 1]).SetValue(owner, value);
        }

        // Follows the properties of a binding path from the page's DataContext.
        private object Walk(IEnumerable<string> parts)
        {
            object value = Page.DataContext;
            foreach (var part in parts)
                value = value == null ? null : value.GetType().GetProperty(part).GetValue(value);
            return value;
        }

        private static string BindingPath(XElement element, string name)
        {
            var attribute = (string)element.Attribute(name);
            if (attribute == null || !attribute.StartsWith("{Binding"))
                return null;

            // E.g. "{Binding Path=IsAddition, Mode=TwoWay}" gives "IsAddition". Only the part
            // before the first comma is kept.
            var path = attribute.Trim('{', '}').Substring("Binding".Length).Split(',')[0].Trim();
            return path.StartsWith("Path=") ? path.Substring("Path=".Length) : path;
        }
    }
}
