/*
 * Holds an event notification's type and texts, plus an Emails list and an IsEnabled flag, and
 * registers the AutoMapper maps for them. Type, Title, Subject and Content are init-only, so they
 * are fixed once the object is initialized, while Emails and IsEnabled can still change
 * afterwards.
 */
using Domain.Enums;

namespace Application.Controllers.ViewModels;

public class EventNotificationContentViewModel
{
    public EventNotificationType Type { get; init; }
    public string Title { get; init; }
    public string Subject { get; init; }
    public string Content { get; init; }
    public string Emails { get; set; }
    public bool? IsEnabled { get; set; }

    /// <summary>
    /// Registers maps in both directions with Domain.EventNotificationContent, plus one map from
    /// ManageEventNotificationCommand to the domain type. None of these maps exists on the profile
    /// until this is called.
    /// </summary>
    public static void ConfigureAutoMapper(Application.Mapping.MappingProfile mappingProfile)
    {
        mappingProfile.CreateMap<EventNotificationContentViewModel, Domain.EventNotificationContent>();

        mappingProfile.CreateMap<Domain.EventNotificationContent, EventNotificationContentViewModel>();

        mappingProfile.CreateMap<Application.CaApplication.EventNotifications.Commands.ManageEventNotificationCommand, Domain.EventNotificationContent>();
    }
}
