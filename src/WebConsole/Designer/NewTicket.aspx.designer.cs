// helpdesk/NewTicket.aspx (213): the typed master its markup names (MasterType helpdesk.master), whose designer file is lost.
public partial class helpdesk_NewTicket
{
    public new helpdesk_helpdesk Master => (helpdesk_helpdesk)base.Master;
}
