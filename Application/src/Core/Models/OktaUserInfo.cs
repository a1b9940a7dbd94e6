/*
 * Immutable record holding a user's subject identifier, email address and whether that email is
 * verified.
 */
namespace Application.Core.Models;

public sealed record OktaUserInfo(string Sub, string Email, bool Email_verified);
