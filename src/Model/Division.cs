/*
 * Builds one division question with an exact integer answer and nine multiple-choice options.
 * Build picks a divisor and a quotient, multiplies them into the dividend, and takes the quotient
 * as the correct answer. InitializeResultOptions then fills a shuffled window of nine consecutive
 * integers around the quotient. Build must run before ResultOptions, Task or CorrectResult are
 * read, since they only expose fields that Build sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathTables.Model
{
  public class DivisionTaskBuilder : MathTaskBuilder
  {
    private const int MinDivisor = 5;
    private const int MinQuotient = 5;
    private const int MaxDivisor = 40;
    private const int MaxQuotient = 40;

    private int _dividend;
    private int _divisor;
    private int _quotient;

    private List<ResultOption> _resultOptions;
    private IntegerResultOption _correctResult;



    public MathTask Build()
    {
      _divisor = Helpers.Random.Next(MinDivisor, MaxDivisor);
      _quotient = Helpers.Random.Next(MinQuotient, MaxQuotient);
      // Building the dividend as a product means the division always comes out even.
      _dividend = _divisor*_quotient;

      _correctResult = new IntegerResultOption(_quotient);
      
      InitializeResultOptions();

      return new LiveTask
                 {
                   CorrectResult = CorrectResult,
                   ResultOptions = ResultOptions,
                   Task = Task
                 };
    }

    private void InitializeResultOptions()
    {
      var randomLeft = Helpers.Random.Next(9);
      var minimum = _quotient - randomLeft;

      // The clamp keeps every option at 4 or above. For example, quotient 7 with randomLeft 5
      // gives 2, which is raised to 4, so the options run from 4 to 12 and still include 7.
      if (minimum <= 4)
        minimum = 4;

      var suggestions = new List<ResultOption>();
      for (var i = 0; i < 9; i++)
        suggestions.Add(new IntegerResultOption(minimum + i));

      _resultOptions = Helpers.Shuffle(suggestions.ToArray()).ToList();

    }

    public IEnumerable<ResultOption> ResultOptions
    {
      get { return _resultOptions; }
    }

    public string Task
    {
      get { return String.Format("{0}  /  {1}  =", _dividend, _divisor); }
    }

    public ResultOption CorrectResult
    {
      get { return _correctResult; }
    }
  }
}
