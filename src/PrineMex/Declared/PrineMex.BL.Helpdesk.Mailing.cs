// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Helpdesk.Mailing;

public partial class MsGraphMailing
{
}

public partial class MsGraphMailingAgent
{
}
