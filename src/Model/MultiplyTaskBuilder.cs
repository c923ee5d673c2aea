/*
 * Builds a multiple-choice multiplication task: two random factors from 2 to 39, their product,
 * and eight different wrong answers, shuffled together. Task, ResultOptions and CorrectResult
 * reflect the most recent Build. Most wrong answers are near misses made by changing a factor
 * slightly, so they look believable. IntegerResultOption compares answers by their value.
 */
namespace MathTables.Model
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class MultiplyTaskBuilder : MathTaskBuilder
  {
    private const int MaxMultiplier = 40;
    private const int MinMultiplier = 2;
    private const int ResultNum = 9;

    private IntegerResultOption _correctResult;

    public MathTask Build()
    {
      InputOne = Helpers.Random.Next(MinMultiplier, MaxMultiplier);
      InputTwo = Helpers.Random.Next(MinMultiplier, MaxMultiplier);

      // InitializeResults reads this field, so it must be set first.
      _correctResult = new IntegerResultOption(InputOne * InputTwo);
      InitializeResults();

      return new LiveTask
               {
                 CorrectResult = _correctResult,
                 Task = Task,
                 ResultOptions = ResultOptions
               };
    }

    private void InitializeResults()
    {
      var resultOptions = new List<int>();
      resultOptions.Add(_correctResult.Value);

      // ResultNum 9 means one correct answer plus eight wrong ones.
      for (var i = 0; i < ResultNum - 1; i++)
      {
        int newResult;

        // Draws again until the value differs from every option so far, including the correct
        // product.
        do
        {
          newResult = GetIncorrectResult();
        } while (resultOptions.Any(x => x == newResult));
          
          resultOptions.Add(newResult);
      }

      // Select is lazy, so each enumeration makes new option objects; Equals compares by value, so
      // they still match CorrectResult.
      ResultOptions = Helpers.Shuffle(resultOptions.ToArray()).Select(x => new IntegerResultOption(x) as ResultOption);
    }

    private int InputOne { get; set; }

    private int InputTwo { get; set; }


    public IEnumerable<ResultOption> ResultOptions { get; private set; }


    public string Task
    {
      get
      {
        return String.Format("{0}  x  {1}  =", InputOne, InputTwo);
      }
    }


    public ResultOption CorrectResult
    {
      get { return _correctResult; }
    }

    private int GetIncorrectResult()
    {
      // Each of ten bands covers 8 of 100 values and gives a near miss, so there is an 80% chance;
      // the other 20% give a random value.
      var randomResultVariationType = Helpers.Random.Next(100);

      if (randomResultVariationType < 8)
        return IncorrectVariation(1, 0);
      
      if (randomResultVariationType < 16)
        return IncorrectVariation(-1, 0);

      if (randomResultVariationType < 24)
        return IncorrectVariation(0, 1);

      if (randomResultVariationType < 32)
        return IncorrectVariation(0, -1);

      if (randomResultVariationType < 40)
        return IncorrectVariation(1, 1);

      if (randomResultVariationType < 48)
        return IncorrectVariation(-1, -1);

      if (randomResultVariationType < 56)
        return IncorrectVariation(2, 0);

      if (randomResultVariationType < 64)
        return IncorrectVariation(0, 2);

      if (randomResultVariationType < 72)
        return IncorrectVariation(-2, 1);

      if (randomResultVariationType < 80)
        return IncorrectVariation(1, -2);

      return RandomResult();
    }

    private int IncorrectVariation(int firstChange, int secondChange)
    {
      var newInputOne = InputOne + firstChange;
      var newInputTwo = InputTwo + secondChange;

      // For 7 x 9 with changes (1, 0) this gives 8 x 9 = 72; if a changed factor falls outside the
      // open range 2 to 40, a random value is used.
      if((newInputOne > MinMultiplier) && (newInputOne < MaxMultiplier) && (newInputTwo > MinMultiplier) && (newInputTwo < MaxMultiplier))
        return (InputOne + firstChange)*(InputTwo + secondChange);

      return RandomResult();
    }
    
    private int RandomResult()
    {
      // Gives a value from 4 to 1599.
      return Helpers.Random.Next(4, MaxMultiplier*MaxMultiplier);
    }
  }

  public class IntegerResultOption : ResultOption
  {
    private readonly int _value;

    public IntegerResultOption(int value)
    {
      _value = value;
    }

    public bool Equals(ResultOption resultOption)
    {
      var other = resultOption as IntegerResultOption;
      // False for null or any option that is not an IntegerResultOption.
      return other != null && (_value == other._value);
    }

    public string DisplayString
    {
      get { return _value.ToString(); }
    }

    public int Value
    {
      get { return _value; }
    }
  }


}
