/*
 * Error type that a caller can return in a FluentResults failure when an installer is still
 * running.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Update;

public class InstallerStillRunningError(string message) : Error(message);
