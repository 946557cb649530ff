/*
 * Holds a year count and a month count, neither checked nor normalized.
 */
namespace BRAVEDOR.Common
{
    public struct YearMonthDuration
    {
        public int Years;
        public int Months;

        public YearMonthDuration(int years, int months)
        {
            Years = years;
            Months = months;
        }
    }
}
