/*
 * Requests one work-time import configuration by id, answered as a
 * WorkTimeImportConfigurationBrief.
 */
using MediatR;
using AutoMapper.QueryableExtensions;
using Application.CaApplication.Common.Mappings;
using Domain;

namespace Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfiguration;

public record GetWorkTimeImportConfigurationQuery(int Id) : IRequest<WorkTimeImportConfigurationBrief>;
