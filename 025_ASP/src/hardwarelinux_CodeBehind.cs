/*
 * Picks the display settings for one hardware detail view from the maindet and subdet request
 * values. Page_Load builds a fixed table of HardwareSettings groups on every request. It finds the
 * first group whose MainDet matches maindet, ignoring case, and then the first entry in that group
 * whose SubDet matches subdet. The chosen HardwarePageSettings, with an optional Title and
 * per-field tooltips, alternate names or Hidden flags, is exposed as PageSettings. PageSettings
 * stays null when either lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;
using LS.WS;
using LS.Models.Assets.Hardware;


public partial class hardwarelinux : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{ 
    /// <summary>
    /// Null unless both lookups in Page_Load succeed.
    /// </summary>
    public HardwarePageSettings PageSettings { get; set; }
    /// <summary>
    /// MainDet and SubDet hold the raw request values and are never null after Page_Load.
    /// </summary>
    public string MainDet { get; set; }
    public string SubDet { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
         // Checks only general website access, not a specific permission as the other asset pages
         // here do.
         LS.User.Current().CheckUserWebsiteAccess();

        // A missing value becomes an empty string, so the ToLowerInvariant calls below never run
        // on null.
        MainDet = Request["maindet"] ?? "";
        SubDet = Request["subdet"] ?? "";

        var hardwareLinuxSettings = GetHardwareLinuxSettings();
        // Both sides are lowered with the invariant culture, so maindet=HARDWARE matches the
        // "hardware" group. List.Find returns the first match or null.
        var hardwareSettings = hardwareLinuxSettings.Find(x => x.MainDet.ToLowerInvariant() == MainDet.ToLowerInvariant());
        if (hardwareSettings != null)
            PageSettings = hardwareSettings.SubDetSettings.Find(x => x.SubDet.ToLowerInvariant() == SubDet.ToLowerInvariant());
    }

    /// <summary>
    /// Builds a new list on each call, so a change made to it on one request does not carry over to
    /// the next.
    /// </summary>
    private List<HardwareSettings> GetHardwareLinuxSettings()
    {
        var res = new List<HardwareSettings>();
        res.Add(new HardwareSettings()
        {
            MainDet = "linuxUserInfo",
            SubDetSettings = new List<HardwarePageSettings>()
            {
                new HardwarePageSettings()
                {
                    // Each view is found by its SubDet text; the matching ignores case.
                    SubDet = "LinuxUserLogons",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            // Only the fields named in FieldSettings carry a setting for this
                            // view.
                            Field = "IpAddress",
                            Tooltip = "Empty means the user is logged on locally."
                        },
                        new HardwareFieldSettings()
                        {
                            Field = "ScanTime",
                            Tooltip = "When the last scan occurred which detected this user being logged on."
                        },
                        new HardwareFieldSettings()
                        {
                            Field = "LogonTime",
                            Tooltip = "When the user was last logged on before the scan occurred."
                        }
                    }
                },
                new HardwarePageSettings()
                {
                    SubDet = "LinuxUsers",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            // The same Type tooltip text appears under LinuxUsers, LinuxGroups and
                            // LinuxUsersInGroups, so a change to the text must be made in all
                            // three places.
                            Field = "Type",
                            Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                        }
                    }
                },
                new HardwarePageSettings()
                {
                    SubDet = "LinuxGroups",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            Field = "Type",
                            Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                        }
                    }
                },
                new HardwarePageSettings()
                {
                    SubDet = "LinuxUsersInGroups",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            Field = "Type",
                            Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                        }
                    }
                }
            }
        });
        res.Add(new HardwareSettings()
        {
            MainDet = "scannedinfo",
            SubDetSettings = new List<HardwarePageSettings>()
            {
                new HardwarePageSettings()
                {
                    // This view sets a Title as well as one field setting.
                    SubDet = "FileInfo",
                    Title = "File or directory",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            // FilePath is the only field configured here, and its AlternateName is
                            // FileOrDirectoryPath.
                            Field = "FilePath",
                            AlternateName = "FileOrDirectoryPath"
                        }
                    }
                }
            }
        });
        res.Add(new HardwareSettings()
        {
            MainDet = "hardware",
            SubDetSettings = new List<HardwarePageSettings>()
            {
                new HardwarePageSettings()
                {
                    SubDet = "Memorydevices",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            // Only the TotalWidth field of the memory device view carries the
                            // tooltip about filtered memory slots.
                            Field = "TotalWidth",
                            Tooltip = "Virtual machines can return an incorrect set of memory slots. If Miletra detects this, they are filtered out and only the actual memory slots in use are shown."
                        }
                    }
                }
            }
        });
        res.Add(new HardwareSettings()
        {
            MainDet = "hardware",
            SubDetSettings = new List<HardwarePageSettings>()
            {
                new HardwarePageSettings()
                {
                    SubDet = "PhysicalProcessor",
                    Title = "Processor"
                }
            }
        });
        res.Add(new HardwareSettings()
        {
            MainDet = "xenserver",
            SubDetSettings = new List<HardwarePageSettings>()
            {
                new HardwarePageSettings()
                {
                    SubDet = "Host",
                    FieldSettings = new List<HardwareFieldSettings>()
                    {
                        new HardwareFieldSettings()
                        {
                            // The three storage id fields of the Host view are marked Hidden
                            // instead of being given tooltips.
                            Field = "CrashDumpStorageId",
                            Hidden = true
                        },
                        new HardwareFieldSettings()
                        {
                            Field = "LocalCacheStorageId",
                            Hidden = true
                        },
                        new HardwareFieldSettings()
                        {
                            Field = "SuspendImageStorageId",
                            Hidden = true
                        }
                    }
                }
            }
        });
        // Groups keep their insertion order, and that is the order in which Page_Load's Find
        // searches them.
        return res;
    }
}
