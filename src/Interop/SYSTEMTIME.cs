/*
 * Mirrors the Win32 SYSTEMTIME breakdown. The field order, with DayOfWeek before Day, must match
 * the native layout.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Security;

    public struct SYSTEMTIME
    {
        public ushort Year;
        public ushort Month;
        public ushort DayOfWeek;
        public ushort Day;
        public ushort Hour;
        public ushort Minute;
        public ushort Second;
        public ushort Milliseconds;
    }
}
