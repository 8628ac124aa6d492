/*
 * Holds the shared state for one directory scan, held by a single object: the connection creator,
 * cached server row, log section, key ring, directory entry, domain, server and user names,
 * credentials, root object and enabled flag. Each field has a plain getter and setter pair with no
 * validation. The empty constructor leaves every reference null and the flag false until a setter
 * runs, so callers must set a value before reading it.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using PrineMex.AD;

internal sealed class LdapScanContext
{
    private ILdapConnectionCreator _ldapConnectionCreator;

    private ITsysASServersCachedRow _serverRow;

    private LogSection _log;

    /// <summary>
    /// Holds whatever key ring the scan was given; this class only stores and returns it.
    /// </summary>
    private KeyRing _key;

    /// <summary>
    /// DirectoryEntry is disposable, but this class only stores the reference and never disposes
    /// it, so the code that creates the entry owns its lifetime.
    /// </summary>
    private DirectoryEntry _entry;

    private string _domainName;

    private string _serverName;

    private string _userName;

    /// <summary>
    /// Credentials are looked up by string key.
    /// </summary>
    private Dictionary<string, ICredential> _credentials;

    private ADObject _rootObject;

    /// <summary>
    /// Starts false, so a context counts as disabled until SetIsEnabled(true) is called.
    /// </summary>
    private bool _isEnabled;

    public LdapScanContext()
    {
    }

    public ILdapConnectionCreator GetLdapConnectionCreator()
    {
        return _ldapConnectionCreator;
    }

    public void SetLdapConnectionCreator(ILdapConnectionCreator ldapConnectionCreator)
    {
        _ldapConnectionCreator = ldapConnectionCreator;
    }

    public ITsysASServersCachedRow GetTsysServersRow()
    {
        return _serverRow;
    }

    public void SetTsysServersRow(ITsysASServersCachedRow serverRow)
    {
        _serverRow = serverRow;
    }

    public LogSection GetLogSection()
    {
        return _log;
    }

    public void SetLogSection(LogSection log)
    {
        _log = log;
    }

    public KeyRing GetKeyRing()
    {
        return _key;
    }

    public void SetKeyRing(KeyRing key)
    {
        _key = key;
    }

    public DirectoryEntry GetDirectoryEntry()
    {
        return _entry;
    }

    public void SetDirectoryEntry(DirectoryEntry entry)
    {
        _entry = entry;
    }

    public string GetDomainName()
    {
        return _domainName;
    }

    public void SetDomainName(string domainName)
    {
        _domainName = domainName;
    }

    public string GetServerName()
    {
        return _serverName;
    }

    public void SetServerName(string serverName)
    {
        _serverName = serverName;
    }

    public string GetUserName()
    {
        return _userName;
    }

    public void SetUserName(string userName)
    {
        _userName = userName;
    }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy, so any changes the caller makes are seen
    /// by every other holder of this context.
    /// </summary>
    public Dictionary<string, ICredential> GetCredentials()
    {
        return _credentials;
    }

    /// <summary>
    /// Stores the caller's dictionary by reference, so later edits to it by the caller also show up
    /// here.
    /// </summary>
    public void SetCredentials(Dictionary<string, ICredential> credentials)
    {
        _credentials = credentials;
    }

    public ADObject GetRootObject()
    {
        return _rootObject;
    }

    public void SetRootObject(ADObject rootObject)
    {
        _rootObject = rootObject;
    }

    public bool GetIsEnabled()
    {
        return _isEnabled;
    }

    public void SetIsEnabled(bool isEnabled)
    {
        _isEnabled = isEnabled;
    }
}
