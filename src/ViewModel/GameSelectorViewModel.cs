/*
 * Holds the commands for the game selection screen. The select command turns a string parameter
 * into a Game through GameBuilder, stores a new GameViewModel on the App, navigates to the game
 * description page, and only then assigns the game. The settings command just navigates to the
 * settings page. Each command is created on first access and cached in its field.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using MathTables.Model;
using MathTables.Model.Games;

namespace MathTables.ViewModel
{
    public class GameSelectorViewModel
    {
        private DelegateCommand _selectGameCommand;
        public DelegateCommand SelectGameCommand
        {
            get
            {
                if (_selectGameCommand != null)
                {
                    return _selectGameCommand;
                }
                else
                {
                    _selectGameCommand = new DelegateCommand(TriggerGame);
                    return _selectGameCommand;
                }
            }
        }

        /// <summary>
        /// The parameter must be a string game type; any other object makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void TriggerGame(object parameter)
        {
            string gameType = (string)parameter;
            Game game = new GameBuilder().BuildFor(gameType);

            GameViewModel gameViewModel = new GameViewModel();
            ((App)Application.Current).GameViewModel = gameViewModel;

            PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
            frame.Navigate(new Uri("/View/GameDescription.xaml", UriKind.Relative));

            // The game is set only after navigation has been requested, so anything reading
            // GameViewModel.Game before this line sees it unset.
            gameViewModel.Game = game;
        }

        private DelegateCommand _settingsClickCommand;
        public ICommand SettingsClickCommand
        {
            get
            {
                if (_settingsClickCommand != null)
                {
                    return _settingsClickCommand;
                }
                else
                {
                    _settingsClickCommand = new DelegateCommand
                        ((p) =>
                            {
                                PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                                frame.Navigate(new Uri("/View/Settings.xaml", UriKind.Relative));
                            });
                    return _settingsClickCommand;
                }
            }
        }
    }
}
