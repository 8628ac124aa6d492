// Base page of the console's later pages (205 Emailactions, 136 credentialsactions, 160 ExtendedDisplay …): a NoViewStatePage.
// The credentials actions name it without a using of LS: the global LSPage is the same page.
namespace LS
{
    public class LSPage : NoViewStatePage
    {
    }
}

public class LSPage : LS.LSPage { }
