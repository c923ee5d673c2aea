/*
 * Builds a random addition task with nine shuffled answer choices, one of them correct. Build
 * picks the two addends, fixes the correct sum, then fills the option list; the distractor helpers
 * read those fields, so that order matters. Options are drawn until each is positive, at most 999
 * and unlike every option already listed, then shuffled and handed out in a LiveTask.
 */
using System.Collections.Generic;
using System.Linq;

namespace MathTables.Model
{
    public class AdditionTaskBuilder : MathTaskBuilder
    {
        private const int MaxResult = 999;

        private int _inputOne;
        private int _inputTwo;
        private List<IntegerResultOption> _resultOptions;
        private IntegerResultOption _correctResult;

        public MathTask Build()
        {
            // The first addend is 0 to 665 and the second is below 999 minus the first, so the sum
            // stays at or under 998.
            _inputOne = Helpers.Random.Next(666);
            _inputTwo = Helpers.Random.Next(MaxResult - _inputOne);
            _correctResult = new IntegerResultOption(_inputOne + _inputTwo);

            InitializeResultOptions();

            return new LiveTask
                       {
                           ResultOptions = ResultOptions,
                           Task = Task,
                           CorrectResult = CorrectResult,
                       };
        }

        private void InitializeResultOptions()
        {
            _resultOptions = new List<IntegerResultOption>();

            _resultOptions.Add(_correctResult);
            // The correct answer goes in first, so the duplicate check in GetResultOption keeps
            // every distractor distinct from it.
            for (int i = 0; i < 8; i++)
            {
                _resultOptions.Add(GetResultOption());
            }

            _resultOptions = Helpers.Shuffle(_resultOptions.ToArray()).ToList();
        }

        private IntegerResultOption GetResultOption()
        {
            IntegerResultOption result = GetResult();

            if (result.Value > 0 && 
                result.Value <= MaxResult &&
                !_resultOptions.Any(x => x.Equals(result)))
                return result;

            return GetResultOption();
        }

        private IntegerResultOption GetResult()
        {
            // rand 0 to 19 picks: 0-1 minus 10, 2-3 minus 100, 4-5 minus 1, 6-7 plus 10, 8-9 plus
            // 100, 10-11 plus 1, 12-13 either difference of the addends, 14-17 a random shift of
            // -50 to +49, else -100 to +99; a sum of 345 with rand 3 gives 245.
            int rand = Helpers.Random.Next(20);
                if (rand <= 1)
                    return new IntegerResultOption(_correctResult.Value - 10);
                if (rand <= 3)
                    return new IntegerResultOption(_correctResult.Value - 100);
                if (rand <= 5)
                    return new IntegerResultOption(_correctResult.Value - 1);
                if (rand <= 7)
                    return new IntegerResultOption(_correctResult.Value + 10);
                if (rand <= 9)
                    return new IntegerResultOption(_correctResult.Value + 100);
                if (rand <= 11)
                    return new IntegerResultOption(_correctResult.Value + 1);
                if (rand <= 12)
                    return new IntegerResultOption(_inputOne - _inputTwo);
                if (rand <= 13)
                    return new IntegerResultOption(_inputTwo - _inputOne);
                if (rand <= 17)
                    return new IntegerResultOption(_correctResult.Value - 50 + Helpers.Random.Next(0, 100));
                return new IntegerResultOption(_correctResult.Value - 100 + Helpers.Random.Next(0, 200));
        }

        public IEnumerable<ResultOption> ResultOptions
        {
            get { return _resultOptions.Cast<ResultOption>(); }
        }

        public string Task
        {
            get { return string.Format("{0}  +  {1}", _inputOne, _inputTwo); }
        }

        public ResultOption CorrectResult
        {
            get { return _correctResult; }
        }
    }
}
