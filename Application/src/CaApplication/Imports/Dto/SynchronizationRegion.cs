/*
 * Names the data areas a synchronization can target, including All.
 */
namespace Application.CaApplication.Imports.Dto;

public enum SynchronizationRegion
{
    All,
    Users,
    Schedules,
    Applications,
    Hr,
    MedicalExams,
}
