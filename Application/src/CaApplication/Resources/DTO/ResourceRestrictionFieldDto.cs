/*
 * Pairs a field Id with its restriction settings from the domain layer.
 */
using Domain.Dto;
using MediatR;

namespace Application.CaApplication.Resources.DTO;

public record ResourceRestrictionFieldDto(int Id, AdditionalResourceFieldRestrictions Restrictions);
