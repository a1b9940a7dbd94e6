/*
 * Contract for password and sign-in rules: password lifetime validity, validating a password for a
 * user, and a company's password config. Each Strong member takes a list of company ids and
 * returns a single bool or int for those companies together.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain;

namespace Application.Core
{
    public interface ISecurityRepository
    {
        Task<bool> PasswordLifeTimeValid(ApplicationUser user);
        /// <summary>
        /// Whether two-factor sign-in applies to the user with this login.
        /// </summary>
        Task<bool> TwoFactorEnabled(string userName);
        /// <summary>
        /// Returns a string for the password check, not a bool.
        /// </summary>
        Task<string> ValidatePassword(string password, ApplicationUser user);
        Task<PasswordConfig> GetPasswordConfigAsync(Guid companyId);
        Task<bool> StrongCapitalLetter(List<Guid> companyIds);
        Task<int> StrongLengthOfPassword(List<Guid> companyIds);
        Task<bool> StrongDigit(List<Guid> companyIds);
        Task<bool> StrongSpecialCharacter(List<Guid> companyIds);
        Task<int> StrongNumberOfPasswordsBack(List<Guid> companyIds);
        Task<int> StrongPasswordLifeTime(List<Guid> companyIds);
        Task<int> StrongNotifyDaysBeforePasswordExpiry(List<Guid> companyIds);
        Task<bool> StrongLowerLetter(List<Guid> companyIds);
    }
}
