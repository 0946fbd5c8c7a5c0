/*
 * Validates registration nicknames: 4 to 12 ASCII letters or digits, not all digits. Validate
 * checks the rules in order, so the first one that fails picks the localized message. IsValid
 * applies the same rules and returns a bool.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using HOMM5.Localization;

namespace HeroesVLobby.ValidationRules
{
    public class UserNameRule : ValidationRule
    {
        private static readonly Regex regex = new Regex("^[a-zA-Z0-9]+$");
        /// <summary>
        /// Matches digit-only text; because it runs after the alphanumeric check, "12345" fails
        /// only for lacking a letter.
        /// </summary>
        private static readonly Regex onlyNumbers = new Regex("^[0-9]*$");

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var text = value.ToString();

            if (text.Length < 4)
            {
                return new ValidationResult(false, AppLocalization.ClientQueryString("CLIENT/REGISTRATION_FORM/ERRORS/NICKNAME_TOO_SHORT"));
            }
            if (text.Length > 12)
            {
                return new ValidationResult(false, AppLocalization.ClientQueryString("CLIENT/REGISTRATION_FORM/ERRORS/NICKNAME_TOO_LONG"));
            }
            if (!regex.Match(text).Success)
            {
                return new ValidationResult(false, AppLocalization.ClientQueryString("CLIENT/REGISTRATION_FORM/ERRORS/NICKNAME_INVALID_CHARACTERS"));
            }
            if (onlyNumbers.Match(text).Success)
            {
                return new ValidationResult(false, AppLocalization.ClientQueryString("CLIENT/REGISTRATION_FORM/ERRORS/NICKNAME_LETTERS_REQUIRED"));
            }
            return ValidationResult.ValidResult;
        }

        public static bool IsValid(string value)
        {
            // The pattern "> 3 and < 13" means a length of 4 to 12; for null the length is null,
            // which fails the pattern, so IsValid returns false.
            if (value?.Length is > 3 and < 13 && regex.Match(value).Success)
            {
                return !onlyNumbers.Match(value).Success;
            }
            return false;
        }
    }
}
