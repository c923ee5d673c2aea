/*
 * A plain data holder for one built task: its text, answer options and correct answer.
 */
using System.Collections.Generic;

namespace MathTables.Model
{
    public class LiveTask : MathTask
    {
        public IEnumerable<ResultOption> ResultOptions { get; set; }
        public string Task { get; set; }

        public ResultOption CorrectResult { get; set; }
    }
}
