/*
 * Exception for a scheduling conflict, built from two Schedule values or two DateTime values; both
 * constructors call the parameterless base constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation
{
    public class ScheduleConflictException : ApplicationException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScheduleConflictException(Schedule existing, Schedule wanted)
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScheduleConflictException(DateTime existing, DateTime wanted)
            : base()
        {
        }
    }
}
