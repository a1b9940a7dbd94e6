/*
 * Carries new values for an existing notification, found by Id, and maps them onto the entity.
 */
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.ApplicationNotifications.Commands.UpdateApplicationNotification;

public class UpdateApplicationNotificationCommand : IRequest, IMapFrom<ApplicationNotification>
{
    #region Public Properties

    public int Id { get; set; }

    public ApplicationNotificationSource Source { get; set; }

    public NotificationProvider Provider { get; set; }

    public ApplicationNotificationAction Action { get; set; }

    public ApplicationNotificationTarget Target { get; set; }

    public string Title { get; set; }

    public string SubTitle { get; set; }
    
    public string Content { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// AutoMapper leaves the entity's Content object alone. The handler writes Title, SubTitle and
    /// Content into that existing object itself.
    /// </summary>
    public void Mapping(Profile profile) => profile.CreateMap<UpdateApplicationNotificationCommand, ApplicationNotification>()
         .ForMember(d => d.Content, opt => opt.Ignore());

    #endregion
}
