using System;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns True if a string consists of all spaces, is empty, or is null.
        /// This function should not be confused with similar functions such as IsEmpty, IsNotEmpty, IsNullTrimIsEmptyOrSpaces
        /// because those functions are specific to particular tests.
        /// </summary>
        /// <param name="toTest">The string that you are testing</param>
        /// <returns>True if the string is empty, all spaces, or null.</returns>
        public static bool IsNullEmptyOrSpaces(this string toTest)
        {
            bool testResult = false;
            // The null test comes first, so Trim is never called on null; whitespace is trimmed by
            // char.IsWhiteSpace, not only spaces.
            if (toTest == null || string.IsNullOrEmpty(toTest.Trim()))
                testResult = true;
            return testResult;
        }
    }
}
