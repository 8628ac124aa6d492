// A multipart/form-data body (the agent's POST /lsagent) read whole: its text fields by name and its files, the boundary
// taken from the body's first line (the caller has the body only), through ASP.NET Core's MultipartReader. A body with no
// boundary line is a URL-encoded form (AutoUpdate's check of the service after an update posts one); field names in any case.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace PrineMex.Utilities.Data;

public partial class MultipartFormDataParser
{
    public MultipartFormDataParser(Stream inputStream)
    {
        var body = new MemoryStream();
        inputStream.CopyTo(body);
        body.Position = 0;
        var firstLine = new StreamReader(body, Encoding.UTF8, false, 1024, true).ReadLine() ?? "";
        body.Position = 0;
        if (!firstLine.StartsWith("--"))
        {
            foreach (var field in QueryHelpers.ParseQuery(new StreamReader(body).ReadToEnd()))
                Parameters[field.Key] = new ParameterPart { Name = field.Key, Data = field.Value.ToString() };
            return;
        }
        var reader = new MultipartReader(firstLine.TrimStart('-').Length == 0 ? "" : firstLine.Substring(2).Trim(), body);
        for (var section = reader.ReadNextSectionAsync().GetAwaiter().GetResult(); section != null; section = reader.ReadNextSectionAsync().GetAwaiter().GetResult())
        {
            if (!ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition)) continue;
            var name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
            var data = new MemoryStream();
            section.Body.CopyTo(data);
            data.Position = 0;
            if (disposition.IsFileDisposition())
                Files.Add(new FilePart { Name = name, FileName = HeaderUtilities.RemoveQuotes(disposition.FileName).Value, Data = data });
            else
                Parameters[name] = new ParameterPart { Name = name, Data = Encoding.UTF8.GetString(data.ToArray()) };
        }
    }

    public List<dynamic> Files { get; } = new();
    public Dictionary<string, ParameterPart> Parameters { get; } = new(System.StringComparer.OrdinalIgnoreCase);
}

public class ParameterPart
{
    public string Name { get; set; }
    public string Data { get; set; }
}

public class FilePart
{
    public string Name { get; set; }
    public string FileName { get; set; }
    public Stream Data { get; set; }
}
