namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers;

public interface ISystemParser
{

	/// <summary>
	/// Extracts the total memory from a host RRD response.
	/// </summary>
	/// <param name="response">The response that was returned by the host.</param>
	string? ParseTotalMemoryFromHostRrd(string response);
}
