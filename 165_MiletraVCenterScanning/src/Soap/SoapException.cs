/*
 * Exception that carries a SOAP fault's code and actor along with its message text.
 */
namespace Miletra.VCenterScanning.Soap;

[Serializable]
public class SoapException : Exception {
    public SoapException(string code, string message, string actor) : base(message) {
        Code = code;
        Actor = actor;
    }
    public string Code { get; }

    public string Actor { get; }
}
