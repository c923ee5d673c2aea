/*
 * Settings page that creates a new SettingsViewModel as its data context each time it is navigated
 * to, not once in the constructor.
 */
namespace MathTables.View
{
  using System.Windows;
  using System.Windows.Controls;
  using Microsoft.Phone.Controls;
  using ViewModel;

  public partial class Settings : PhoneApplicationPage
  {
    public Settings()
    {
      InitializeComponent();
    }
    
    protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
    {
      DataContext = new SettingsViewModel();
    }
  }
}
