namespace Alteza.Mobile.Cross.Validations
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Data-annotation checks on any reference object, with every property validated.
    /// </summary>
    internal static class Validations
    {
        internal static bool IsValid<T>(this T instance)
            where T : class
        {
            var validationContext = new ValidationContext(instance);
            var results = new List<ValidationResult>();

            return Validator.TryValidateObject(instance, validationContext, results, validateAllProperties: true);
        }

        internal static bool IsValidThrow<T>(this T instance)
            where T : class
        {
            var validationContext = new ValidationContext(instance);
            var results = new List<ValidationResult>();

            var isVaid = Validator.TryValidateObject(instance, validationContext, results, true);

            // Throws with every failed result joined by commas when any check fails; otherwise
            // returns the validation result.
            if (results.Any())
            {
                throw new ValidationException(string.Join(",", results));
            }

            return isVaid;
        }
    }
}
