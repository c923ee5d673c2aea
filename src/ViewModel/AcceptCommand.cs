/*
 * Command that can always run. It casts its parameter to ResultOption and passes it to the game
 * view model's Accept, so a parameter of another type throws on the cast.
 */
namespace MathTables.ViewModel
{
  using System;
  using System.Windows.Input;
  using Model;

  public class AcceptCommand : ICommand
  {
    private readonly GameViewModel _viewModel;

    public AcceptCommand(GameViewModel viewModel)
    {
      _viewModel = viewModel;
    }

    public bool CanExecute(object parameter)
    {
      return true;
    }

    public void Execute(object parameter)
    {
      _viewModel.Accept((ResultOption)parameter);
    }

    public event EventHandler CanExecuteChanged;
  }
}
