/*
 * Plain hours, minutes and seconds of a remaining time.
 */
namespace Dordevel.Time_Management.Core
{
    public struct TimeLeft
    {
        public int Hours;
        public int Minutes;
        public int Seconds;
    }
}
