/*
 * Classes for System.Text.Json to bind a JSON report onto. VolumeGroupDto holds a "report" array
 * whose entries carry "vg" lists of VgDto, and PvReport and LvReport wrap "pv" and "lv" lists of
 * PvDto and LvDto. Each property is bound to its snake_case key by JsonPropertyName, so the
 * attribute string must match the JSON exactly. Physical and logical volume entries refer to their
 * volume group through vg_name and vg_uuid.
 */
using System.Text.Json.Serialization;

namespace Miletra.IT.Sensor.Unix.Dto;

public class VolumeGroupDto
{
    [JsonPropertyName("report")]
    public List<VgReport> Reports { get; set; } = new();
}

public class VgReport
{
    [JsonPropertyName("vg")]
    public List<VgDto> Vgs { get; set; }
}

public class VgDto
{
    [JsonPropertyName("vg_uuid")]
    public string Uuid { get; set; }

    [JsonPropertyName("vg_name")]
    public string VgName { get; set; }

    [JsonPropertyName("vg_attr")]
    public string VgAttr { get; set; }

    /// <summary>
    /// Sizes, free space and percentages are all kept as raw strings, without unit or number
    /// parsing.
    /// </summary>
    [JsonPropertyName("vg_size")]
    public string VgSize { get; set; }

    [JsonPropertyName("vg_free")]
    public string VgFree { get; set; }
}

public class PvReport
{
    [JsonPropertyName("pv")]
    public List<PvDto> Pvs { get; set; }
}

public class PvDto
{
    [JsonPropertyName("pv_name")]
    public string Name { get; set; }

    [JsonPropertyName("pv_uuid")]
    public string Uuid { get; set; }

    [JsonPropertyName("vg_name")]
    public string VgName { get; set; }

    [JsonPropertyName("vg_uuid")]
    public string VgUuid { get; set; }

    [JsonPropertyName("pv_attr")]
    public string PvAttr { get; set; }

    [JsonPropertyName("pv_size")]
    public string PvSize { get; set; }

    [JsonPropertyName("pv_free")]
    public string PvFree { get; set; }
}

public class LvReport
{
    [JsonPropertyName("lv")]
    public List<LvDto> Lvs { get; set; }
}

public class LvDto
{
    [JsonPropertyName("lv_uuid")]
    public string Uuid { get; set; }

    [JsonPropertyName("lv_name")]
    public string LvName { get; set; }

    [JsonPropertyName("lv_full_name")]
    public string LvFullName { get; set; }

    [JsonPropertyName("lv_size")]
    public string LvSize { get; set; }

    [JsonPropertyName("lv_attr")]
    public string LvAttr { get; set; }

    [JsonPropertyName("vg_uuid")]
    public string VgUuid { get; set; }

    [JsonPropertyName("vg_name")]
    public string VgName { get; set; }

    [JsonPropertyName("data_percent")]
    public string DataPercent { get; set; }
}
