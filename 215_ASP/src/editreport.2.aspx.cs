using LS;

public partial class editreport
{
    
}
