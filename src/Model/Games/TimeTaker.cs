/*
 * Runs a fixed 150-second countdown that starts when the instance is created, and formats the
 * whole seconds remaining for display.
 */
namespace MathTables.Model.Games
{
  using System;

  public class TimeTaker
  {
    private const int Seconds = 150;
    private readonly DateTime _endTime = DateTime.Now.AddSeconds(Seconds);

    public bool TimeIsUp()
    {
      return _endTime < DateTime.Now;
    }

    private TimeSpan TimeLeft()
    {
      return _endTime - DateTime.Now;
    }

    public string TimeRemaining
    {
      get
      {
        if (TimeIsUp()) return "Ending!";
        return String.Format("{0}/{1}", SecondsLeft(), Seconds);
      }
    }

    private int SecondsLeft()
    {
      // Adding 0.5 before truncating rounds to the nearest second, so 12.6 seconds shows as 13.
      return (int)(TimeLeft().TotalSeconds + 0.5);
    }
  }
}
