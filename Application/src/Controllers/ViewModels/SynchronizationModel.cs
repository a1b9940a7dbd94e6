/*
 * Payload for synchronizing users and groups; both lists start empty rather than null.
 */
using Application.Controllers.Resources;
using Domain;

namespace Application.Controllers.ViewModels;

public class SynchronizationModel
{
    public List<SynchronizationUser> Users { get; set; } = new();
    public List<SynchronizationGroup> Groups { get; set; } = new();
}
