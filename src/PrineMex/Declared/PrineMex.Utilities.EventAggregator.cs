// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.EventAggregator;

public partial class EventAggregator : PrineMex.Utilities.EventAggregator.IEventAggregator
{
}

public partial interface IEventAggregator
{
}
