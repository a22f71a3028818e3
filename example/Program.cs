/*
 * Feeds each command-line argument to one shared MyAge, so later arguments see earlier state, and
 * prints whether it changed plus the resulting birth date, ages and birthdays.
 */
using System;
using System.Globalization;
using Library;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            MyAge myAge = new MyAge();
            foreach (string arg in args)
            {
                int age;
                // Integers are ages; anything else must be yyyy-MM-dd or ParseExact throws.
                bool changed = int.TryParse(arg, out age)
                    ? myAge.Changed(age)
                    : myAge.Changed(DateTime.ParseExact(arg, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                Console.WriteLine("{0}: changed {1}, DOB {2:yyyy-MM-dd}, AgeLast {3}, AgeNearest {4}, last birthday {5:yyyy-MM-dd}, next birthday {6:yyyy-MM-dd}",
                    arg, changed, myAge.DOB, myAge.AgeLast, myAge.AgeNearest,
                    PersonAge.GetLastBirthday(myAge.DOB), PersonAge.GetNextBirthday(myAge.DOB));
            }
        }
    }
}
