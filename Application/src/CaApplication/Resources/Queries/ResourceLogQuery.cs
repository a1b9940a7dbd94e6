/*
 * Defines a query message that carries data-source load options and expects a DevExtreme
 * LoadResult.
 */
using Application.DevExtreme;
using Domain.TempAbstractions.Messaging;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.Common;

namespace Application.CaApplication.Resources.Queries;

public record ResourceLogQuery(DataSourceLoadOptions LoadOptions) : IQuery<LoadResult>;
