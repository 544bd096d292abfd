/*
 * Status of a step: Pending, InProgress, Completed or Failed.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum StepStatus
{
    Pending,
    InProgress,
    Completed,
    Failed
}
