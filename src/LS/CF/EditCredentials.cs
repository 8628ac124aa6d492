using System.Web;
using System.Web.UI.HtmlControls;

namespace LS.CF
{
    /// <summary>The older credential edit dialog (configuration/EditCredentials.aspx?id=): fills its form with the stored
    /// credential (tsysCredentials, as Credentialsactions.LoadCredential reads it): name, login, type label, hidden id and the
    /// type's icon. The password boxes stay empty: a stored secret is encrypted by the product's hidden code and never read back.</summary>
    public static class EditCredentials
    {
        public static void Load(ref HtmlInputText name, ref HtmlInputText login, ref HtmlGenericControl lblType, ref HtmlInputHidden txtCredID,
            ref HtmlInputText password1, ref HtmlInputText password2, ref HtmlImage CredImage)
        {
            var request = HttpContext.Current.Request;
            if (!int.TryParse(request["id"], out var id)) throw new HttpException(400, "No credential was named.");
            var credential = Credentialsactions.LoadCredential(id);
            name.Value = credential.CredName;
            login.Value = credential.Username ?? "";
            lblType.InnerText = "Type: " + credential.CredType;
            txtCredID.Value = credential.CredId.ToString();
            CredImage.Src = General.PathPrefix() + "images/" + Enums.CredentialTypeMethods.GetIcon(credential.CredType);
        }
    }
}
