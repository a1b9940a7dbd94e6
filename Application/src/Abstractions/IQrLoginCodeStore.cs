/*
 * Contract for keeping a QR login code entry for a set time and taking it back out by code.
 */
namespace Application.Abstractions;

public interface IQrLoginCodeStore
{
    void Store(string code, QrLoginCodeEntry entry, TimeSpan ttl);
    bool TryConsume(string code, out QrLoginCodeEntry entry);
}
