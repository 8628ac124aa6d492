// Stand-in for System.DirectoryServices.ActiveDirectory's Domain.GetComputerDomain (the AD domain the Windows computer is joined to):
// a Linux host has no such join for .NET to read, so it answers as for a computer outside any domain.
namespace System.DirectoryServices.ActiveDirectory;

public class ActiveDirectoryObjectNotFoundException : Exception
{
    public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
}

public class Domain
{
    public static Domain GetComputerDomain() => throw new ActiveDirectoryObjectNotFoundException("Current security context is not associated with an Active Directory domain or forest.");
}
