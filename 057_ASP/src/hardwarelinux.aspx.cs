/*
 * Picks display settings for one hardware detail page from the maindet and subdet query values.
 * Page_Load matches maindet, ignoring case, against every entry of a settings list that
 * GetHardwareLinuxSettings builds on each call. It stores in PageSettings the first matching
 * subdet entry, and the markup then reads MainDet, SubDet and PageSettings. When nothing matches,
 * PageSettings stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using LS;
using LS.Models.Assets.Hardware;
using System.Web.SessionState;
using ASP;

public partial class hardwarelinux : NoViewStatePage, IRequiresSessionState
{
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Gets the Master property from the assetmaster page and casts as the corresponding strongly-typed master page.
    /// </summary>
    public new asset_master Master
    {
        get
        {
            return ((asset_master)(base.Master));
        }
    }

    /// <summary>
    /// Null unless both query values match a settings entry.
    /// </summary>
    public HardwarePageSettings PageSettings
    {
        get;
        set;
    }

    public string MainDet
    {
        get;
        set;
    }

    public string SubDet
    {
        get;
        set;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Uses the general website access check rather than a named permission.
        LS.User.Current().CheckUserWebsiteAccess();

        // Missing query values become empty strings, so ToLowerInvariant below never runs on null.
        this.MainDet = Request["maindet"] ?? "";
        this.SubDet = Request["subdet"] ?? "";

        // FindAll is needed because a MainDet can occur in several entries, and hardware appears
        // twice. Example: maindet=HARDWARE and subdet=physicalprocessor lowercase to match both
        // hardware entries; the first has no such subdet, so Find returns null and the loop moves
        // on to the second, which matches.
        foreach (HardwareSettings detSettings in GetHardwareLinuxSettings().FindAll(x => x.MainDet.ToLowerInvariant() == this.MainDet.ToLowerInvariant()))
        {
            this.PageSettings = detSettings.SubDetSettings.Find(x => x.SubDet.ToLowerInvariant() == this.SubDet.ToLowerInvariant());
            // Stops at the first match, so a later entry with the same MainDet and SubDet would be
            // ignored.
            if (this.PageSettings != null)
                break;
        }
    }

    /// <summary>
    /// Builds a fresh list on each call. Each entry names a MainDet and its SubDet settings, and
    /// each SubDet may carry a Title and per-field settings with a Tooltip or an AlternateName.
    /// </summary>
    private List<HardwareSettings> GetHardwareLinuxSettings()
    {
        return new List<HardwareSettings> {
            new HardwareSettings {
                // Holds four user and group subdets, and the last three share the same Type
                // tooltip text.
                MainDet = "linuxUserInfo",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings {
                        SubDet = "LinuxUserLogons",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings { Field = "IpAddress",Tooltip = "Empty means the user is logged on locally." },
                            new HardwareFieldSettings { Field = "ScanTime",Tooltip = "When the last scan occurred which detected this user being logged on." },
                            new HardwareFieldSettings { Field = "LogonTime",Tooltip = "When the user was last logged on before the scan occurred." }
                        }
                    },
                    new HardwarePageSettings {
                        SubDet = "LinuxUsers",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings { Field = "Type",Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)" }
                        }
                    },
                    new HardwarePageSettings {
                        SubDet = "LinuxGroups",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings { Field = "Type",Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)" }
                        }
                    },
                    new HardwarePageSettings
                    {
                        SubDet = "LinuxUsersInGroups",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings { Field = "Type",Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)" }
                        }
                    }
                }
            },
            new HardwareSettings {
                MainDet = "scannedinfo",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings {
                        // Sets a Title and maps the FilePath field to the AlternateName
                        // FileOrDirectoryPath.
                        SubDet = "FileInfo",
                        Title = "File or directory",
                        FieldSettings = new List<HardwareFieldSettings> {
                            new HardwareFieldSettings { Field = "FilePath", AlternateName = "FileOrDirectoryPath" } 
                        }
                    }
                }
            },
            new HardwareSettings {
                MainDet = "hardware",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings {
                        // A second hardware entry follows, so this MainDet has to be searched
                        // across all entries rather than taken from the first one found.
                        SubDet = "Memorydevices",
                        FieldSettings =  new List<HardwareFieldSettings> {
                            new HardwareFieldSettings { Field = "TotalWidth", Tooltip = "Virtual machines can return an incorrect set of memory slots. If Miletra detects this, they are filtered out and only the actual memory slots in use are shown." }
                        }
                    }
                }
            },
            new HardwareSettings {
                MainDet = "hardware",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings {
                        // Gives only a Title, with no field settings.
                        SubDet = "PhysicalProcessor",
                        Title = "Processor"
                    }
                }
            }
        };
    }
}
