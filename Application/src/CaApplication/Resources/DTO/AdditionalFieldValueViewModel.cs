/*
 * Immutable record holding one additional field's name, value, owner-visibility flag and optional
 * role Id.
 */
using MediatR;

namespace Application.CaApplication.Resources.DTO;

public record AdditionalFieldValueViewModel(
    int Id,
    string Name,
    string Value,
    bool ShowToOwner,
    int? PermittedRoleId);
