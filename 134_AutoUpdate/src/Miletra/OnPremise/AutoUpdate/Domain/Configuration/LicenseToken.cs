/*
 * One stored license token row, with its type, environment, last change time and any error text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Domain.Configuration;

public class LicenseToken
{
    /// <summary>
    /// The database generates this identity key on insert, so new rows should leave it unset.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int LicenseTokenId { get; set; }
    public string Token { get; set; } = string.Empty;
    public TokenType TokenType { get; set; }
    public ConfigurationEnvironment Environment { get; set; }
    public DateTime LastChanged { get; set; }
    public string ErrorMessage { get; set; } = string.Empty;
}
