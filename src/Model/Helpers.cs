namespace MathTables.Model
{
  using System;

  public static class Helpers
  {
    public static readonly Random Random = new Random();

    public static T[] Shuffle<T>(T[] array)
    {
      for (int i = array.Length; i > 1; i--)
      {
        int randomResultVariationType = Random.Next(i);
        T swap = array[randomResultVariationType];
        array[randomResultVariationType] = array[i - 1];
        array[i - 1] = swap;
      }

      return array;
    }
  }
}
