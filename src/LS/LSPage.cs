// Base page of the console's later pages (205 Emailactions, 136 credentialsactions, 160 ExtendedDisplay …): a NoViewStatePage.
namespace LS
{
    public class LSPage : NoViewStatePage
    {
    }
}
