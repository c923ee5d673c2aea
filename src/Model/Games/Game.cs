/*
 * Contract for a game session: start it, report each answer as correct or incorrect, then end it.
 */
namespace MathTables.Model.Games
{
    public interface Game
    {
        string CurrentScore { get; }
        string LastResult { get; }
        string TimeRemaining { get; }
        string Status { get; }
        int GameId { get; set; }

        bool StartGame();
        int AnswerCorrect();
        int AnswerIncorrect();
        bool EndGame();
    }
}
