using System;
using System.Collections.Generic;

namespace ElectronicJournalView
{
    /// <summary>
    /// This type is a factory for <see cref="DateTimeObject"/> types.
    /// It creates the matching <see cref="DateTimeObject"/> derived type
    /// for every supported value type.
    /// </summary>
    class DateTimeObjectFactory
    {
        /// <summary>
        /// Each entry builds the derived type for one exact runtime type of the value.
        /// </summary>
        private delegate DateTimeObject specialDateTimeObjectFactory(Object param);

        private static Dictionary<Type, specialDateTimeObjectFactory> factoryMapper;

        /// <summary>
        /// Default constructor.
        /// </summary>
        static DateTimeObjectFactory() 
        {
            // Filled once by the static constructor and only read after that, so lookups need no
            // locking.
            factoryMapper = new Dictionary<Type, specialDateTimeObjectFactory>();

            // Add delegates for every <see cref="DateTimeObject"/> derived type.

            factoryMapper.Add(typeof(DateTime),
                delegate(Object param)
                {
                    return new AbsoluteDateTimeObject((DateTime)param);
                });

            // HourOfDay and Month are types of this program, not .NET ones; DayOfWeek is
            // System.DayOfWeek.
            factoryMapper.Add(typeof(HourOfDay),
                delegate(Object param)
                {
                    return new HourOfDayDateTimeObject((HourOfDay)param);
                });

            factoryMapper.Add(typeof(DayOfWeek),
                delegate(Object param)
                {
                    return new DayOfWeekDateTimeObject((DayOfWeek)param);
                });

            factoryMapper.Add(typeof(Month),
                delegate(Object param)
                {
                    return new MonthOfYearDateTimeObject((Month)param);
                });
        }

        /// <summary>
        /// Function to create a <see cref="DateTimeObject"/> per object.
        /// </summary>
        /// <param name="param">The argument object to <see cref="DateTimeObject"/>.</param>
        /// <returns>
        /// A new <see cref="DateTimeObject"/> matching the type of the argument.
        /// </returns>
        public static DateTimeObject createNewDateTimeObject(Object param)
        {
            // The lookup uses the exact runtime type. A null param throws NullReferenceException
            // and an unmapped type throws KeyNotFoundException.
            return factoryMapper[(param.GetType())](param);
        }
    }
}
