using System;

namespace MathTables.Example
{
    // Starts MathTables as the phone would and reads taps from standard input:
    // a number taps that control, "back" is the back key, the end of input ends the app.
    public static class Program
    {
        public static void Main()
        {
            var phone = new Phone();
            Console.WriteLine(phone.Show());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                int number;
                if (line == "back")
                {
                    if (!phone.Back())
                        return;
                }
                else if (!int.TryParse(line, out number) || !phone.Tap(number))
                {
                    Console.WriteLine("Tap a number that the page shows, or type back.");
                    continue;
                }
                Console.WriteLine("-- " + line);
                Console.WriteLine(phone.Show());
            }
        }
    }
}
