/*
 * Holds one shared Random and an in-place Fisher–Yates shuffle that returns the same array it was
 * given.
 */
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
        // Swaps a random slot from the first i elements into position i - 1.
        int randomIndex = Random.Next(i);
        T swap = array[randomIndex];
        array[randomIndex] = array[i - 1];
        array[i - 1] = swap;
      }

      return array;
    }
  }
}
