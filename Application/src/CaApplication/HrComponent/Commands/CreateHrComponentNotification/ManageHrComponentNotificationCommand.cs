/*
 * Defines a MediatR request that carries the settings for an HR component notification, and a
 * FluentValidation validator for it. The request holds reminder offsets, dates, linked ids,
 * templates, role lists and flags. The validator checks only that a Name and at least one role are
 * given before the request goes on.
 */
using MediatR;
using FluentValidation;
using Domain.Enums;

namespace Application.CaApplication.HrComponent.Commands.CreateHrComponentNotification;

/// <summary>
/// The request is answered with a nullable int.
/// </summary>
public class ManageHrComponentNotificationCommand : IRequest<int?>
{
    public int? Id { get; set; }
    public DaysToSendDto NotificationOne { get; set; }
    public DaysToSendDto NotificationTwo { get; set; }
    public DaysToSendDto NotificationInterval { get; set; }

    public DateTime? NotificationStartDate { get; set; }
    public DateTime? NotificationEndDate { get; set; }
    public DateTime? NotificationDate { get; set; }

    public HrComponentNotificationType Type { get; set; }

    public int? ParentId { get; set; }
    public int? ElementId { get; set; }
    public int? DictionaryId { get; set; }
    public int? ApplicationId { get; set; }

    public string Subject { get; set; }
    public string UserTemplate { get; set; }
    public string ManagerTemplateMulti { get; set; }

    public ICollection<int> Roles { get; set; }
    public ICollection<int> RolesToSend { get; set; }
    public ICollection<string> ElementDictionaryValues { get; set; }
    /// <summary>
    /// Only this collection starts as an empty list, so it is not null unless set so; Roles,
    /// RolesToSend and ElementDictionaryValues start as null.
    /// </summary>
    public ICollection<string> ExcludedUserIds { get; set; } = new List<string>();
    public string Name { get; set; }

    public bool SendToUser { get; set; }
    public bool SendToManager { get; set; }
    public bool SendToSupervisorUpperInStructure { get; set; }
    public bool UseApplicationEndDate { get; set; }
    public bool UseApplicationCreateDate { get; set; }
    public bool UseExpirationStartDate { get; set; }
    public bool UseExpirationEndDate { get; set; }
    public bool UseColoring { get; set; }
}
public class ManageHrComponentNotificationCommandValidator : AbstractValidator<ManageHrComponentNotificationCommand>
{
    public ManageHrComponentNotificationCommandValidator()
    {
        // For a string, NotEmpty fails on null, empty or whitespace-only values.
        RuleFor(x => x.Name).NotEmpty()
            .WithMessage("Name can't be empty");
        // For a collection, NotEmpty fails on null or on a collection with no items; RolesToSend
        // has no rule.
        RuleFor(x => x.Roles).NotEmpty()
            .WithMessage("Roles can't be empty");
    }
}
