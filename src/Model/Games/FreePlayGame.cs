/*
 * Keeps the score for one timed game: StartGame must run first, as it creates the TimeTaker that
 * TimeRemaining, Status and EndGame read. AnswerCorrect adds a bonus that grows with each correct
 * answer in a row. AnswerIncorrect sets that bonus back to its base and, once the wrong streak
 * passes the grace count, takes away a share of the score. EndGame succeeds only after time is up,
 * and then writes a new high score to application settings.
 */
namespace MathTables.Model.Games
{
  using System;
  using System.IO.IsolatedStorage;

  public class FreePlayGame : Game
  {
    private TimeTaker _timeTaker;
    private int _currentScore;
    private int _nextIncrement;

    /// <summary>
    /// Only one of these streak counters is nonzero at a time, because each answer method sets the
    /// other to zero.
    /// </summary>
    private int _sequenceWrong;
    private int _sequenceCorrect;

    // Inject
    public string HighScoreKey { private get; set; }
    public double PointLossFactor { private get; set; }
    public int PointLossGrace { private get; set; }
    public int SequenceBase { private get; set; }
    public int SequenceIncrement { private get; set; }

    public string CurrentScore
    {
      get { return String.Format("{0} points.", _currentScore); }
    }

    public string LastResult
    {
      get
      {
        if (_sequenceCorrect > 0)
          return "Correct";
        if (_sequenceWrong > 0)
          return "Wrong";
        return "";
      }

    }

    public string TimeRemaining
    {
      get { return _timeTaker.TimeRemaining; }
    }

    public string Status
    {
      get
      {
        if (_timeTaker.TimeIsUp())
          return "The game will end once you select an answer";

        // Time up is checked first, and wrong streaks before correct ones, so the first matching
        // message wins.
        if (_sequenceWrong > 0 && (_sequenceWrong <= PointLossGrace))
          return "That was wrong, careful or you'll lose points";

        if (_sequenceWrong > PointLossGrace)
          return String.Format("D'oh - You just lost points", _sequenceWrong);

        if (_sequenceCorrect == 1)
          return "Good!";

        if (_sequenceCorrect == 2)
          return "Correct again!";

        if (_sequenceCorrect > 2)
          return String.Format("Well done - that's {0} in a row.", _sequenceCorrect);

        return "Let's go. Select the correct result to collect points.";
      }
    }

    public bool StartGame()
    {
      _timeTaker = new TimeTaker();
      _currentScore = 0;
      _nextIncrement = 0;
      _sequenceWrong = 0;
      _sequenceCorrect = 0;

      return true;
    }

    public int AnswerCorrect()
    {
      // Raises a zero increment (after StartGame) to the base; with base 50 and step 10, a run of
      // correct answers scores 50, 60, 70.
      if (_nextIncrement < SequenceBase)
        _nextIncrement = SequenceBase;

      _currentScore += _nextIncrement;
      var result = _nextIncrement;
      _nextIncrement += SequenceIncrement;
      
      _sequenceWrong = 0;
      _sequenceCorrect++;

      return result;
    }

    public int AnswerIncorrect()
    {
      // A wrong answer resets the bonus, so the next correct answer scores SequenceBase again.
      _nextIncrement = SequenceBase;
      
      _sequenceWrong++;
      _sequenceCorrect = 0;

      return AdjustScore();
    }

    private int AdjustScore()
    {
      var lostPoints = 0;
      // With grace 1 and factor 0.5, the first wrong answer costs nothing; a second one with score
      // 75 loses Ceiling(37.5) = 38.
      if (_sequenceWrong > PointLossGrace)
      {
        lostPoints = (int) Math.Ceiling(_currentScore*PointLossFactor);
        _currentScore -= lostPoints;
      }

      // Returned as a negative number (or 0) so callers get the score change.
      return -lostPoints;
    }

    public int GameId { get; set; }

    public bool EndGame()
    {
      // Returns false without saving while time remains, so the game goes on.
      if (!_timeTaker.TimeIsUp())
        return false;

      var settings = IsolatedStorageSettings.ApplicationSettings;
      // Sets a stored high score of 0 for a new key, so the cast below always finds an int.
      if (!settings.Contains(HighScoreKey))
        settings[HighScoreKey] = 0;

      var currentHigh = (int) settings[HighScoreKey];
      if (_currentScore > currentHigh)
        settings[HighScoreKey] = _currentScore;

      return true;
    }
  }
}
