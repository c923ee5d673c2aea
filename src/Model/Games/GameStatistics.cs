/*
 * Read-only summary of a game's results: task count, accuracy, longest streak and points.
 */
namespace MathTables.Model.Games
{
    public interface GameStatistics
    {
        int TotalTasks { get; }
        double PercentCorrect { get; }
        int LongestCorrectSequence { get; }
        int TotalPoints { get; }
        int TotalPointsWon { get; }
    }
}
