/*
 * Drives the game screen. It holds the current task and the Game, exposes the task text and nine
 * suggestion slots for binding, and handles the answer, start and back commands. A DispatcherTimer
 * refreshes score, last result, time and status every 100 ms, so the countdown updates without
 * user input. Accept scores each answer through the Game and the statistics view model, ends the
 * game when the Game reports it is over, and loads a new task from the stored settings. Game must
 * be assigned before anything reads the score, time or status, or starts a game.
 */
using MathTables.Model;
using MathTables.Model.Games;
using Microsoft.Phone.Controls;

namespace MathTables.ViewModel
{
  using System;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;

  public class GameViewModel : INotifyPropertyChanged
  {
    /// <summary>
    /// The first task comes from the stored task type at construction, and later tasks are drawn
    /// the same way in ResetAndGetNewTask.
    /// </summary>
    private MathTask _task = new Settings().GetNextTask();
    private Game _game;
    private readonly GameStatisticsViewModel _statisticsViewModel = new GameStatisticsViewModel();
    private AcceptCommand _acceptCommand;
    private DelegateCommand _triggerGameCommand;
    private DelegateCommand _returnToMenuCommand;

    public GameViewModel()
    {
      // The arguments are days, hours, minutes, seconds and milliseconds, giving a tick every 100
      // ms.
      var clockTimer = new DispatcherTimer {Interval = new TimeSpan(0, 0, 0, 0, 100)};
      clockTimer.Tick += ResetGameDisplayProperties;
      clockTimer.Start();
    }

    public Game Game
    {
      get { return _game; }
      set
      {
        _game = value; 
        ResetTaskDisplayProperties();
      }
    }

    public GameStatisticsViewModel Statistics
    {
      get { return _statisticsViewModel; }
    }

    public string Task
    {
      get { return _task.Task; }
    }

    public ResultOption CorrectResult
    {
      get { return _task.CorrectResult; }
    }

    /// <summary>
    /// Each slot reads a fixed index, so every task must supply at least nine options or ElementAt
    /// throws. DivisionTaskBuilder and DummyTask each supply exactly nine.
    /// </summary>
    public ResultOption SuggestionOne
    {
      get { return _task.ResultOptions.ElementAt(0); }
    }

    public ResultOption SuggestionTwo
    {
      get { return _task.ResultOptions.ElementAt(1); }
    }

    public ResultOption SuggestionThree
    {
      get { return _task.ResultOptions.ElementAt(2); }
    }

    public ResultOption SuggestionFour
    {
      get { return _task.ResultOptions.ElementAt(3); }
    }

    public ResultOption SuggestionFive
    {
      get { return _task.ResultOptions.ElementAt(4); }
    }

    public ResultOption SuggestionSix
    {
      get { return _task.ResultOptions.ElementAt(5); }
    }

    public ResultOption SuggestionSeven
    {
      get { return _task.ResultOptions.ElementAt(6); }
    }

    public ResultOption SuggestionEight
    {
      get { return _task.ResultOptions.ElementAt(7); }
    }

    public ResultOption SuggestionNine
    {
      get { return _task.ResultOptions.ElementAt(8); }
    }

    public string CurrentScore
    {
      get { return _game.CurrentScore; }
    }

    public string LastResult
    {
      get { return _game.LastResult; }
    }

    public string TimeRemaining
    {
      get { return _game.TimeRemaining; }
    }

    public string Status
    {
      get { return _game.Status; }
    }

    private void ResetTaskDisplayProperties()
    {
      RaisePropertyChanged("Status");
      RaisePropertyChanged("Task");
      RaisePropertyChanged("SuggestionOne");
      RaisePropertyChanged("SuggestionTwo");
      RaisePropertyChanged("SuggestionThree");
      RaisePropertyChanged("SuggestionFour");
      RaisePropertyChanged("SuggestionFive");
      RaisePropertyChanged("SuggestionSix");
      RaisePropertyChanged("SuggestionSeven");
      RaisePropertyChanged("SuggestionEight");
      RaisePropertyChanged("SuggestionNine");
    }

    private void ResetGameDisplayProperties(object sender, EventArgs e)
    {
      RaisePropertyChanged("CurrentScore");
      RaisePropertyChanged("LastResult");
      RaisePropertyChanged("TimeRemaining");
      RaisePropertyChanged("Status");
    }

    public ICommand AcceptCommand
    {
      get { return _acceptCommand ?? (_acceptCommand = new AcceptCommand(this)); }
    }

    public void Accept(ResultOption parameter)
    {
      // The answer is matched with ResultOption.Equals. Both branches record the result, check for
      // the end of the game, and then draw another task.
      if (CorrectResult.Equals(parameter))
      {
        HandleCorrectResult();
        if (_game.EndGame()) EndGame();
        ResetAndGetNewTask();
      }
      else
      {
        HandleIncorrectResult();
        if (_game.EndGame()) EndGame();
        ResetAndGetNewTask();
      }
    }

    /// <summary>
    /// The Game returns the score for this answer, and it is passed with the correctness flag to
    /// the statistics view model.
    /// </summary>
    private void HandleCorrectResult()
    {
      ResetAndGetNewTask();
      var score = _game.AnswerCorrect();
      _statisticsViewModel.Solved(score, true);
    }

    private void HandleIncorrectResult()
    {
      ResetAndGetNewTask();
      var score = _game.AnswerIncorrect();
      _statisticsViewModel.Solved(score, false);
    }

    private void EndGame()
    {
      // When the game is over, this records it in the statistics and goes back from the game page,
      // but only if the root visual is a phone frame.
      if (_game.EndGame())
      {
        _statisticsViewModel.GameEnded(_game);
        var frame = Application.Current.RootVisual as PhoneApplicationFrame;

        if (frame != null)
        {
          frame.GoBack();
        }

        RaisePropertyChanged("Settings");
      }
    }

    private void ResetAndGetNewTask()
    {
      _task = new Settings().GetNextTask();
      ResetTaskDisplayProperties();
      // It is called directly with null arguments, which it ignores, so score and time refresh at
      // once instead of on the next tick.
      ResetGameDisplayProperties(null, null);
    }

    public ICommand TriggerGameCommand
    {
      get
      {
        if (_triggerGameCommand != null)
          return _triggerGameCommand;

        // Built on first read and then cached. It navigates to the game page, then starts the Game
        // and resets the statistics. It requires the root visual to be a PhoneApplicationFrame and
        // Game to be set, or it throws.
        _triggerGameCommand = new DelegateCommand(
            p =>
              {
                var frame = Application.Current.RootVisual as PhoneApplicationFrame;
                frame.Navigate(new Uri("/View/Game.xaml", UriKind.Relative));
                _game.StartGame();
                _statisticsViewModel.StartNewGame();
              }
        );
        return _triggerGameCommand;
      }
    }

    public ICommand ReturnToMenuCommand
    {
      get
      {
        if (_returnToMenuCommand != null)
          return _returnToMenuCommand;

        _returnToMenuCommand = new DelegateCommand(
            p =>
              {
                var frame = Application.Current.RootVisual as PhoneApplicationFrame;
                if (frame != null)
                  frame.GoBack();
              }
        );

        return _returnToMenuCommand;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void RaisePropertyChanged(string propertyName)
    {
      // The handler is copied to a local so that a subscriber removing itself between the null
      // check and the call cannot cause a null invocation.
      var handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
