/*
 * Counts failed attempts at the current task; with MaxTries of 2, retrying is allowed after none
 * or one miss, and a correct answer resets the count.
 */
namespace MathTables.Model
{
    public class ResultStatistics
    {
        public const int MaxTries = 2;
        public int CurrentTries { get; private set; }

        public bool CanRetry()
        {
            return MaxTries > CurrentTries;
        }

        public void RegisterCorrect()
        {
            CurrentTries = 0;
        }

        public void RegisterIncorrect()
        {
            CurrentTries += 1;
        }
    }
}
