// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums.LocalInstallationNotification;

public enum Category { Cloud, General }

public enum Criticality { Information, Warning }
