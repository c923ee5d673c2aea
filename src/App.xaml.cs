using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using MathTables.ViewModel;

namespace MathTables {
    public partial class App : Application {
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Game and GameDescription use this as their DataContext, so it must be set before either
        /// page is shown.
        /// </summary>
        public GameViewModel GameViewModel { get; set; }
        
        public App() {
            // The handler is attached before InitializeComponent so exceptions raised while the
            // XAML loads still reach it.
            UnhandledException += Application_UnhandledException;

            InitializeComponent();

            InitializePhoneApplication();

            if (System.Diagnostics.Debugger.IsAttached) {
                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        #region Code for Launching, Activating, Deactivating etc

        private void Application_Launching(object sender, LaunchingEventArgs e) {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e) {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e) {
        }

        private void Application_Closing(object sender, ClosingEventArgs e) {
        }

        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        #endregion

        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// The flag makes repeat calls no-ops, so the frame is created and its handlers attached
        /// only once.
        /// </summary>
        private void InitializePhoneApplication() {
            if (phoneApplicationInitialized) {
                return;
            }

            RootFrame = new PhoneApplicationFrame();
            // RootVisual is assigned only after the first navigation completes, so the frame
            // appears once it holds a page.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        /// <summary>
        /// Runs once, because it unsubscribes itself at the end.
        /// </summary>
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e) {
            if (RootVisual != RootFrame) {
                RootVisual = RootFrame;
            }

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
