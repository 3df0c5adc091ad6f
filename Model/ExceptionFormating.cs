namespace Model
{
    /// <summary>
    /// Reads the messages that the back office's procedures return: a message starts with a two-digit
    /// code, and 95 to 99 report success (Helper.BeginTran commits on them); anything else is an error.
    /// </summary>
    public static class ExceptionFormating
    {
        public static bool HasError(string vMessage)
        {
            if (string.IsNullOrWhiteSpace(vMessage))
                return false;
            string vCode = vMessage.Trim();
            return !(vCode.StartsWith("95") || vCode.StartsWith("96") || vCode.StartsWith("97") || vCode.StartsWith("98") || vCode.StartsWith("99"));
        }

        /// <summary>
        /// Raises the message as a CustomException, without its code.
        /// </summary>
        public static void SendException(string vMessage)
        {
            string vText = (vMessage ?? string.Empty).Trim();
            if (vText.Length >= 2 && char.IsDigit(vText[0]) && char.IsDigit(vText[1]))
                vText = vText.Substring(2).Trim();
            throw new CustomException("Error", vText, Settings.ExceptionType.Error);
        }

        /// <summary>
        /// Stops the work with a message for the user: a rule of the data that the entry breaks.
        /// </summary>
        public static void SendMessage(string vMessage)
        {
            throw new CustomException("Validation", vMessage, Settings.ExceptionType.Validation);
        }
    }
}
