using System;
using System.Linq;

namespace ElectronicJournalView
{
    /// <summary>
    /// This type implements an object per type that defines
    /// for a value some functions for scrolling and default
    /// output behavior. This type is an abstract type and
    /// should be defined within derived types for additional
    /// behavior implementation.
    /// </summary>
    abstract class DateTimeObject 
    {
        /// <summary>
        /// Holds one of the boxed values that DateTimeObjectFactory maps (DateTime, HourOfDay,
        /// DayOfWeek or Month); it is never null.
        /// </summary>
        private object value;

        /// <summary>
        /// Abstract member for comparing 2 values if 'this' value (<see cref="DateTimeObject"/>) 
        /// is before the value called operand (obj).
        /// </summary>
        /// <param name="obj">The second <see cref="DateTimeObject"/> operand.</param>
        /// <returns>
        /// TRUE if 'this' is before operand, FALSE in all other cases.
        /// </returns>
        public abstract bool isBefore(DateTimeObject obj);
        /// <summary>
        /// Abstract member for comparing 2 values if 'this' value (<see cref="DateTimeObject"/>) 
        /// is after the value called operand (obj).
        /// </summary>
        /// <param name="obj">The second <see cref="DateTimeObject"/> operand.</param>
        /// <returns>
        /// TRUE if 'this' is after operand, FALSE in all other cases.
        /// </returns>
        public abstract bool isAfter(DateTimeObject obj);
        /// <summary>
        /// Abstract member for getting a new <see cref="DateTimeObject"/> incremented 
        /// by one value. If less resolution needed then the object will increment the
        /// next higher time period.
        /// </summary>
        /// <returns>A new <see cref="DateTimeObject"/> object that is incremented by one.</returns>
        public abstract DateTimeObject increasedByOneValue();

        /// <summary>
        /// Constructor storing the date/time value of this object.
        /// </summary>
        protected DateTimeObject(object value)
        {
            // The null check matters because GetHashCode, ToString, TypeInside and Equals all
            // dereference value without checking it.
            if (value == null)
                throw new ArgumentNullException(
                    "Null is not allowed here.");

            this.value = value;
        }

        /// <summary>
        /// Function to get the right time value from this <see cref="DateTimeObject"/>.
        /// </summary>
        /// <typeparam name="T">Type argument.</typeparam>
        /// <returns>Right time value for this object.</returns>
        public T getValue<T>()
        {
            // The is-test is exact for value types, so asking for the wrong type throws instead of
            // converting.
            if (!(value is T))
                throw new DateTimeObjectException(
                    "This instance of an 'DateTimeObject' contains not the type '"
                    + typeof(T).ToString() + "', it contains the type '"
                    + value.GetType().ToString() + "'.");

            return (T)value;
        }

        /// <summary>
        /// Property to get the type that is contained inside this <see cref="DateTimeObject"/>.
        /// </summary>
        public Type TypeInside
        {
            get { return value.GetType(); }
        }

        /// <summary>
        /// Overridden <see cref="Equals(object)"/> implementation for <see cref="DateTimeObject"/>.
        /// </summary>
        /// <param name="obj">The right side <see cref="DateTimeObject"/> for comparison.</param>
        /// <returns>
        /// TRUE if the current <see cref="DateTimeObject"/> instance compares equal to 
        /// the operand passed as the obj argument, otherwise,  FALSE.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Objects of different derived types are never equal, even when they hold equal
            // values.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // This == is reference equality, since no operator is overloaded; it is only a
            // shortcut before the value comparison.
            if (this == obj)
                return true;

            DateTimeObject dateTimeObjectToCompare = (DateTimeObject)obj;

            // Equal boxed values compare equal through their own Equals, which keeps equality
            // consistent with GetHashCode below.
            return value.Equals(dateTimeObjectToCompare.value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }

        /// <summary>
        /// Custom Exception type for date/time object exception handling.
        /// </summary>
        public class DateTimeObjectException : Exception
        {
            public DateTimeObjectException(string message)
                : base(message)
            {
                /*BLANK*/
            }
        }
    }

}
