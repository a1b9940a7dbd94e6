/*
 * Declares a query that carries grid load options and expects a DevExtreme LoadResult.
 */
using Application.CaApplication.Common.Interfaces;
using Application.DevExtreme;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries {

    /// <summary>
    /// global:: stops DevExtreme resolving to the enclosing Application.DevExtreme namespace.
    /// </summary>
    public sealed record LoanListReportViewQuery(DataSourceLoadOptions LoadOptions) : IQuery<global::DevExtreme.AspNet.Data.ResponseModel.LoadResult>, ISecureLoggingBehaviour;

}
