using System;

namespace Model
{
    /// <summary>
    /// The exception the data layer raises to its callers: a title and message to show, and how to show it.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string vTitle, string vMessage, Settings.ExceptionType vExceptionType)
            : base(vMessage)
        {
            Title = vTitle;
            ExceptionType = vExceptionType;
        }

        public string Title { get; private set; }

        public Settings.ExceptionType ExceptionType { get; private set; }
    }
}
