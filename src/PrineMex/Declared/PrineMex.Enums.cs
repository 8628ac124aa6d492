// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Enums;

public enum CitrixConnectionResult { GeneralException, Success, WrongCredentials, NotMaster, AutoBan }
