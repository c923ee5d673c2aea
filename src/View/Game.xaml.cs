/*
 * Game page that binds to the app's shared GameViewModel, reassigned on every navigation so it
 * shows whichever instance is current.
 */
using Microsoft.Phone.Controls;
using MathTables.ViewModel;
using System.Windows.Navigation;


namespace MathTables.View
{
    public partial class Game : PhoneApplicationPage
    {
        public Game()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            DataContext = ((App)App.Current).GameViewModel;
        }
    }
}
