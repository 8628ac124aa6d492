// Log templates and texts SiemensRackReader uses (absent from the first commit).
internal sealed partial class SiemensRackReader
{
    private const string GenericLogMessage = "{Message}";
    private const string WithBracketsTemplate = "Reading rack configuration block [{Block}]";
    private const string NetDataIterationFailedLogMessage = "Upload did not end within the buffer";
    private const string LogFailErrorCaptured = "{Action} failed";
    private const string FailedAction = "Rack configuration read";
    private const string UsedWholeBufferLogMessage = "Rack configuration has no section delimiter";
    private const string UsedWholeBufferError = "Rack configuration has no section delimiter";
}
