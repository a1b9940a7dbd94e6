/*
 * MediatR request for a company's list of PublicTransportRcpModel items, with an optional
 * StartDate.
 */
using Application.Core.Models.Dto;
using MediatR;

namespace Application.CaApplication.WorkTimes.Queries.ExportRcp;

public record PublicRcpQuery(Guid CompanyId, DateTime? StartDate) : IRequest<List<PublicTransportRcpModel>>;
