/*
 * One time interval that the CalculateOutWork overloads clip against a start–finish window.
 */
using System;

namespace Salary.Models
{
    public class WorkHour
    {
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
    }
}
