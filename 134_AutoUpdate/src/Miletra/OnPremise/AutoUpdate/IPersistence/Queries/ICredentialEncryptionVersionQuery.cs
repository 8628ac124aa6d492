/*
 * Declares an asynchronous integer-valued query whose cancellation token is optional.
 */
namespace Miletra.OnPremise.AutoUpdate.IPersistence.Queries;

internal interface ICredentialEncryptionVersionQuery
{
  Task<int> Execute(CancellationToken cancellationToken = default);
}
