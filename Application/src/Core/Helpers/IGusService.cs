/*
 * Fetches a contractor asynchronously, looked up by its nip string.
 */
namespace Application.Core.Helpers;

public interface IGusService
{
    Task<GusContractor> GetContractorByNip(string nip);
}
