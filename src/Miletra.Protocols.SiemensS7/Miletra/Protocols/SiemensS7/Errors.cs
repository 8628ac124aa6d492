namespace Miletra.Protocols.SiemensS7;

internal static class Errors
{
    public const string ConnectionHasNotSuccess = "S7 setup communication was not acknowledged";
    public const string CotpConnectionNotConfirmed = "COTP connection request was not confirmed";
    public const string SzlReadFailed = "SZL read was not answered with data";
    public const string BlockListReadFailed = "Block list read was not answered with data";
    public const string TooLongNetDataIteration = "Upload of the rack configuration did not end";
    public const string BadNetDataResponse = "Upload of the rack configuration refused: ";
    public const string NetDataRequestError = "Upload of the rack configuration failed";
    public const string NetDataParseError = "Rack configuration could not be parsed";
}
