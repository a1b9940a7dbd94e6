/*
 * Fills placeholders in an application's print HTML templates with data about the requesting user,
 * the owner of a submitted user application, their company and their HR component values, then
 * optionally drops prints the owner may not see. Handle loads the print list, either from the
 * application's templates or from the content stored on the user application. Each print is copied
 * into one pooled StringBuilder, where fixed keys are replaced first and then User and Company
 * regex matches are resolved. The helper methods look up HR component ids, format values and
 * filter values by date or prints by role and group.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Helpers;
using Domain.StringBuilderPools;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Text.RegularExpressions;

namespace Application.CaApplication.Applications.Queries.GetApplicationPrint
{
    public partial class GetApplicationPrintQueryHandler : IRequestHandler<GetApplicationPrintQuery, List<ApplicationPrintResource>>
    {
        /// <summary>
        /// Used both for the application and user-application queries and for the HR component and
        /// company lookups in the helpers.
        /// </summary>
        private readonly IAppDbContext context;
        /// <summary>
        /// Resolves users by id, both the requester and the user-application owner.
        /// </summary>
        private readonly ICache userCache;
        /// <summary>
        /// Passed through to GetElementValues when the HR values of the owner are read.
        /// </summary>
        private readonly ICacheManager cacheManager;

        public GetApplicationPrintQueryHandler(IAppDbContext context, ICache userCache, ICacheManager cacheManager)
        {
            this.context = context;
            this.userCache = userCache;
            this.cacheManager = cacheManager;
        }

        #region Patterns
        /// <summary>
        /// Simple keys are swapped by plain text replacement before the regex passes run; the
        /// lower-case variants insert the same value with its first letter lowered.
        /// </summary>
        private const string UserDisplayNameUpperKey = "[UserDisplayName]";
        private const string UserDisplayNameLowerKey = "[userDisplayName]";
        private const string UserOwnerNameUpperKey = "[UserOwnerName]";
        private const string UserGroupUpperKey = "[UserGroup]";
        private const string UserGroupLowerKey = "[userGroup]";
        private const string CommonDateTodayKey = "[DateToday]";
        private const string ApplicationCreatedDateKey = "[ApplicationDate]";
        [System.Text.RegularExpressions.GeneratedRegex(@"\[(([^:]*):)?User:(.*?):(.*?)((:[^:]*)(@\w+:\S+)*)?\]")]
        private static partial Regex UserHrValueRegex();
        private static readonly Regex UserHrValuePattern = UserHrValueRegex();
        /// <summary>
        /// Group 2 is an optional prefix, group 3 the company property name and group 5 an optional
        /// suffix; "[Company:NIP]" has an empty prefix and suffix.
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex(@"\[(([^:]*):)?Company:(.*?)(:([^:]*))?\]")]
        private static partial Regex CompanyValueRegex();
        private static readonly Regex CompanyValuePattern = CompanyValueRegex();
        #endregion

        /// <summary>
        /// Returns an empty list when the application does not use prints, and throws
        /// NotFoundException when it does not exist. Without a user application and without
        /// filtering, the raw templates come back with no placeholders replaced.
        /// </summary>
        public async Task<List<ApplicationPrintResource>> Handle(GetApplicationPrintQuery request, CancellationToken cancellationToken)
        {
            // Decides the source of the prints, the owner whose data fills them and the date used
            // for [ApplicationDate].
            var userApplicationProvided = request.UserApplication != null;

            // Null role and group lists are turned into empty lists here, so the later Count
            // checks in FilterByRolesAndGroups have a list to read.
            var application = await context.Applications
                .AsNoTracking()
                .Select(x => new
                {
                    x.Id,
                    ApplicationPrints = x.ApplicationPrints
                        .Select(p => new ApplicationPrint()
                        {
                            Id = p.Id,
                            Name = p.Name,
                            PrintHtml = p.PrintHtml,
                            AddAcceptanceInfo = p.AddAcceptanceInfo,
                            ApplicationId = p.ApplicationId,
                            RoleIds = p.RoleIds ?? new(),
                            GroupIds = p.GroupIds ?? new()
                        })
                        .ToList(),
                    x.UsePrint
                })
                .FirstOrDefaultAsync(x => x.Id == request.ApplicationId, cancellationToken);

            if (application == null)
                throw new NotFoundException(nameof(Application), request.ApplicationId);

            if (!application.UsePrint)
                return new List<ApplicationPrintResource>();

            // The requester fills [UserDisplayName] and [UserGroup], while the HR and owner
            // placeholders use userApplicationOwner.
            var owner = userCache.Find(request.RequestedUserId);

            // Falls back to the requester when no user application is given, so both variables
            // point to the same user.
            var userApplicationOwner = userApplicationProvided ? userCache.Find(request.UserApplication?.OwnerId) : owner;

            List<ApplicationPrintResource> printResources;

            if (userApplicationProvided)
            {
                // A submitted user application uses the print contents it stores rather than the
                // application's current templates.
                var printTerms = await context.UserApplications
                                               .Where(x => x.Id == request.UserApplication.Id)
                                               .Select(x => x.TermsAcceptedContents)
                                               .FirstOrDefaultAsync(cancellationToken);

                printResources = printTerms.Select(x => new ApplicationPrintResource(x.Id, x.Name, x.PrintHtml, x.AddAcceptanceInfo, x.RoleIds ?? new(), x.GroupIds ?? new()))
                                            .ToList();
            }
            else
            {
                printResources = application.ApplicationPrints
                                            .Select(x => new ApplicationPrintResource(x.Id, x.Name, x.PrintHtml, x.AddAcceptanceInfo, x.RoleIds, x.GroupIds))
                                            .ToList();

                if (!request.UseFiltering)
                    return printResources;
            }

            // One builder is reused for every print and cleared at the start of each iteration;
            // disposing it at the end of the using block releases the pooled instance.
            using (var pooledStringBuilder = StringBuilderPool.Acquire())
            {
                var sb = pooledStringBuilder.Builder;
                foreach (var printResource in printResources)
                {
                    // Prints with no HTML, or requests with no user id, are left unchanged but
                    // still go through the role and group filter below.
                    if (string.IsNullOrWhiteSpace(printResource.PrintHtml) || string.IsNullOrWhiteSpace(request.RequestedUserId))
                        continue;

                    sb.Clear().Append(printResource.PrintHtml);

                    var applicationDate = userApplicationProvided ? request.UserApplication.Created.ToString("yyyy-MM-dd") : DateTime.Today.ToString("yyyy-MM-dd");
                    // Takes the first group of the requester that is flagged Worker or WorkerErp;
                    // with no such group the name is null.
                    var userGroupName = owner.Groups.FirstOrDefault(x => x.Worker || x.WorkerErp)?.Group.Name;

                    sb.Replace(UserDisplayNameUpperKey, owner.DisplayName);
                    sb.Replace(UserDisplayNameLowerKey, owner.DisplayName.ToLowerFirstLetter());
                    sb.Replace(UserOwnerNameUpperKey, userApplicationOwner?.DisplayName ?? UserOwnerNameUpperKey);
                    sb.Replace(CommonDateTodayKey, DateTime.Today.ToString("yyyy-MM-dd"));
                    sb.Replace(ApplicationCreatedDateKey, applicationDate);
                    sb.Replace(UserGroupLowerKey, userGroupName.ToLowerFirstLetter());
                    sb.Replace(UserGroupUpperKey, userGroupName.ToUpperFirstLetter());

                    // Matches are taken from the original template text, and each match.Value is
                    // then replaced in the builder, which already holds the simple-key
                    // replacements.
                    var matches = UserHrValuePattern.Matches(printResource.PrintHtml);
                    var companyMatches = CompanyValuePattern.Matches(printResource.PrintHtml);

                    foreach (Match match in matches.Where(x => x.Groups.Count > 0))
                    {
                        var firstPart = match.Groups[2].Value;
                        var element = match.Groups[3].Value;
                        var secondPart = match.Groups[4].Value;
                        // Drops the leading colon of group 6, so ":!" becomes the suffix "!".
                        var variables = match.Groups[6].Value.Length > 0 ? match.Groups[6].Value.Substring(1) : string.Empty;
                        // Splitting on '@' leaves an empty first entry, which matches none of the
                        // checks below.
                        var parameters = match.Groups[7].Value.Split("@");
                        DateTime? startDate = null;
                        DateTime? endDate = null;
                        bool useEndDateOnly = false;
                        bool useStartDateOnly = false;
                        bool useEmptyIfNotFound = false;
                        string order = string.Empty;
                        // Checks are made on the upper-cased token and the first one that matches
                        // wins, so "STARTDATE:" and "ENDDATE:" are tested before the shorter flag
                        // names.
                        foreach (var p in parameters)
                        {
                            var pUpper = p.ToUpper();
                            if (pUpper.Contains("STARTDATE:"))
                            {
                                startDate = pUpper.Split(":")[1].ToDateTime("yyyy-MM-dd");
                            }
                            else if (pUpper.Contains("ENDDATE:"))
                            {
                                endDate = pUpper.Split(":")[1].ToDateTime("yyyy-MM-dd");
                            }
                            else if (pUpper.Contains("SGETDATE"))
                            {
                                useStartDateOnly = true;
                            }
                            else if (pUpper.Contains("EGETDATE"))
                            {
                                useEndDateOnly = true;
                            }
                            else if (pUpper.Contains("SEMPTY"))
                            {
                                useEmptyIfNotFound = true;
                            }
                            else if (pUpper.Contains("ORDER"))
                            {
                                // Takes the text after the colon and keeps it only when it is ASC
                                // or DESC; any other value is discarded.
                                order = pUpper.Split(":")[1];
                                if (!order.Equals("DESC", StringComparison.InvariantCultureIgnoreCase) && !order.Equals("ASC", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    order = string.Empty;
                                }
                            }
                        }

                        // A date range turns the placeholder into a list of every matching value
                        // instead of a single value.
                        var isMultiValue = startDate != null || endDate != null;

                        // Both names are looked up among the company's HR components; a blank or
                        // unknown name gives null.
                        var userHrElementId = await GetElementIdByName(element, request.CompanyId, cancellationToken);
                        var metaId = await GetElementIdByName(secondPart, request.CompanyId, cancellationToken);

                        if (isMultiValue)
                        {
                            string value = "";

                            if (userHrElementId != null)
                            {
                                var hrValues = userApplicationOwner.GetElementValues(userHrElementId.Value, metaId, cacheManager);

                                // Each value is keyed by its start date, with a missing start date
                                // mapped to DateTime.MinValue, so those values sort last in the
                                // default descending order.
                                var values = FilterComponentByParameters(hrValues, startDate, endDate)
                                    .Select(x => new KeyValuePair<DateTime, ComponentValue<int>>(x.StartDate.ToDateTime() ?? DateTime.MinValue, x));

                                // Only an explicit ASC sorts oldest first; DESC or no order both
                                // sort newest first.
                                values = order == "ASC"
                                    ? values.OrderBy(x => x.Key)
                                    : values.OrderByDescending(x => x.Key);

                                var elementHrValues = values
                                    .Select(x => x.Value);

                                // Each value gets its own prefix and suffix: values "A" and "B"
                                // with prefix "- " and suffix ";" give "- A;- B;".
                                foreach (var element_hr in elementHrValues)
                                {
                                    if (useStartDateOnly && userHrElementId != null)
                                    {
                                        var value_ = element_hr.StartDate.ToDateTime()?.ToString("yyyy-MM-dd");
                                        // Empty dates are skipped unless SEMPTY was given; in that
                                        // case the prefix and suffix are still written around an
                                        // empty value.
                                        if (!string.IsNullOrEmpty(value_) || useEmptyIfNotFound)
                                        {
                                            value += firstPart + CaseVariant(element, value_) + variables;
                                        }
                                    }
                                    else if (useEndDateOnly && userHrElementId != null)
                                    {
                                        var value_ = element_hr.EndDate.ToDateTime()?.ToString("yyyy-MM-dd");
                                        if (!string.IsNullOrEmpty(value_) || useEmptyIfNotFound)
                                        {
                                            value += firstPart + CaseVariant(element, value_) + variables;
                                        }
                                    }
                                    else
                                    {
                                        value += firstPart + CaseVariant(element, element_hr.Value) + variables;
                                    }
                                }
                                sb.Replace(match.Value, value);
                            }
                            else
                            {
                                // An unknown HR component in range mode removes the placeholder.
                                sb.Replace(match.Value, value);
                            }

                        }
                        else if (useStartDateOnly && userHrElementId != null)
                        {
                            // Without a date range, only the first value returned is used for
                            // SGETDATE and EGETDATE.
                            var hrValues = userApplicationOwner.GetElementValues(userHrElementId.Value, metaId, cacheManager);

                            string value = hrValues.FirstOrDefault()?.StartDate.ToDateTime()?.ToString("yyyy-MM-dd");
                            if (!string.IsNullOrEmpty(value) || useEmptyIfNotFound)
                            {
                                sb.Replace(match.Value, firstPart + CaseVariant(element, value) + variables);
                            }
                            else sb.Replace(match.Value, string.Empty);
                        }
                        else if (useEndDateOnly && userHrElementId != null)
                        {
                            var hrValues = userApplicationOwner.GetElementValues(userHrElementId.Value, metaId, cacheManager);

                            string value = hrValues.FirstOrDefault()?.EndDate.ToDateTime()?.ToString("yyyy-MM-dd");
                            if (!string.IsNullOrEmpty(value) || useEmptyIfNotFound)
                            {
                                sb.Replace(match.Value, firstPart + CaseVariant(element, value) + variables);
                            }
                            else sb.Replace(match.Value, string.Empty);
                        }
                        else
                        {
                            // The plain case reads one HR value, and any text that parses as a
                            // date is rewritten as yyyy-MM-dd.
                            var element_ = userApplicationOwner.TryGetHrValue(request.CompanyId, userHrElementId, metaId);
                            if (DateTime.TryParse(element_, out var dateTime))
                            {
                                element_ = dateTime.ToString("yyyy-MM-dd");
                            }
                            // An empty value removes the whole placeholder, prefix and suffix
                            // included, unless SEMPTY was given.
                            if (!string.IsNullOrEmpty(element_) || useEmptyIfNotFound)
                            {
                                sb.Replace(match.Value, firstPart + CaseVariant(element, element_) + variables);
                            }
                            else sb.Replace(match.Value, string.Empty);
                        }
                    }

                    if (companyMatches.Count > 0)
                    {

                        // The company is loaded only when the template has at least one Company
                        // placeholder.
                        var company = await GetCompanyById(request.CompanyId, cancellationToken);

                        foreach (Match match in companyMatches.Where(x => x.Groups.Count > 0))
                        {
                            var firstPart = match.Groups[2].Value;
                            var element = GetCompanyProperty(match.Groups[3].Value, company);
                            var secondPart = match.Groups[5].Value;

                            // Unknown property names and empty company fields both remove the
                            // whole placeholder.
                            if (!string.IsNullOrEmpty(element))
                            {
                                sb.Replace(match.Value, firstPart + element + secondPart);
                            }
                            else
                            {
                                sb.Replace(match.Value, string.Empty);
                            }
                        }
                    }
                    // Escaped angle brackets are turned back into markup after all replacements.
                    sb.Replace("&lt;", "<");
                    sb.Replace("&gt;", ">");
                    printResource.PrintHtml = sb.ToString();
                }

                // Filtering runs after filling and uses the user-application owner, not the
                // requester.
                if (request.UseFiltering)
                    FilterByRolesAndGroups(ref printResources, userApplicationOwner, request.CompanyId);

                return printResources;
            }
        }

        /// <summary>
        /// Accepts the component name with either an upper or a lower first letter, so "salary" and
        /// "Salary" find the same component in the given company.
        /// </summary>
        private async Task<int?> GetElementIdByName(string name, Guid companyId, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            return (await context.HrComponents
                .Select(x => new { x.Id, x.CompanyId, x.Name })
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && (x.Name == name.ToUpperFirstLetter() || x.Name == name.ToLowerFirstLetter())
                    , cancellationToken))?.Id;
        }

        private async Task<Company> GetCompanyById(Guid companyId, CancellationToken cancellationToken)
        {
            return await context.Companies
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == companyId, cancellationToken);
        }

        /// <summary>
        /// Copies the capitalization of the first character of the placeholder name onto the value,
        /// so a lower-case element name yields a value with its first letter lowered; an empty
        /// value yields an empty string.
        /// </summary>
        private static string CaseVariant(string text, string element)
        {
            if (string.IsNullOrEmpty(element))
                return string.Empty;

            return char.IsUpper(text[0]) ? element.ToUpperFirstLetter() : element.ToLowerFirstLetter();
        }

        /// <summary>
        /// Keeps values whose period overlaps the requested range; a missing end date counts as
        /// open-ended for the start bound, and a missing start date counts as open-ended for the
        /// end bound.
        /// </summary>
        private IEnumerable<ComponentValue<int>> FilterComponentByParameters(List<ComponentValue<int>> componentValues,
                DateTime? startDate, DateTime? endDate)
        {
            var result = componentValues.AsEnumerable();

            if (startDate.HasValue)
            {
                // Converted with ToUnixTimestamp so it compares in the same unit as the stored
                // StartDate and EndDate values.
                var startDateMilliseconds = startDate.Value.ToUnixTimestamp();
                result = result.Where(x => x.EndDate == null || x.EndDate >= startDateMilliseconds);
            }
            if (endDate.HasValue)
            {
                var endDateMilliseconds = endDate.Value.ToUnixTimestamp();
                result = result.Where(x => x.StartDate == null || x.StartDate <= endDateMilliseconds);
            }

            return result;
        }

        /// <summary>
        /// Maps each recognized property name to a company field; the lower-case variants of the
        /// name, where present, lower the first letter of the value, and any other name gives null.
        /// </summary>
        private static string GetCompanyProperty(string name, Company company)
        {
            return name switch
            {
                "Nazwa" => company.Name,
                "nazwa" => company.Name.ToLowerFirstLetter(),
                "NIP" => company.Nip,
                "Kod pocztowy" => company.PostalCode,
                "Miejscowość" => company.City,
                "miejscowość" => company.City.ToLowerFirstLetter(),
                "Ulica" => company.Street,
                "ulica" => company.Street.ToLowerFirstLetter(),
                "Numer budynku" => company.HouseNumber,
                "Numer lokalu" => company.ApartmentNumber,
                _ => null,
            };
        }
        /// <summary>
        /// A print with no roles and no groups is always kept, and the user named "admin" keeps
        /// every print. With both lists set, the owner needs one matching role and one matching
        /// group; with only one list set, one match in it is enough.
        /// </summary>
        private static void FilterByRolesAndGroups(ref List<ApplicationPrintResource> printResources, ApplicationUser owner, Guid companyId)
        {
            // Walking backwards keeps RemoveAt from shifting the indexes that are still to be
            // visited.
            for (int i = printResources.Count - 1; i >= 0; i--)
            {
                if (printResources == null || printResources.Count == 0)
                    return;

                var printResource = printResources[i];

                bool hasRoles = printResource.RoleIds.Count > 0;
                bool hasGroups = printResource.GroupIds.Count > 0;

                if (hasRoles || hasGroups)
                {
                    if (owner?.UserName != "admin")
                    {
                        // With no owner, neither check can pass, so every print that has
                        // restrictions is removed.
                        bool hasRole = hasRoles && owner != null && owner.GetUserRoleIds(companyId).Intersect(printResource.RoleIds).Any();
                        bool hasGroup = hasGroups && owner != null && owner.GetUserGroupIds(companyId).Intersect(printResource.GroupIds).Any();

                        if (!((hasRoles && hasGroups ? (hasRole && hasGroup) : (hasRole || hasGroup))))
                        {
                            printResources.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }
}
