/*
 * Turns a mode name into a configured game, giving null for an unknown name.
 */
namespace MathTables.Model.Games
{
  public class GameBuilder
  {
    public Game BuildFor(string parameter)
    {
      if (parameter == "FreePlay")
        return BuildFreePlayGame("LowIncrementHighScore", 0.5d, 1, 50, 10, 1);

      if(parameter == "GeniusPlay")
        return BuildFreePlayGame("HighIncrementHighScore", 1, 0, 100, 20, 2);
      
      if(parameter == "SprintPlay")
        return new SprintGame() {GameId=3};

      return null;
    }

    private static Game BuildFreePlayGame(string highScoreKey, double pointLossFactor, int pointLossGrace, int sequenceBase,
                                          int sequenceIncrement, int gameId)
    {
      return new FreePlayGame
               {
                 HighScoreKey = highScoreKey,
                 PointLossFactor = pointLossFactor,
                 PointLossGrace = pointLossGrace,
                 SequenceBase = sequenceBase,
                 SequenceIncrement = sequenceIncrement,
                 GameId = gameId
               };
    }
  }
}
