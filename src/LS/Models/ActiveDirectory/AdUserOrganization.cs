namespace LS.Models.ActiveDirectory
{
    /// <summary>The organization attributes of an Active Directory user, with its manager (another scanned user).</summary>
    public class AdUserOrganization
    {
        public string Company;
        public string Department;
        public string Division;
        public string Title;
        public string Office;
        public string EmployeeId;
        public string EmployeeNumber;
        public string EmployeeType;
        public string ManagerUsername;
        public string ManagerUserdomain;
        public string ManagerDisplayname;
    }
}
