/*
 * xUnit facts fixing the expected results of the PersonAge date helpers and the stateful MyAge
 * wrapper. Overloads without a reference date are checked against DateTime.Today. MyAge facts
 * chain calls on one instance, so each assertion depends on the calls before it.
 */
using System;
using Library;
using Xunit;

namespace Library.Tests
{
    public class PersonAgeTests
    {
        /// <summary>
        /// An October birthday, so nearby reference dates test when the age ticks over.
        /// </summary>
        private static readonly DateTime Born = new DateTime(1980, 10, 15);

        [Fact]
        public void AgeLastBirthday()
        {
            Assert.Equal(39, PersonAge.CalcAgeLast(Born, new DateTime(2020, 10, 14)));
            Assert.Equal(40, PersonAge.CalcAgeLast(Born, new DateTime(2020, 10, 15)));
            Assert.Equal(0, PersonAge.CalcAgeLast(Born, Born));
            // Without a reference date the age is taken against today.
            Assert.Equal(30, PersonAge.CalcAgeLast(DateTime.Today.AddYears(-30)));
        }

        [Fact]
        public void AgeNearestBirthday()
        {
            Assert.Equal(39, PersonAge.CalcAgeNearest(Born, new DateTime(2020, 4, 1)));
            // Exactly six months after the birthday to the day (Apr 15 for Oct 15, Aug 10 for Feb
            // 10) rounds up to the next age; the day before does not.
            Assert.Equal(40, PersonAge.CalcAgeNearest(Born, new DateTime(2020, 4, 15)));
            DateTime february = new DateTime(1980, 2, 10);
            Assert.Equal(40, PersonAge.CalcAgeNearest(february, new DateTime(2020, 8, 9)));
            Assert.Equal(41, PersonAge.CalcAgeNearest(february, new DateTime(2020, 8, 10)));
        }

        [Fact]
        public void DateOfBirthFromAge()
        {
            Assert.Equal(new DateTime(1980, 4, 1), PersonAge.CalcDateOfBirth(40, new DateTime(2020, 4, 1)));
            Assert.Equal(DateTime.Today.AddYears(-40), PersonAge.CalcDateOfBirth(40));
        }

        [Fact]
        public void LastAndNextBirthday()
        {
            DateTime day = new DateTime(2020, 10, 14);
            Assert.Equal(new DateTime(2019, 10, 15), PersonAge.GetLastBirthday(Born, day));
            Assert.Equal(new DateTime(2020, 10, 15), PersonAge.GetNextBirthday(Born, day));
            day = new DateTime(2020, 10, 15);
            Assert.Equal(new DateTime(2020, 10, 15), PersonAge.GetLastBirthday(Born, day));
            Assert.Equal(new DateTime(2021, 10, 15), PersonAge.GetNextBirthday(Born, day));
            day = new DateTime(2020, 12, 1);
            Assert.Equal(new DateTime(2020, 10, 15), PersonAge.GetLastBirthday(Born, day));
            Assert.Equal(new DateTime(2021, 10, 15), PersonAge.GetNextBirthday(Born, day));
            DateTime leap = new DateTime(2000, 2, 29);
            day = new DateTime(2021, 3, 1);
            // A Feb 29 birthday falls on Feb 28 in a non-leap year, for both the last and the next
            // birthday.
            Assert.Equal(new DateTime(2021, 2, 28), PersonAge.GetLastBirthday(leap, day));
            Assert.Equal(new DateTime(2022, 2, 28), PersonAge.GetNextBirthday(leap, day));
        }

        [Fact]
        public void MyAgeFromDateOfBirth()
        {
            MyAge myAge = new MyAge();
            // The 13:00 time part is dropped, so DOB equals the bare date.
            Assert.True(myAge.Changed(Born.AddHours(13)));
            Assert.True(myAge.HasDOB && myAge.Valid);
            Assert.Equal(Born, myAge.DOB);
            Assert.Equal(PersonAge.CalcAgeLast(Born, DateTime.Today), myAge.AgeLast);
            Assert.Equal(PersonAge.CalcAgeNearest(Born, DateTime.Today), myAge.AgeNearest);
            Assert.False(myAge.Changed(Born));
        }

        [Fact]
        public void MyAgeFromAge()
        {
            MyAge myAge = new MyAge();
            myAge.Changed(Born);
            int ageLast = PersonAge.CalcAgeLast(Born);
            // Giving the age the stored DOB already implies keeps that DOB instead of recomputing
            // it.
            myAge.Changed(ageLast);
            Assert.Equal(Born, myAge.DOB);
            // A different age replaces the DOB with today minus that many years and clears HasDOB
            // while staying Valid.
            Assert.True(myAge.Changed(30));
            Assert.Equal(DateTime.Today.AddYears(-30), myAge.DOB);
            Assert.Equal(30, myAge.AgeLast);
            Assert.Equal(30, myAge.AgeNearest);
            Assert.True(!myAge.HasDOB && myAge.Valid);
            Assert.False(myAge.Changed(30));
            // Born 40 years 7 months ago: AgeLast is already 40, so Changed(40) reports nothing,
            // yet AgeNearest rounds up to 41.
            myAge.Changed(DateTime.Today.AddMonths(-7).AddYears(-40));
            Assert.False(myAge.Changed(40));
            Assert.Equal(41, myAge.AgeNearest);
        }

        [Fact]
        public void MyAgeReset()
        {
            MyAge myAge = new MyAge();
            myAge.Changed(Born);
            // Reset clears both flags, leaves DOB reading as today and zeroes both ages.
            myAge.Reset();
            Assert.False(myAge.HasDOB || myAge.Valid);
            Assert.Equal(DateTime.Today, myAge.DOB);
            Assert.Equal(0, myAge.AgeLast);
            Assert.Equal(0, myAge.AgeNearest);
        }
    }
}
