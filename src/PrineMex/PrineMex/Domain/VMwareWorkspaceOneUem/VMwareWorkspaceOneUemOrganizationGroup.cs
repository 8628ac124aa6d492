// An organization group of a Workspace ONE UEM (AirWatch) environment as its organization groups search lists it, and its row
// in tblAirWatchOrganizationGroup once saved.
namespace PrineMex.Domain.VMwareWorkspaceOneUem;

public class VMwareWorkspaceOneUemOrganizationGroup
{
    /// <summary>The group's id in tblAirWatchOrganizationGroup; 0 until saved.</summary>
    public int AirWatchOrganizationGroupId { get; set; }
    /// <summary>The group's id in the environment (the API's Id).</summary>
    public int OrganizationGroupId { get; set; }
    public string Name { get; set; }
    /// <summary>The group's code the users enrol with (the API's GroupId).</summary>
    public string GroupId { get; set; }
    public string LocationGroupType { get; set; }
    public string Uuid { get; set; }
}
