/*
 * Description page bound once, in its constructor, to the app's shared GameViewModel.
 */
using Microsoft.Phone.Controls;
using MathTables.ViewModel;

namespace MathTables.View
{
    public partial class GameDescription : PhoneApplicationPage
    {
        public GameDescription()
        {
            InitializeComponent();
            DataContext = ((App)App.Current).GameViewModel;
        }
    }
}
