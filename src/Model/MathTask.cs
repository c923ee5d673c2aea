/*
 * One question: its display text, the answer options offered and which option is correct.
 */
using System.Collections.Generic;

namespace MathTables.Model
{
    public interface MathTask
    {
        IEnumerable<ResultOption> ResultOptions { get; }
        string Task { get; }
        ResultOption CorrectResult { get; }
    }
}
