/*
 * Arithmetic operations a task can use, plus All as a separate choice.
 */
namespace MathTables.Model
{
    public enum TaskType
    {
        Addition,
        Subtraction,
        Multiplication,
        Division,
        All,
    }
}
