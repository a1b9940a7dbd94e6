/*
 * Writes a UniKd CSV to a path, matching IJobManager.EnqueueUniKdExport's arguments, or returns
 * its bytes; lists RCP models from an optional start date.
 */
using Application.Core.Models.Dto;

namespace Application.Core.Service;

public interface IExportService
{
    Task UniKdCsvExport(Guid companyId, string filePath);

    Task<byte[]> UniKdCsvExportToBytes(Guid companyId);

    IEnumerable<TransportRcpModel> GetExportRcpModels(Guid companyId, DateTime? startDate = null);

    IEnumerable<MarkedTransportRcpModel> GetMarkedTransportRcpModels(Guid companyId, DateTime? startDate = null);
}
