using QTranslator;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace ElectronicJournalView
{
    /**
     * This class provides static methods to both forms for the statistics,
     * the LevelOverview and the LevelTraceForm. Both forms need to map
     * DateTime to a TimeAxis.
     */
    class StatisticsHelper
    {

        /**
         * This method takes a timestamp and a specific timeAxis.
         * It returns a mapped DateTime depending on the given timeAxis.
         * The timestamp and the timeAxis must both be of the same type
         * DateTime or both of the type string.
         */
        public static DateTimeObject mapDateTimeToCustomTimeAxis(DateTimeObject timestamp, TimeAxis timeAxis)
        {
            // Mapping needs at least one axis point to fall back on.
            if (timeAxis.TimeAxisDateTime.Count < 1)
                throw new StatisticsHelperException("Unable to map timestamp to time axis. Reason: Time axis is empty!");
            // Absolute and relative timestamps cannot be compared, so the axis and the timestamp
            // must hold the same inner type.
            if (!timeAxis.TimeAxisDateTime[0].TypeInside.Equals(timestamp.TypeInside))
                throw new StatisticsHelperException("Unable to map timestamp to time axis, because time axis does not have the same type the timestamp has."
                    + " The time axis contains the type '" + timeAxis.TimeAxisDateTime[0].TypeInside.ToString() + "', the timestamp contains the type '"
                    + timestamp.TypeInside.ToString() + "'.");

            // Shifting back by half a step and then taking the first axis point at or after the
            // result rounds to the nearest point. On a DAY axis of midnights, 2014-01-02 13:00
            // shifts to 01:00 and maps to 2014-01-03 00:00. 2014-01-02 11:00 shifts to 2014-01-01
            // 23:00 and maps to 2014-01-02 00:00.
            if (timeAxis.TimeAxisDateTime[0] is AbsoluteDateTimeObject)
            {
                //whether iterating over a DateTime-TimeAxis
                DateTime timestampDateTime = timestamp.getValue<DateTime>();
                //shift the timestamp back by half a time period
                switch (timeAxis.TimeIndex)
                {
                    case TimeIndex.HOUR:
                        timestampDateTime = timestampDateTime.AddMinutes(-30);
                        break;
                    case TimeIndex.DAY:
                        timestampDateTime = timestampDateTime.AddHours(-12);
                        break;
                    // A week shift is 3.5 days, half of the 7-day step in nextDateTimeStep.
                    case TimeIndex.WEEK:
                        timestampDateTime = timestampDateTime.AddDays(-3);
                        timestampDateTime = timestampDateTime.AddHours(-12);
                        break;
                    // A month shift is 15.5 days, roughly half a month, because months vary in
                    // length.
                    case TimeIndex.MONTH:
                        timestampDateTime = timestampDateTime.AddDays(-15);
                        timestampDateTime = timestampDateTime.AddHours(-12);
                        break;
                    case TimeIndex.YEAR:
                        timestampDateTime = timestampDateTime.AddMonths(-6);
                        break;
                    // Half a second matches the one-second step that nextDateTimeStep uses for
                    // other indices.
                    default:
                        timestampDateTime = timestampDateTime.AddMilliseconds(-500);
                        break;
                }
                // A timestamp before the first point maps to the first point. One after the last
                // point falls through the loop and maps to the last point.
                DateTime previousTimeAxisDateTime = timeAxis.TimeAxisDateTime[0].getValue<DateTime>();
                foreach (DateTimeObject currentTimeAxisDateTimeObject in timeAxis.TimeAxisDateTime)
                {
                    DateTime currentTimeAxisDateTime = currentTimeAxisDateTimeObject.getValue<DateTime>();
                    previousTimeAxisDateTime = currentTimeAxisDateTime;
                    if (timestampDateTime.CompareTo(currentTimeAxisDateTime) <= 0)
                        return DateTimeObjectFactory.createNewDateTimeObject(currentTimeAxisDateTime);
                }
                return DateTimeObjectFactory.createNewDateTimeObject(previousTimeAxisDateTime);
            }
            else if (timeAxis.TimeAxisDateTime[0] is RelativeDateTimeObject)
            {
                //whether iterating over a String-TimeAxis
                Object previousTimestamp = timeAxis.TimeAxisDateTime[0].getValue<Object>();
                // Relative values are not shifted; each timestamp maps to the first axis value
                // equal to or after it, or to the last value.
                foreach (DateTimeObject timeAxisDateTimeObject in timeAxis.TimeAxisDateTime)
                {
                    Object timeAxisTimestamp = timeAxisDateTimeObject.getValue<Object>();
                    previousTimestamp = timeAxisTimestamp;

                    if (timeAxisDateTimeObject.isAfter(timestamp) || timeAxisDateTimeObject.Equals(timestamp))
                        return DateTimeObjectFactory.createNewDateTimeObject(timeAxisTimestamp);
                }
                return DateTimeObjectFactory.createNewDateTimeObject(previousTimestamp);
            }
            else
                throw new StatisticsHelperException("Unable to map timestamp to time axis. Reason: Unknown time axis type '"
                         + timeAxis.TimeAxisDateTime[0].TypeInside.ToString() + "'!");
        }

        /**
         * This method takes the timeIndexComboBox of the LevelOverview and the LevelTraceForm
         * and the timeIndex which the calculations for the diagram should be based on.
         * It returns a Map with all options for the comboBox and the TimeIndexes associated
         * with the options.
         */
        public static Dictionary<String, TimeIndex> initTimeIndexComboBox(ComboBox timeIndexComboBox, TimeIndex timeIndex)
        {
            List<String> timeIndexComboBoxValues = new List<String>();
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.hour)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.day)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.week)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.month)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.year)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.hourOfDay)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.dayOfWeek)));
            timeIndexComboBoxValues.Add(Translator.get((Trans.TX.monthOfYear)));
            Dictionary<String, TimeIndex> timeIndexComboBoxMapper = new Dictionary<String, TimeIndex>();
            // The keys are translated texts. If two translations were identical, Dictionary.Add
            // would throw ArgumentException.
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[0], TimeIndex.HOUR);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[1], TimeIndex.DAY);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[2], TimeIndex.WEEK);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[3], TimeIndex.MONTH);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[4], TimeIndex.YEAR);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[5], TimeIndex.HOUR_OF_DAY);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[6], TimeIndex.DAY_OF_WEEK);
            timeIndexComboBoxMapper.Add(timeIndexComboBoxValues[7], TimeIndex.MONTH_OF_YEAR);
            // The data source is set before the selection so that SelectedItem can match an item
            // in the list.
            timeIndexComboBox.DataSource = timeIndexComboBoxValues;
            updateTimeIndexComboBoxWithTimeIndex(timeIndexComboBox, timeIndex, timeIndexComboBoxMapper);
            return timeIndexComboBoxMapper;
        }

        /**
         * This method takes the timeIndexComboBox of the LevelOverview and the LevelTraceForm,
         * the timeIndex which should be used to update the comboBox and the Map with the
         * TimeIndexes and their assigned options for the comboBox.
         * It updates the comboBox value to the given timeIndex based on the given Map.
         */
        public static void updateTimeIndexComboBoxWithTimeIndex(ComboBox timeIndexComboBox, TimeIndex timeIndex, Dictionary<String, TimeIndex> timeIndexComboBoxMapper)
        {
            if (timeIndexComboBox != null && timeIndexComboBoxMapper != null)
            {
                // If no key maps to the given index, the current selection is left unchanged.
                foreach (String key in timeIndexComboBoxMapper.Keys)
                {
                    if (timeIndexComboBoxMapper[key] == timeIndex)
                    {
                        timeIndexComboBox.SelectedItem = key;
                        break;
                    }
                    else
                        continue;
                }
            }
        }

        /**
         * This method takes a minimum timestamp and a maximum timestamp and tries to
         * guess the "best" timeIndex.
         */
        public static TimeIndex makeAGoodGuessToInitTheTimeIndex(DateTime minimumTimestamp, DateTime maximumTimestamp)
        {
            // The thresholds keep the number of axis points roughly in the twenties. For example,
            // 21 days give 22 day points, 124 days give about 18 week points and 730 days give
            // about 24 month points.
            TimeSpan difference = maximumTimestamp - minimumTimestamp;
            // A zero span means a single timestamp, so the coarsest index is used. A negative span
            // has TotalDays at most 1 and yields HOUR.
            if (difference == TimeSpan.Zero)
                return TimeIndex.YEAR;
            else if (difference.TotalDays <= 1)
                return TimeIndex.HOUR;
            else if (difference.TotalDays <= 21)
                return TimeIndex.DAY;
            else if (difference.TotalDays <= 124)
                return TimeIndex.WEEK;
            else if (difference.TotalDays <= 730)
                return TimeIndex.MONTH;
            else
                return TimeIndex.YEAR;
        }

        /**
         * This method takes the diagramTypeComboBox of the LevelOverview and the LevelTraceForm
         * and the diagramType (BAR or LINE).
         * It returns a Map with all options for the comboBox and the BarOrLine instances associated
         * with the options.
         */
        public static Dictionary<String, BarOrLine> initDiagramTypeComboBox(ComboBox diagramTypeComboBox, BarOrLine diagramType)
        {
            List<String> diagramTypeComboBoxValues = new List<String>();
            diagramTypeComboBoxValues.Add(Translator.get((Trans.TX.barDiagram)));
            diagramTypeComboBoxValues.Add(Translator.get((Trans.TX.lineDiagram)));
            Dictionary<String, BarOrLine> diagramTypeComboBoxMapper = new Dictionary<String, BarOrLine>();
            // The keys are translated texts, so equal translations of the two entries would make
            // Add throw.
            diagramTypeComboBoxMapper.Add(diagramTypeComboBoxValues[0], BarOrLine.BAR);
            diagramTypeComboBoxMapper.Add(diagramTypeComboBoxValues[1], BarOrLine.LINE);
            diagramTypeComboBox.DataSource = diagramTypeComboBoxValues;
            updateDiagramTypeComboBoxWithDiagramType(diagramTypeComboBox, diagramType, diagramTypeComboBoxMapper);
            return diagramTypeComboBoxMapper;
        }

        /**
         * This method takes the diagramTypeComboBox of the LevelOverview and the LevelTraceForm,
         * the diagramType (BAR or LINE) which should be used to update the comboBox and the
         * Map with the BarOrLine instances and their assigned options for the comboBox.
         * It updates the comboBox value to the given diagramType based on the given Map.
         */
        public static void updateDiagramTypeComboBoxWithDiagramType(ComboBox diagramTypeComboBox, BarOrLine diagramType, Dictionary<String, BarOrLine> diagramTypeComboBoxMapper)
        {
            if (diagramTypeComboBox != null && diagramTypeComboBoxMapper != null)
            {
                foreach (String key in diagramTypeComboBoxMapper.Keys)
                {
                    if (diagramTypeComboBoxMapper[key] == diagramType)
                    {
                        diagramTypeComboBox.SelectedItem = key;
                        break;
                    }
                    else
                        continue;
                }
            }
        }

        /* ---------- public subclasses ---------- */

        /**
         * This subclass provides a custom Exception for StatisticsHelper.
         */
        [Serializable()]
        public class StatisticsHelperException : Exception
        {
            public StatisticsHelperException(String message)
                : base(message)
            {
            }
        }

        /**
         * This subclass represents the timeAxis and provides a constructor
         * and getter-methods to generate the timeAxis when initializing.
         */
        public class TimeAxis
        {

            private TimeIndex timeIndex;
            private readonly List<DateTimeObject> timeAxisDateTime = new List<DateTimeObject>();
            private readonly List<String> timeAxisString = new List<String>();

            /**
             * If the timeAxis is DateTime-based, then the minTime and maxTime must be the same type.
             * The timeAxis is then built by minTime + 1 timeIndex to maxTime,
             * e.g. minTime = 01.01.2014; maxTime = 03.01.2014; timeIndex = TimeIndex.DAY
             *              --> timeAxis = {01.01.2014; 02.01.2014; 03.01.2014}
             *
             * If the timeAxis is String-based, then the minTime must be smaller than the maxTime.
             * The timeAxis is then built by [minTime, maxTime] and the timeIndex is ignored,
             * e.g. minTime = "Monday"; maxTime = "Wednesday"; timeIndex = TimeIndex.DAY
             *              --> timeAxis = {"Monday", "Tuesday", "Wednesday"}
             */
            public TimeAxis(DateTimeObject minTime, DateTimeObject maxTime, TimeIndex timeIndex)
            {
                this.timeIndex = timeIndex;

                if (!minTime.TypeInside.Equals(maxTime.TypeInside))
                    throw new TimeAxisException("Min time type '" + minTime.TypeInside + "' is not equal to max time type '" + maxTime.TypeInside + "'.");

                // Absolute times combine only with calendar indices. NO_INDEX steps by one second
                // through the default branch of nextDateTimeStep.
                if (minTime is AbsoluteDateTimeObject && (timeIndex == TimeIndex.HOUR
                        || timeIndex == TimeIndex.DAY
                        || timeIndex == TimeIndex.WEEK
                        || timeIndex == TimeIndex.MONTH
                        || timeIndex == TimeIndex.YEAR
                        || timeIndex == TimeIndex.NO_INDEX))
                {
                    DateTime currentStep = minTime.getValue<DateTime>();
                    // maxTime is included. A minTime after maxTime produces an empty axis, which
                    // mapDateTimeToCustomTimeAxis later rejects.
                    while (maxTime.getValue<DateTime>().CompareTo(currentStep) >= 0)
                    {
                        timeAxisDateTime.Add(DateTimeObjectFactory.createNewDateTimeObject(currentStep));
                        timeAxisString.Add(dateTimeToString(currentStep, timeIndex));
                        currentStep = nextDateTimeStep(currentStep, timeIndex);
                    }
                }
                else if (minTime is RelativeDateTimeObject && (timeIndex == TimeIndex.HOUR_OF_DAY
                        || timeIndex == TimeIndex.DAY_OF_WEEK
                        || timeIndex == TimeIndex.MONTH_OF_YEAR))
                {
                    // Relative steps are compared by equality, so maxTime is included and the axis
                    // holds at least minTime.
                    DateTimeObject currentStep = minTime;
                    while (true)
                    {
                        timeAxisDateTime.Add(DateTimeObjectFactory.createNewDateTimeObject(currentStep.getValue<Object>()));
                        // Relative axis labels use the object's own ToString and are not
                        // translated.
                        timeAxisString.Add(currentStep.ToString());
                        if (currentStep.Equals(maxTime))
                            break;
                        currentStep = currentStep.increasedByOneValue();
                    }
                }
                else
                    throw new TimeAxisException("Illegal combination of DateTimeObjectType ('" + minTime.TypeInside.ToString() +
                            "') and timeIndex ('" + timeIndex.ToString() + "').");
            }

            public List<DateTimeObject> TimeAxisDateTime
            {
                get
                {
                    return timeAxisDateTime;
                }
            }

            public List<String> TimeAxisString
            {
                get
                {
                    return timeAxisString;
                }
            }

            public TimeIndex TimeIndex
            {
                get
                {
                    return timeIndex;
                }
            }

            /* ---------- public subclasses ---------- */

            /**
             * This subclass provides a custom Exception for TimeAxis.
             */
            [Serializable()]
            public class TimeAxisException : Exception
            {
                public TimeAxisException(String message)
                    : base(message)
                {
                }
            }

            /* ---------- private methods ---------- */

            private static DateTime nextDateTimeStep(DateTime currentStep, TimeIndex timeIndex)
            {
                DateTime newDateTime;
                switch (timeIndex)
                {
                    case TimeIndex.HOUR:
                        newDateTime = currentStep.AddHours(1);
                        break;
                    case TimeIndex.DAY:
                        newDateTime = currentStep.AddDays(1);
                        break;
                    case TimeIndex.WEEK:
                        newDateTime = currentStep.AddDays(7);
                        break;
                    case TimeIndex.MONTH:
                        newDateTime = currentStep.AddMonths(1);
                        break;
                    case TimeIndex.YEAR:
                        newDateTime = currentStep.AddYears(1);
                        break;
                    default:
                        newDateTime = currentStep.AddSeconds(1);
                        break;
                }
                return newDateTime;
            }

            private static String dateTimeToString(DateTime dateTime, TimeIndex timeIndex)
            {
                String stringValue;
                switch (timeIndex)
                {
                    case TimeIndex.HOUR:
                        stringValue = dateTime.ToString(Translator.get((Trans.TX.hourFormatString)));
                        break;
                    case TimeIndex.DAY:
                        stringValue = dateTime.ToString(Translator.get((Trans.TX.dayFormatString)));
                        break;
                    case TimeIndex.WEEK:
                        // The week number uses weeks starting on Monday, where the first week of
                        // the year has at least four days. The en-US culture is used only for its
                        // Gregorian calendar.
                        int weekNumber = CultureInfo.CreateSpecificCulture("en-US").Calendar.GetWeekOfYear(dateTime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                        // DateTime.ToString copies the braces of "yyyy-W{0}" unchanged, and
                        // string.Format then inserts the week. For example, 2014-01-08 yields
                        // "2014-W{0}" and then "2014-W2". Translations must keep {0}.
                        stringValue = string.Format(dateTime.ToString(Translator.get((Trans.TX.weekFormatString))), weekNumber);
                        break;
                    case TimeIndex.MONTH:
                        stringValue = dateTime.ToString(Translator.get((Trans.TX.monthFormatString)));
                        break;
                    case TimeIndex.YEAR:
                        stringValue = dateTime.ToString(Translator.get((Trans.TX.yearFormatString)));
                        break;
                    default:
                        // The fallback format is fixed and does not depend on translations, so
                        // second-based axes read the same in every language.
                        stringValue = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                }
                return stringValue;
            }

            /* ---------- private subclasses ---------- */

            /**
             * This subclass takes care of all translatable messages.
             */
            private class Trans : Translator
            {
                public static void init()
                {
                    setDefaultLanguageKey<Trans.TX>("en");
                    // These are the English defaults for the date patterns used on axis labels;
                    // translations may replace them.
                    setDefault(Trans.TX.hourFormatString, "yyyy-MM-dd HH:00", true);
                    setDefault(Trans.TX.dayFormatString, "yyyy-MM-dd", true);
                    setDefault(Trans.TX.weekFormatString, "yyyy-W{0}", true);
                    setDefault(Trans.TX.monthFormatString, "yyyy-MM", true);
                    setDefault(Trans.TX.yearFormatString, "yyyy", true);
                }

                public enum TX
                {
                    hourFormatString,
                    dayFormatString,
                    weekFormatString,
                    monthFormatString,
                    yearFormatString
                };
            }

        }

        /**
         * This subclass takes care of all translatable messages.
         */
        private class Trans : Translator
        {
            public static void init()
            {
                setDefaultLanguageKey<Trans.TX>("en");
                setDefault(Trans.TX.hour, "Hour", true);
                setDefault(Trans.TX.day, "Day", true);
                setDefault(Trans.TX.week, "Week", true);
                setDefault(Trans.TX.month, "Month", true);
                setDefault(Trans.TX.year, "Year", true);
                setDefault(Trans.TX.hourOfDay, "Hour of Day", true);
                setDefault(Trans.TX.dayOfWeek, "Day of Week", true);
                setDefault(Trans.TX.monthOfYear, "Month of Year", true);
                setDefault(Trans.TX.barDiagram, "Bar Diagram", true);
                setDefault(Trans.TX.lineDiagram, "Line Diagram", true);
            }

            public enum TX
            {
                hour,
                day,
                week,
                month,
                year,
                hourOfDay,
                dayOfWeek,
                monthOfYear,
                barDiagram,
                lineDiagram
            };
        }

    }

}
