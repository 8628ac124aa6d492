using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

namespace Miletra.OnPremise.AutoUpdate.Prerequisites;

/// <summary>
/// Interface for checking the prerequisites before an update.
/// </summary>
public interface IUpdatePrerequisiteCheck
{
    /// <summary>
    /// Checks if the prerequisite is met for a component update.
    /// </summary>
    /// <param name="componentToUpdate">The component to update.</param>
    /// <param name="versionToUpdateTo">The version to update to.</param>
    /// <returns>A <see cref="Result"/> indicating the success or failure of the operation.</returns>
    Task<Result> CheckPrerequisite(InstalledComponent componentToUpdate, Version versionToUpdateTo);
    /// <summary>
    /// Checks if the prerequisites are met for self-updating a component.
    /// </summary>
    /// <param name="versionToUpdateTo">The version to update to.</param>
    /// <returns>A <see cref="Result"/> indicating the success or failure of the operation.</returns>
    Task<Result> CheckPrerequisite(Version versionToUpdateTo);
}
