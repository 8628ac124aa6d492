namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum PrerequisiteResultStatus
{
    Skip = -2,
    ToDo = -1,
    Success,
    Failure,
    DependencyFailure
}
