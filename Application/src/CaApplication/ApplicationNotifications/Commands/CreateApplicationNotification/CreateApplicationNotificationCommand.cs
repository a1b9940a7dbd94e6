/*
 * Carries the fields for a new notification and tells AutoMapper how to build an
 * ApplicationNotification entity from them. Properties with matching names copy straight across,
 * while the three text fields are grouped into one NotificationContent object.
 */
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.ApplicationNotifications.Commands.CreateApplicationNotification;

public class CreateApplicationNotificationCommand : IRequest<int>, IMapFrom<ApplicationNotification>
{


    #region Public Properties

    public ApplicationNotificationSource Source { get; set; }

    public NotificationProvider Provider { get; set; }

    public ApplicationNotificationAction Action { get; set; }

    public ApplicationNotificationTarget Target { get; set; }

    public int ApplicationId { get; set; }

    public string Title { get; set; }

    public string SubTitle { get; set; }

    public string Content { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// The command's Content is a string but the entity's Content is a NotificationContent, so this
    /// rule builds that object from Title, Content and SubTitle rather than copying by name.
    /// </summary>
    public void Mapping(Profile profile) => profile.CreateMap<CreateApplicationNotificationCommand, ApplicationNotification>()
        .ForMember(d => d.Content, opt => opt.MapFrom( s => new NotificationContent
           {
              Title = s.Title,
              Content = s.Content,
              SubTitle = s.SubTitle

           })
        );

    #endregion
}
