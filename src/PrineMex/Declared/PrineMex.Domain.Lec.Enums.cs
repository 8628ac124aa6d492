// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Lec.Enums;

public enum CloudConfigurationStatus { Active = 1, Error = 2 } // tsysCloudConfiguration.Status (0 inactive)
