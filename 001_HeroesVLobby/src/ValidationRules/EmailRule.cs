/*
 * WPF binding validation that checks text against an email pattern and returns a localized error
 * on mismatch; IsValid offers the same check as a plain bool.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using HOMM5.Localization;

namespace HeroesVLobby.ValidationRules
{
    public class EmailRule : ValidationRule
    {
        private static readonly Regex regex = new Regex(
            "^([\\w\\.\\-]+)" +
            "@" +
            "([\\w\\-]+)" +
            "((\\.(\\w){2,6})+)$");

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var match = regex.Match(value.ToString());

            if (!match.Success)
            {
                return new ValidationResult(false, AppLocalization.ClientQueryString("CLIENT/REGISTRATION_FORM/ERRORS/INVALID_EMAIL"));
            }

            return ValidationResult.ValidResult;
        }

        public static bool IsValid(string value)
        {
            // Null returns false instead of being matched.
            return value is not null && regex.Match(value).Success;
        }
    }
}
