/*
 * Holds the result of one directory check: whether the object still exists, whether it is
 * disabled, and the credentials and LDAP path used. AdUserCleanup reads StillExists and IsDisabled
 * to decide which users to delete and which to refresh.
 */
namespace PrineMex
{
  public class AdObjectStatusInfo
  {
    private bool _stillExists;
    private bool _isDisabled;
    private string _ldapPath;
    private string _username;
    private string _password;
    private string _credentialDisplayName;

    /// <summary>
    /// The defaults describe an existing, enabled object. A missing or disabled result must pass
    /// the flags explicitly, or it will be treated as a user to refresh.
    /// </summary>
    public AdObjectStatusInfo(string Username, string Password, string LdapPath, string CredentialDisplayName, bool stillExists = true, bool isDisabled = false)
    {
      this.Username = Username;
      this.Password = Password;
      this.LdapPath = LdapPath;
      this.CredentialDisplayName = CredentialDisplayName;
      StillExists = stillExists;
      IsDisabled = isDisabled;
    }

    public bool StillExists
    {
      get
      {
        return _stillExists;
      }
      set
      {
        _stillExists = value;
      }
    }

    public bool IsDisabled
    {
      get
      {
        return _isDisabled;
      }
      set
      {
        _isDisabled = value;
      }
    }

    public string LdapPath
    {
      get
      {
        return _ldapPath;
      }
      set
      {
        _ldapPath = value;
      }
    }

    public string Username
    {
      get
      {
        return _username;
      }
      set
      {
        _username = value;
      }
    }

    public string Password
    {
      get
      {
        return _password;
      }
      set
      {
        _password = value;
      }
    }

    public string CredentialDisplayName
    {
      get
      {
        return _credentialDisplayName;
      }
      set
      {
        _credentialDisplayName = value;
      }
    }
  }
}
