/*
 * E-mail authentication methods: UsernameAndPassword 0, OAuth2 1.
 */
namespace Domain.Enums;

public enum EmailAuthMethod
{
    UsernameAndPassword = 0,
    OAuth2 = 1
}
