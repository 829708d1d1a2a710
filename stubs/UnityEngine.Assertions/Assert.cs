// Stand-in for Unity's UnityEngine.Assertions (Assert throwing AssertionException on failure).
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) throw new AssertionException("Value was False", message);
        }

        public static void IsNotNull(object value, string message = null)
        {
            if (value is Object o ? o == null : value == null) throw new AssertionException("Value was Null", message);
        }

        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual))
                throw new AssertionException("Values are not equal.\nExpected: " + expected + " == " + actual, message);
        }
    }
}
