/*
 * Deep link produced for a QR login code, with its expiry time.
 */
namespace Application.CaApplication.Authentications.Command.QrLogin;

public sealed record IssueQrLoginCodeResult(
    string DeepLink,
    DateTime ExpiresAt);
