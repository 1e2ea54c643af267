using System.Text.RegularExpressions;

namespace Brimerel.MIP.UI.SettingsModule
{
    /// <summary>
    /// Utility class for program input validation that has domain knowledge in UI.
    /// </summary>
    public static class InputValidationUtil
    {
        /// <summary>
        /// Determine whether an input string is valid alphanumeric.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns>True if input is valid alphanumeric; false otherwise.</returns>
        public static bool IsAlphanumericString(string input)
        {
            // \w already includes letters, digits and underscore, and inside the class '|' is a
            // literal pipe, so "a|b" passes while "a b" and "" fail.
            const string pattern = @"^[a-zA-Z0-9_|\w]+$";
            if (input == null)
            {
                return false;
            }
            else if (Regex.IsMatch(input, pattern) == false)
            {
                return false;
            }

            return true;
        }


        public static bool HasAlphanumericCharacter(string input)
        {
            // Unanchored, so one word character or pipe anywhere is enough: " x " passes and "   "
            // fails.
            const string pattern = @"[a-zA-Z0-9_|\w]+";
            if (input == null)
            {
                return false;
            }
            else if (Regex.IsMatch(input, pattern) == false)
            {
                return false;
            }

            return true;

        }
        public static bool IsAlphanumericCharacterContainingString(string input,int minLength)
        {
            if (input == null)
            {
                return false;
            }
            else if (HasAlphanumericCharacter(input) && input.Length >= minLength)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Determine whether an input string is valid alphanumeric, and ensure it's non empty.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns>True if input is valid alphanumeric, and ensure it's non empty; false otherwise.</returns>
        public static bool IsNonEmptyAlphaNumeric(string input)
        {
            // The empty check is kept here explicitly; IsAlphanumericString would also reject ""
            // because '+' needs one character.
            if (input == null || input.Length == 0)
            {
                return false;
            }
            if (!IsAlphanumericString(input))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determine whether an input string is an e-mail address: a local part, "@" and a domain
        /// with a dot, without spaces.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <param name="message">The error message when the address is not valid; empty otherwise.</param>
        /// <returns>True if input is an e-mail address; false otherwise.</returns>
        public static bool IsValidEmail(string input, out string message)
        {
            const string pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
            if (input == null || !Regex.IsMatch(input, pattern))
            {
                message = "The e-mail address is not valid.";
                return false;
            }

            message = string.Empty;
            return true;
        }
    }
}
