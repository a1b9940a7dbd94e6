/*
 * Extension helpers over user lists: they read role and group ids from user structure DTOs, find a
 * user by name and birth date, and produce a username no other user has. GenerateUniqueUserName
 * builds a candidate from the login configuration and probes UserNameExists with growing numeric
 * suffixes until one is free.
 */
using Application.Core.Container;
using Domain;
using Domain.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.CaInfrastructure.Common
{
    public static class ApplicationUserStructureExtensions
    {
        /// <summary>
        /// An unknown userId yields an empty list, not null. With useCanCopyFlag set, only roles
        /// marked CanCopyToDeputy are returned, and duplicate role ids are kept.
        /// </summary>
        public static List<int> GetUserRolesIds(this List<Core.Models.Dto.ApplicationUserStructureDto> users, string userId, bool useCanCopyFlag = false)
        {
            var list = new List<int>();
            var user = users.FirstOrDefault(c => c.Id == userId);
            if (user == null)
            {
                return list;
            }
            var roles = !useCanCopyFlag ? user.Roles : user.Roles.Where(r => r.CanCopyToDeputy);
            foreach (var role in roles)
            {
                list.Add(role.RoleId);
            }
            return list;
        }

        /// <summary>
        /// Same lookup as for roles: an unknown user gives an empty list.
        /// </summary>
        public static List<int> GetUserGroupIds(this List<Core.Models.Dto.ApplicationUserStructureDto> users, string userId)
        {
            var list = new List<int>();
            var user = users.FirstOrDefault(c => c.Id == userId);
            if (user == null)
            {
                return list;
            }
            foreach (var role in user.Groups)
            {
                list.Add(role.GroupId);
            }
            return list;
        }
    }

    public static class CacheExtensions
    {
        public static ApplicationUser UserTryFind(this ICache userCache, string firstName, string lastName, DateTime birthday)
        {
            return userCache.Users.UserTryFind(firstName, lastName, birthday);
        }

        public static ApplicationUser UserTryFind(this List<ApplicationUser> list, string firstName, string lastName, DateTime birthday)
        {
            // Birthdays before 1900 never match, so a default DateTime.MinValue birthday returns
            // null without scanning the list.
            if (birthday.Year < 1900)
            {
                return null;
            }
            // Trimmed lengths are summed so string.Create allocates once; first and last name are
            // joined without a separator.
            var stringLength = firstName.AsSpan().Trim().Length + lastName.AsSpan().Trim().Length;
            var fullname = string.Create(stringLength, (firstName, lastName), (span, tuple) =>
            {
                ReadOnlySpan<char> spanLocalFirstName = tuple.Item1.AsSpan().Trim();
                ReadOnlySpan<char> spanLocalLastName = tuple.Item2.AsSpan().Trim();
                spanLocalFirstName.CopyTo(span);
                spanLocalLastName.CopyTo(span.Slice(spanLocalFirstName.Length));
            });
            // Compares with the stored FirstName + LastName, untrimmed and case-insensitive, and
            // only the date part of the birth dates. For example, " Ab " and "Cd" give "AbCd".
            return list.FirstOrDefault(c => (c.FirstName + c.LastName).Equals(fullname, StringComparison.InvariantCultureIgnoreCase) && c.BirthDate.Date == birthday.Date);
        }

        public static string GenerateUniqueUserName(this ICollection<ApplicationUser> list, LoginConfig loginConfig, string loginPrefix, string loginSufix, string firstName,
            string lastName, string email, string phoneNumber, string pesel, string userId = null, DateTime? birthDate = null)
        {
            // The prefixed and suffixed name is the result when the first candidate is free; the
            // raw name without prefix and suffix is the base for numbered retries.
            var userName = Application.Core.Repositories.CompanyService.GenerateUserName(loginConfig, firstName, lastName, email, phoneNumber, pesel, loginPrefix, loginSufix, birthDate);
            var userNameRaw = Application.Core.Repositories.CompanyService.GenerateUserName(loginConfig, firstName, lastName, email, phoneNumber, pesel, null, null, birthDate);
            var unique = false;
            var index = 0;
            var numberOfException = 0;
            // Checks prefix+raw+suffix, then prefix+raw+1+suffix, and so on. For example, with
            // prefix "p", raw "ab" and suffix "x", a taken "pabx" leads to checking "pab1x".
            while (!unique)
            {
                var tempUserName = userNameRaw;
                if (index > 0)
                {
                    tempUserName += index.ToString();
                }
                if (!list.UserNameExists(loginPrefix + tempUserName + loginSufix, userId))
                {
                    unique = true;
                }
                else
                {
                    numberOfException++;
                    index++;
                }
                // After 101 taken candidates it throws instead of looping further.
                if (numberOfException > 100)
                {
                    throw new ArgumentOutOfRangeException("throwed by GenerateUniqueUserName");
                }
            }
            if (index > 0)
            {
                // When a number was needed, the result is rebuilt from the raw name in exactly the
                // form that was found free.
                userName = loginPrefix + userNameRaw + index.ToString() + loginSufix;
            }
            return userName;
        }

        /// <summary>
        /// Matches every company username of each user without regard to case. When userId is
        /// given, that user's own names are ignored, so keeping a user's current name still counts
        /// as free.
        /// </summary>
        public static bool UserNameExists(this ICollection<ApplicationUser> list, string userName, string userId = null)
        {
            if (string.IsNullOrWhiteSpace(userId))
            {
                return list.Any(c => c.ApplicationUserCompany.Any(uc => uc.UserName.Equals(userName, StringComparison.InvariantCultureIgnoreCase)));
            }
            else
            {
                return list.Any(c => c.Id != userId && c.ApplicationUserCompany.Any(uc => uc.UserName.Equals(userName, StringComparison.InvariantCultureIgnoreCase)));
            }
        }
    }

}
