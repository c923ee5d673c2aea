/*
 * A placeholder answer that shows as blank text and never equals any other option.
 */
namespace MathTables.Model
{
    public class EmptyResultOption : ResultOption
    {
        public bool Equals(ResultOption resultOption)
        {
            return false;
        }

        public string DisplayString
        {
            get { return ""; }
        }
    }
}
