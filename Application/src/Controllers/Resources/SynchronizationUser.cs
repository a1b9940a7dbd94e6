/*
 * Represents a user record used for synchronization and compares it with an existing application
 * user. Equals decides whether the stored data already matches. GenerateEmail and GenerateUserName
 * fill in missing values by delegating to CompanyService and to helpers on the ApplicationUser
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Repositories;
using AutoMapper;
using Domain;
using Domain.Common;
using Application.CaInfrastructure.Common;
using CsvHelper;
using CsvHelper.Configuration;
using Task = System.Threading.Tasks.Task;

namespace Application.Controllers.Resources
{
    public class SynchronizationUser
    {
        public int ForeignId { get; set; }
        public bool Blocked { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Pesel { get; set; }
        public string Phone { get; set; }
        public string LastName { get; set; }
        public string LoginAD { get; set; }
        public DateTime BirthDate { get; set; }
        public IEnumerable<string> Roles { get; set; }

        public SynchronizationUser()
        {
            Roles = new List<string>();
        }

        /// <summary>
        /// Roles are concatenated without a separator, so ["a", "b"] prints as ab; Pesel is not
        /// included in the output.
        /// </summary>
        public override string ToString()
        {
            return $"[SynchronizationUser]ForeignId:{ForeignId},UserName:{UserName},Email:{Email},FirstName:{FirstName}," +
                   $",Phone:{Phone}LastName:{LastName},BirthDate:{BirthDate},LoginAD:{LoginAD},Blocked:{Blocked}," +
                   $"Roles:{String.Concat(Roles)}";
        }

        /// <summary>
        /// Compares field by field and returns false at the first difference. UserName is compared
        /// only when this record has one, and the names ignore case, while Pesel, phone and email
        /// use exact ordinal comparison. Birth dates match on day, month and year only, so a
        /// different time of day is ignored. Requires non-null user.FirstName and user.LastName,
        /// and a non-null userCompany.UserName when UserName is set.
        /// </summary>
        public bool Equals(ApplicationUser user, ApplicationUserCompany userCompany)
        {

            if (!string.IsNullOrWhiteSpace(UserName) && !userCompany.UserName.Equals(UserName, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (user.BirthDate.Day != BirthDate.Day || user.BirthDate.Month != BirthDate.Month || user.BirthDate.Year != BirthDate.Year)
                return false;

            if (user.Pesel != Pesel)
                return false;

            if (userCompany.PhoneNumber != Phone)
                return false;

            if (!user.FirstName.Equals(FirstName, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (!user.LastName.Equals(LastName, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (userCompany.Email != Email)
                return false;

            if (userCompany.Disabled != Blocked)
                return false;

            return true;
        }


        /// <summary>
        /// Keeps a non-blank Email; otherwise it builds one from FirstName and LastName through
        /// CompanyService.GenerateEmail.
        /// </summary>
        public string GenerateEmail(EmailConfig config, string domain)
        {
            if (!string.IsNullOrWhiteSpace(Email))
                return Email;

            return CompanyService.GenerateEmail(config, domain, FirstName, LastName);
        }

        /// <summary>
        /// Metoda zwraca unikalną nazwę użytkownika, generując ją w oparciu o dane użytkownika i <see cref="LoginConfig"/>, gdy podana jest pusta lub zajęta
        /// </summary>
        public string GenerateUserName(LoginConfig config, string loginPrefix, string loginSufix, ICollection<ApplicationUser> users, string userId = null)
        {
            // A blank UserName falls back to generation. userId is passed to both helpers, along
            // with every personal field the generator uses.
            if (string.IsNullOrWhiteSpace(UserName))
                return users.GenerateUniqueUserName(config, loginPrefix, loginSufix, FirstName, LastName, Email, Phone, Pesel, userId, BirthDate);

            // A given name that UserNameExists reports as free for userId is kept unchanged; a
            // taken name falls through to generation.
            if (!users.UserNameExists(UserName, userId))
                return UserName;

            return users.GenerateUniqueUserName(config, loginPrefix, loginSufix, FirstName, LastName, Email, Phone, Pesel, userId, BirthDate);
        }
    }
}
