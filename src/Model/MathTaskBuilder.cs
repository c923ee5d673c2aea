/*
 * Factory contract whose Build method produces a MathTask to present to the player.
 */
namespace MathTables.Model
{
    public interface MathTaskBuilder
    {
        MathTask Build();
    }
}
