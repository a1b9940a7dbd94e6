/*
 * Wraps DevExtreme load options in a loan list query that is typed to return a LoadResult, and
 * marks it with ISecureLoggingBehaviour.
 */
using Application.CaApplication.Common.Interfaces;
using Application.DevExtreme;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries;

public sealed record LoanListViewQuery(DataSourceLoadOptions LoadOptions)
: IQuery<LoadResult>, ISecureLoggingBehaviour;
