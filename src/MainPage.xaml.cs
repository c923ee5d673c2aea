/*
 * Main menu page that binds a new GameSelectorViewModel as its data context and runs that view
 * model's settings command, with an empty string, on the settings button.
 */
namespace MathTables
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using Microsoft.Phone.Controls;
  using ViewModel;

  public partial class MainPage : PhoneApplicationPage
  {
    public MainPage()
    {
      InitializeComponent();
      DataContext = new GameSelectorViewModel();
    }

    private void SettingButtonClick(object sender, EventArgs e)
    {
      var gameSelectorViewModel = (GameSelectorViewModel) DataContext;
      gameSelectorViewModel.SettingsClickCommand.Execute("");
    }
  }
}
