using System;

namespace Encore.Utilities
{
    /// <summary>
    /// Checks method arguments.
    /// </summary>
    public static class ArgumentValidator
    {
        /// <summary>
        /// Returns <paramref name="value"/>, or throws <see cref="ArgumentNullException"/> naming
        /// <paramref name="parameterName"/> when it is <see langword="null"/>.
        /// </summary>
        public static T CheckForNullReference<T>(T value, String parameterName)
            where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
            return value;
        }
    }
}
