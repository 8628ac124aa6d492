/*
 * Error type that a caller can return in a FluentResults failure when an installer run made no
 * changes.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Update;

public class InstallerChangedNothingError(string message) : Error(message);
