/*
 * MyAge keeps a date of birth together with two ages measured against today: age at last birthday
 * and age to the nearest birthday. PersonAge supplies the static arithmetic, and each of its
 * overloads without a second date uses DateTime.Today. Changed(DateTime) takes a birth date and
 * derives both ages. Changed(int) takes an age last birthday and keeps or derives a birth date.
 * Both Changed overloads return true only when the date or either age differs from the stored
 * values.
 */
using System;

namespace Library
{
    public class MyAge
    {
        public bool HasDOB;
        public DateTime DOB;
        public int AgeLast;
        public int AgeNearest;
        /// <summary>
        /// Both Changed overloads set Valid to true. HasDOB is true when a birth date was supplied
        /// and false when it was derived from an age.
        /// </summary>
        public bool Valid;

        public MyAge()
        {
            Reset();
        }

        public void Reset()
        {
            HasDOB = false;
            // After Reset, DOB equals today, which gives age 0. So Changed(0) keeps today as DOB.
            DOB = DateTime.Today;
            AgeLast = 0;
            AgeNearest = 0;
            Valid = false;
        }

        public bool Changed(DateTime d)
        {
            HasDOB = true;
            Valid = true;
            bool changed = false;
            DateTime today = DateTime.Today;
            // strip off any time portion ( should already be zero )
            DateTime dByDate = d.Date;
            // check if ages need recalculating
            int newAgeLast = PersonAge.CalcAgeLast(dByDate, today);
            int newAgeNearest = PersonAge.CalcAgeNearest(dByDate, today);
            if ((this.DOB != dByDate) || (this.AgeLast != newAgeLast) || (this.AgeNearest != newAgeNearest))
            {
                this.DOB = dByDate;
                this.AgeLast = newAgeLast;
                this.AgeNearest = newAgeNearest;
                changed = true;
            }
            return changed;
        }

        public bool Changed(int a)
        {
            HasDOB = false;
            Valid = true;
            bool changed = false;
            DateTime today = DateTime.Today;
            DateTime possibleDOB = DOB;
            // is DOB correct, if not recalculate
            if (PersonAge.CalcAgeLast(possibleDOB, today) != a)
            {
                possibleDOB = PersonAge.CalcDateOfBirth(a, today);
            }
            int newAgeNearest = PersonAge.CalcAgeNearest(possibleDOB, today);
            // check if date of birth or ages need recalculating
            if ((this.DOB != possibleDOB) || (this.AgeLast != a) || (this.AgeNearest != newAgeNearest))
            {
                this.DOB = possibleDOB;
                this.AgeLast = a;
                this.AgeNearest = newAgeNearest;
                changed = true;
            }
            return changed;
        }
    }

    public class PersonAge
    {
        public static int CalcAgeLast(DateTime dob)
        {
            return CalcAgeLast(dob, DateTime.Today);
        }

        public static int CalcAgeLast(DateTime dob, DateTime dop)
        {
            int age = 0;
            // A dob on or after dop leaves age 0, so same-day and future births count as 0.
            if (dob < dop)
            {
                age = dop.Year - dob.Year;
                // Subtract one when the birthday has not yet come in dop's year. For example, born
                // month 8 day 20 and measured on month 8 day 19, a year difference of 40 gives 39.
                if ((dop.Month < dob.Month) || ((dop.Month == dob.Month) && dop.Day < dob.Day))
                {
                    age -= 1;
                }
            }
            return age;
        }

        public static int CalcAgeNearest(DateTime dob)
        {
            return CalcAgeNearest(dob, DateTime.Today);
        }

        public static int CalcAgeNearest(DateTime dob, DateTime dop)
        {
            // the extra 6 months is when rounding up
            int age = 0;
            if (dob < dop)
            {
                age = dop.Year - dob.Year;
                // The rounding boundary is the same day six months past the birthday. For example,
                // born month 10 day 15 and measured on month 4 day 14, 4+6 equals 10 with an
                // earlier day, so a difference of 40 drops to 39.
                if ((dop.Month + 6 < dob.Month) || ((dop.Month + 6 == dob.Month) && dop.Day < dob.Day))
                {
                    age -= 1;
                }
                // For example, born month 3 and measured on month 9 on the same or a later day, a
                // difference of 40 rounds up to 41.
                if ((dop.Month > dob.Month + 6) || ((dop.Month == dob.Month + 6) && dop.Day >= dob.Day))
                {
                    age += 1;
                }
            }
            return age;
        }

        public static DateTime CalcDateOfBirth(int age)
        {
            return CalcDateOfBirth(age, DateTime.Today);
        }

        public static DateTime CalcDateOfBirth(int age, DateTime dop)
        {
            // AddYears moves a 29 February result to 28 February in a non-leap year.
            return dop.AddYears(-age);
        }

        public static DateTime GetLastBirthday(DateTime dob)
        {
            return GetLastBirthday(dob, DateTime.Today);
        }

        public static DateTime GetLastBirthday(DateTime dob, DateTime dop)
        {
            DateTime lastBirthday = dob.Date.AddYears(dop.Year - dob.Year);
            // A birthday falling after dop in its own year means the last one was a year earlier.
            if (lastBirthday > dop)
            {
                lastBirthday = dob.Date.AddYears(dop.Year - dob.Year - 1);
            }

            return lastBirthday;
        }

        public static DateTime GetNextBirthday(DateTime dob)
        {
            return GetNextBirthday(dob, DateTime.Today);
        }

        public static DateTime GetNextBirthday(DateTime dob, DateTime dop)
        {
            DateTime nextBirthday = dob.Date.AddYears(dop.Year - dob.Year);
            // A birthday falling on dop counts as the last birthday, so the next one is a year
            // later.
            if (nextBirthday <= dop)
            {
                nextBirthday = dob.Date.AddYears(dop.Year - dob.Year + 1);
            }

            return nextBirthday;
        }
    }
}
