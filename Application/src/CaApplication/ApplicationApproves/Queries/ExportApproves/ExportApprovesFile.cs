/*
 * Holds a finished export as raw bytes with its content type and download name.
 */
namespace Application.CaApplication.ApplicationApproves.Queries.ExportApproves;

public sealed record ExportApprovesFile(byte[] FileContent, string ContentType, string FileName);
