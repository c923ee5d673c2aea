/*
 * Collects answer statistics for one game from repeated NotifyCorrect calls. Each call updates
 * points won or lost, the correct and incorrect counts, and the current and longest runs of
 * correct answers. Totals, percentage and net points are computed from these counters when read.
 */
namespace MathTables.Model.Games
{
  public class GameStatisticsNumeric : GameStatistics
  {
    private int _currentSequence;
    private int _longestSequence;
    private int _correctNotificationsCount;
    private int _incorrectNotificationsCount;
    private int _totalPointsWon;
    private int _totalPointsLost;

    public int TotalTasks
    {
      get { return _correctNotificationsCount + _incorrectNotificationsCount; }
    }

    public double PercentCorrect
    {
      // Before any notification TotalTasks is zero, so this divides 0.0 by 0 and returns NaN
      // rather than throwing.
      get { return ((double)_correctNotificationsCount) / TotalTasks; }
    }

    public int LongestCorrectSequence
    {
      get { return _longestSequence; }
    }

    public int TotalPoints
    {
      get { return _totalPointsWon - _totalPointsLost; }
    }

    public int TotalPointsWon
    {
      get { return _totalPointsWon; }
    }

    public void NotifyCorrect(int score, bool isCorrect)
    {
      UpdateScore(score);
      UpdateNotificationsCount(isCorrect);
      UpdateSequences(isCorrect);
    }

    private void UpdateScore(int score)
    {
      // A negative score adds its size to points lost, so -3 raises the lost total by 3. A score
      // of zero changes nothing.
      if (score > 0)
      {
        _totalPointsWon += score;
        
      }
      else
        _totalPointsLost -= score;
    }

    private void UpdateNotificationsCount(bool isCorrect)
    {
      if (isCorrect)
        _correctNotificationsCount++;
      else
        _incorrectNotificationsCount++;
    }

    /// <summary>
    /// A wrong answer resets the current run to zero, but the longest run keeps its peak.
    /// </summary>
    private void UpdateSequences(bool isCorrect)
    {
      if (isCorrect)
      {
        _currentSequence++;
        if (_currentSequence > _longestSequence)
          _longestSequence = _currentSequence;
      }
      else
        _currentSequence = 0;
    }
  }
}
