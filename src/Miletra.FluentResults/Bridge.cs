// Miletra.FluentResults is FluentResults 4.0.0 (its types are used under this namespace's using directive);
// this class only makes the namespace exist for the callers' `using Miletra.FluentResults;`.
namespace Miletra.FluentResults;

internal static class Bridge;
