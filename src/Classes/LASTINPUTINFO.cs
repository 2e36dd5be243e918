/*
 * Matches the Win32 LASTINPUTINFO layout: the structure size, then the tick count of the last
 * input.
 */
namespace Salary.Classes
{
    internal struct LASTINPUTINFO
    {
        public uint cbSize;

        public uint dwTime;
    }
}
