/*
 * An answer choice that can be compared with other choices and supplies its display text.
 */
namespace MathTables.Model
{
    public interface ResultOption
    {
        bool Equals(ResultOption resultOption);
        string DisplayString { get; }
    }
}
