/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace MathTables.Model.DataAccess
{
  public class AwsExchange
  {
    public AwsExchange()
    {
    }
  }
}
