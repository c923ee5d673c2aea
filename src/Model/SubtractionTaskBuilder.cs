/*
 * Builds a random subtraction task with nine shuffled answer choices. The minuend is 111 to 999
 * and the subtrahend 1 to two below it, so the correct difference lies between 2 and one below the
 * minuend. Eight distractors are drawn, each redrawn while it equals an option already in the
 * list, which starts with the correct answer.
 */
using System.Collections.Generic;
using System.Linq;

namespace MathTables.Model
{
    public class SubtractionTaskBuilder : MathTaskBuilder
    {
        private const int MinValue = 111;
        private const int MaxValue = 1000;
        private int _valueOne;
        private int _valueTwo;
        private List<ResultOption> _resultOptions;

        public MathTask Build()
        {
            _valueOne = Helpers.Random.Next(MinValue, MaxValue);
            _valueTwo = Helpers.Random.Next(1, _valueOne - 1);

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
            CorrectResult = new IntegerResultOption(_valueOne - _valueTwo);

            var manySimpleResultOptions = new List<ResultOption>
                                              {
                                                  CorrectResult
                                              };

            for (int i = 0; i < 8; i++)
            {
                ResultOption nextOption;
                do
                {
                    nextOption = GetResultOption();
                } while (manySimpleResultOptions.Any(x => x.Equals(nextOption)));

                manySimpleResultOptions.Add(nextOption);
            }

            _resultOptions = Helpers.Shuffle(manySimpleResultOptions.ToArray()).ToList();
        }

        private ResultOption GetResultOption()
        {
            return new IntegerResultOption(GetValue(_valueOne - _valueTwo));
        }

        private int GetValue(int correctValue)
        {
            int result = correctValue;
            int r = Helpers.Random.Next(100);

            // For r up to 60 the remainders of r by 3, 5 and 7 add or subtract 1, 10 and 100: r 0
            // gives +111, r 15 gives -89, and r 2 leaves the correct value, which the duplicate
            // loop then rejects; results outside 1 to one below the minuend are redrawn by
            // recursion.
            if (r <= 60)
            {
                if (r % 3 == 0)
                    result = result + 1;

                if (r % 3 == 1)
                    result = result - 1;

                if (r % 5 == 0)
                    result = result + 10;

                if (r % 5 == 1)
                    result = result - 10;

                if (r % 7 == 0)
                    result = result + 100;

                if (r % 7 == 1)
                    result = result - 100;

                if (result > 0 && result < _valueOne)
                    return result;
            }
            else
            {
                // Otherwise any value from 1 to one below the minuend is returned as is.
                return Helpers.Random.Next(1, _valueOne);
            }

            return GetValue(correctValue);
        }

        public IEnumerable<ResultOption> ResultOptions
        {
            get { return _resultOptions; }
        }

        public string Task
        {
            get { return string.Format("{0}  -  {1}  =", _valueOne, _valueTwo); }
        }

        public ResultOption CorrectResult { get; private set; }
    }
}
