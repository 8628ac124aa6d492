/*
 * Data-annotation attribute that applies S3KeyValidator to a file name property.
 */
using System.ComponentModel.DataAnnotations;

namespace Miletra.Discovery.Api.Contracts.Syncer;

public sealed class S3FileNameAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(
        object? value,
        ValidationContext validationContext)
    {
        // Null, non-string and whitespace-only values fail here with the required message, so the
        // attribute rejects them even without [Required].
        if (value is not string fileName || string.IsNullOrWhiteSpace(fileName))
        {
            return new ValidationResult("fileName is required");
        }

        return S3KeyValidator.IsValid(fileName)
            ? ValidationResult.Success
            : new ValidationResult("Invalid fileName parameter");
    }
}
