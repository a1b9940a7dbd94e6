/*
 * An ASP.NET Core API controller under api/company that reads and edits the settings of one
 * company, almost always the one named by GuidCompanyId or CompanyId from the base controller.
 * Most actions follow one shape. Reads project a single Companies row into a card DTO and answer
 * 404 when it is missing. Writes load the tracked row, copy the body's fields onto it and commit,
 * through either _context.SaveChangesAsync or _unitOfWork.CompleteAsync, and several then notify
 * the hub service. The card reads blank or mask passwords, secrets and SMS credentials, and the
 * matching writes treat a placeholder as "keep the stored value". Two caches sit beside the
 * database and are kept current by the writes that change their data: IMemoryCache holds the theme
 * colour, and ICache holds users and the contact module. Logo files live in a per-company folder
 * and are served with ETag and Last-Modified revalidation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Application.Abstractions;
using Application.Core;
using Application.Core.Attributes;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Repositories.Job;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Dinner;
using Application.Core.Service;
using Application.Core.Service.Google;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.CaApplication.Companies;
using Application.CaInfrastructure.Services.File;
using Application.Mapping;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Dinners;
using Domain.Enums;
using Domain.Helpers;
using Domain.Jobs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Net.Http.Headers;

namespace Presentation.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user unless it carries AllowAnonymous; the policy on
    /// each action adds to this check and does not replace it.
    /// </summary>
    [Authorize]
	[Route("api/[controller]")]
    public class CompanyController : CoreController
    {
        /// <summary>
        /// Most actions query and change entities through this context directly, and its
        /// SaveChangesAsync writes every pending change on tracked entities in one call.
        /// </summary>
        private readonly IAppDbContext _context;
        private readonly ILogger<CompanyController> _logger;
        /// <summary>
        /// Shared cache used here for two things: the user list refreshed after a company is
        /// created, and the structure-and-contact module model kept per company id string.
        /// </summary>
        private readonly ICache _tempContainer;
        private readonly RoleManager<IdentityRole> _roleManager;
        private readonly ICompanyRepository _companyRepository;
        /// <summary>
        /// Called after some writes (SMS, timezone, details, addresses, creation) with the saved
        /// company, so it only ever sees values that are already committed.
        /// </summary>
        private readonly IAppHubService _hub;
        private readonly IApplicationUserRepository _userRepository;
        /// <summary>
        /// Commit point for actions that change entities loaded through repositories, and for the
        /// address and company-creation actions.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IApplicationRoleRepository _applicationRoleRepository;
        private readonly IHrComponentRepository _hr;
        private readonly IMapper _mapper;
        private readonly IDinnerRepository _dinnerRepository;
        /// <summary>
        /// Copied from the options once at construction; its Distribution decides which ERP
        /// integrators are offered in GetCardServerInfo and accepted in UpdateCardServerInfo.
        /// </summary>
        private readonly ErpSystemSettings _erpSystemSettings;
        private readonly IGoogleAuthService _googleAuthService;
        private readonly IFileService _fileService;
        /// <summary>
        /// Holds the primary theme colour per company under CompanyThemeKey(companyId);
        /// GetPrimaryColor fills it and SetPrimaryColor removes the entry.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        private readonly IJobManager _jobManager;
        private readonly IExportService _exportService;
        /// <summary>
        /// Root folder for logos; GenerateFileResponse and RemoveLogo both add the company id as a
        /// subfolder, so with an id g the path is company/logo/g.
        /// </summary>
        private const string CompanyLogoFolder = "company/logo";

        /// <summary>
        /// Only stores the injected services; no I/O or validation happens here, so a fault in any
        /// dependency shows up at the first action that uses it.
        /// </summary>
        public CompanyController(
            IAppDbContext context,
            ILogger<CompanyController> logger,
            ICache tempContainer,
            RoleManager<IdentityRole> roleManager,
            ICompanyRepository companyRepository,
            IAppHubService hub,
            IApplicationUserRepository userRepository,
            IUnitOfWork unitOfWork,
            IApplicationRoleRepository applicationRoleRepository,
			IHrComponentRepository hr,
            IMapper mapper,
            IDinnerRepository dinnerRepository,
            IOptions<ErpSystemSettings> erpSystemSettings,
            IGoogleAuthService googleAuthService,
            IFileService fileService,
            IMemoryCache memoryCache,
            IJobManager jobManager,
            IExportService exportService
            )
        {
            _unitOfWork = unitOfWork;
            _applicationRoleRepository = applicationRoleRepository;
            _hr = hr;
            _mapper = mapper;
            _dinnerRepository = dinnerRepository;
            _googleAuthService = googleAuthService;
            _fileService = fileService;
            _memoryCache = memoryCache;
            _jobManager = jobManager;
            _exportService = exportService;

            // Options are unwrapped here, so each controller instance works with the settings
            // value it got when it was constructed.
            _erpSystemSettings = erpSystemSettings.Value;
            _context = context;
            _logger = logger;
            _tempContainer = tempContainer;
            _roleManager = roleManager;
            _companyRepository = companyRepository;
            _hub = hub;
            _userRepository = userRepository;
        }

		/// <summary>
		/// Read-only list of the company's geographic localizations; AsNoTracking avoids tracking
		/// rows that are never saved, and a company with none gets an empty JSON array rather than
		/// 404.
		/// </summary>
		[Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("localization")]
        public async Task<IActionResult> GetCompanyLocalizations()
        {
			// Only the six listed columns go out in an anonymous object, so a new property on
			// CompanyLocalization stays hidden until it is added to this projection.
			var model = await _context.CompanyLocalizations
				.AsNoTracking()
				.Where(c => c.CompanyId == GuidCompanyId)
				.Select(localization => new
				{
					localization.Id,
					localization.Accuracy,
					localization.Latitude,
					localization.Longitude,
					localization.Name,
					localization.Description
				}).ToListAsync();

            return Ok(model);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpDelete("localization/{id}")]
        public async Task<IActionResult> DeleteCompanyLocalization(int id)
        {
            // Scoped to the caller's company, so an id from another company reads as not found.
            var localization = await _context.CompanyLocalizations.FirstOrDefaultAsync(localization => localization.Id == id && localization.CompanyId == GuidCompanyId);

            if (localization == null)
            {
                return NotFound();
            }

            // Remove only marks the entity as deleted in the context; the row is deleted when
            // SaveChangesAsync runs on the next line.
            _context.CompanyLocalizations.Remove(localization);

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Creates a localization for the caller's company; CompanyId comes from GuidCompanyId and
        /// never from the body, so the body cannot choose the owning company.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("localization")]
        public async Task<IActionResult> AddCompanyLocalization([FromBody] CompanyLocalizationResource model)
        {
            var localization = new CompanyLocalization
            {
                Accuracy = model.Accuracy,
                Latitude = model.Latitude,
                Longitude = model.Longitude,
                Name = model.Name,
                Description = model.Description,
                CompanyId = GuidCompanyId
            };

            // AddAsync only starts tracking the new entity; SaveChangesAsync performs the insert,
            // and the new Id is not returned to the client.
            await _context.CompanyLocalizations.AddAsync(localization);
            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Every editable field is overwritten from the body, so a field left out of the JSON takes
        /// its default value (null for strings) rather than keeping the stored one.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("localization")]
        public async Task<IActionResult> UpdateCompanyLocalization([FromBody] CompanyLocalizationUpdateResource model)
        {
            // Same company scoping as delete: an id outside the caller's company gives 404.
            var localization = await _context.CompanyLocalizations
                .FirstOrDefaultAsync(x => x.Id == model.Id && x.CompanyId == GuidCompanyId);

            if (localization == null)
            {
                return NotFound();
            }

            localization.Accuracy = model.Accuracy;
            localization.Longitude = model.Longitude;
            localization.Latitude = model.Latitude;
            localization.Name = model.Name;
            localization.Description = model.Description;

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Open to anonymous callers for any company id; the guid route constraint means a path
        /// segment that is not a guid does not reach this action.
        /// </summary>
        [HttpGet("theme/primary-color/{companyId:guid}")]
        [AllowAnonymous]
        public async Task<IActionResult> GetPrimaryColor(Guid companyId)
        {
            var color = await _memoryCache.GetOrCreateAsync(
                Domain.Helpers.Constants.CacheKeys.CompanyThemeKey(companyId),
                async entry =>
                {
                    // Cached per company for 45 minutes; SetPrimaryColor evicts the entry so a
                    // change is seen at once. An unknown company or empty colour falls back to the
                    // default green.
                    entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(45);          
                    // The ?? applies to the awaited query result, which is null both for an
                    // unknown company and for a null colour, and that fallback value is cached
                    // like a real one until expiry or eviction.
                    return await _context.Companies
                        .Where(x => x.Id == companyId)
                        .Select(x => x.PrimaryColor)
                        .FirstOrDefaultAsync() ?? "#64dc3b";
                });

            // The colour string is returned as the response body exactly as stored.
            return Ok(color);
        }

        /// <summary>
        /// Stores the colour text exactly as sent, then drops the cached entry so the next
        /// GetPrimaryColor reads it again from the database; answers 204 on success and 400 if the
        /// company row is missing.
        /// </summary>
        [HttpPut("theme/primary-color")]
        [Authorize(Policy = AuthRoles.CanAdministrationTheme)]
        public async Task<IActionResult> SetPrimaryColor([FromBody] CompanyThemeRequest req)
        {
            var companyId = GuidCompanyId;

            var company = await _context.Companies.FirstOrDefaultAsync(x => x.Id == companyId);

            if (company == null)
            {
                return BadRequest();
            }

            company.PrimaryColor = req.PrimaryColor;

            await _context.SaveChangesAsync();
            // Eviction runs only after the save succeeds, so a failed save never leaves the cache
            // ahead of the database.
            _memoryCache.Remove(Domain.Helpers.Constants.CacheKeys.CompanyThemeKey(companyId));

            return NoContent();
        }

        /// <summary>
        /// Each submitted item becomes a new CompanyRcpColor row in the order sent, with no
        /// merging; an empty array removes all colours and two items with the same WorkTimeType
        /// give two rows.
        /// </summary>
        [HttpPut("rcp/colors")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public async Task<IActionResult> SetRcpColors([FromBody] CompanyRcpColorDto[] rcpColors)
        {
            var companyId = GuidCompanyId;

            var company = await _context
                .Companies
                .Include(x => x.RcpColors)
                .FirstOrDefaultAsync(x => x.Id == companyId);

            if (company == null)
            {
                return BadRequest();
            }

            // Replaces the whole colour collection with the submitted list; the included existing
            // colours are what let the context detach the old ones.
            company.RcpColors = rcpColors.Select(x => new CompanyRcpColor
            {
                Color = x.Color,
                Type = x.WorkTimeType
            }).ToList();

            // A single save call covers both the removal of the old colours and the insert of the
            // new ones.
            await _context.SaveChangesAsync();

            return NoContent();
        }

        /// <summary>
        /// The repository builds the result; this action only supplies GuidCompanyId.
        /// </summary>
        [HttpGet("rcp/colors")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public async Task<IActionResult> GetRcpColors()
        {
            var result = await _companyRepository.GetCompanyRcpColors(GuidCompanyId);

            return Ok(result);
        }

		[Authorize(Policy = AuthRoles.CanAdministration)]
		[HttpGet("minimized")]
		public async Task<IActionResult> GetMinimizedCompanies()
		{
			// Lists other companies for a picker, leaving out the caller's own and the one with
			// shortcut "Administracja".
			var listOfCompany = await _context.Companies
				.AsNoTracking()
				.Where(company => company.Id != GuidCompanyId && company.Shortcut != "Administracja")
				.Select(c => new { c.Id, c.Shortcut })
				.OrderBy(c => c.Shortcut)
				.ToListAsync();

			// The list is ordered by Shortcut in the query itself and holds only Id and Shortcut.
			return Ok(listOfCompany);
		}

		/// <summary>
		/// Projects the login-related settings into a card DTO; FirstOrDefaultAsync yields null
		/// only when no company has this id, and that becomes 404.
		/// </summary>
		[HttpGet("card/user-account")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCardUserAccountInfo()
		{
			var data = await _context.Companies
				.Where(c => c.Id == GuidCompanyId)
				.Select(c => new CompanyCardUserAccount
				{
					LoginConfig = c.LoginConfig,
					LoginDomain = c.LoginDomain,
					LoginAdConfig = c.LoginAdConfig,
					LoginPrefix = c.LoginPrefix,
					LoginSufix = c.LoginSufix,
					LoginDomainAlignRight = c.LoginDomainAlignRight
				})
				.FirstOrDefaultAsync();

			if (data == null)
			{
				return NotFound();
			}

			return Ok(data);
		}

        /// <summary>
        /// Returns the five per-language translation switches for the company.
        /// </summary>
        [HttpGet("card/google-translate")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompany)]
        public async Task<IActionResult> GetCardGoogleTranslateInfo()
        {
            var data = await _context.Companies
                .Where(c => c.Id == GuidCompanyId)
                .Select(c => new CompanyCardGoogleTranslate
                {
                    CanTranslateEn = c.CanTranslateEn,
                    CanTranslateDe = c.CanTranslateDe,
                    CanTranslatePl = c.CanTranslatePl,
                    CanTranslateRu = c.CanTranslateRu,
                    CanTranslateUa = c.CanTranslateUa,
                })
                .FirstOrDefaultAsync();

            if (data == null)
            {
                return NotFound();
            }

            return Ok(data);
        }

        /// <summary>
        /// Overwrites all five language flags, so the client must send every flag; one left out of
        /// the body becomes false and switches that language off.
        /// </summary>
        [HttpPut("card/google-translate")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
        public async Task<IActionResult> UpdateCardGoogleTranslateInfo([FromBody] CompanyCardGoogleTranslate model)
        {
            var company = await _context.Companies
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            company.CanTranslateDe = model.CanTranslateDe;
            company.CanTranslateEn = model.CanTranslateEn;
            company.CanTranslatePl = model.CanTranslatePl;
            company.CanTranslateRu = model.CanTranslateRu;
            company.CanTranslateUa = model.CanTranslateUa;

            await _context.SaveChangesAsync();

            return Ok();
        }

		/// <summary>
		/// Copies the login settings; the domain, prefix and suffix are trimmed with ?. so null
		/// stays null and " abc " is stored as "abc", while the two config values and the alignment
		/// flag are copied unchanged.
		/// </summary>
		[AutoTrim]
		[HttpPut("card/user-account")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> UpdateCardUserAccountInfo([FromBody] CompanyCardUserAccount model)
		{
            // Model validation errors are turned into one 400 message by GetMessage, before any
            // database access.
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

			var company = await _context.Companies
				.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

			if (company == null)
			{
				return NotFound();
			}

			company.LoginConfig = model.LoginConfig;
			company.LoginDomain = model.LoginDomain?.Trim();
			company.LoginAdConfig = model.LoginAdConfig;
			company.LoginPrefix = model.LoginPrefix?.Trim();
			company.LoginSufix = model.LoginSufix?.Trim();
			company.LoginDomainAlignRight = model.LoginDomainAlignRight;

			await _context.SaveChangesAsync();

			return Ok();
		}

		/// <summary>
		/// Integrator options are built from the server-wide distribution setting, not from the
		/// company, so every company on one deployment sees the same list.
		/// </summary>
		[HttpGet("card/server")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCardServerInfo()
		{
			// Passwords are never sent back; both come out empty, and the client sends the
			// placeholder to keep them.
			var data = await _context.Companies
				.Where(c => c.Id == GuidCompanyId)
				.Select(c => new CompanyCardServer
				{
					UseErp = c.UseErp,
					Password = "",
					InitialCatalog = c.InitialCatalog,
					User = c.User,
					ErpFilePath = c.ErpFilePath,
					ErpApiPath = c.ErpApiPath,
					Integrator = c.IntegratorType,
					IntegratorOptions = ErpIntegratorDomain.CreateOptionFor(_erpSystemSettings.Distribution),
					Server = c.Server,
					PasswordErp = "",
					UserTemplate = c.UserTemplate,
					UserErp = c.UserErp,
					RemoveDisabledUsersFromGroup = c.RemoveDisabledUsersFromGroup,
					ApplicationRestrictStartDate = c.ApplicationRestrictStartDate.ToUnixTimestamp(),
					SchedulesRestrictStartDate = c.SchedulesRestrictStartDate.ToUnixTimestamp(),
                    HrDataRestrictStartDate = c.HrDataRestrictStartDate.ToUnixTimestamp(),
					ApplicationOldValuesAutoRemove = c.ApplicationOldValuesAutoRemove,
					SchedulesOldValuesAutoRemove = c.SchedulesOldValuesAutoRemove,
					UseKiPScheduleSyncV2 = c.UseKiPScheduleSyncV2,
					ApplicationOldValuesAutoRemoveOrigin = c.ApplicationOldValuesAutoRemoveOrigin,
					CalendarCalculationPrevMonths = c.CalendarCalculationPrevMonths,
					CalendarCalculationNextMonths = c.CalendarCalculationNextMonths,
					ErpSkipSchedules = c.ErpSkipSchedules,
					ErpSkipApplications = c.ErpSkipApplications,
                    ErpSkipHrData = c.ErpSkipHrData,
					ErpSkipMedicalExams = c.ErpSkipMedicalExams,
					ErpSkipExportSchedulesBeforeImport = c.ErpSkipExportSchedulesBeforeImport,
                    ErpFlatStructure = c.ErpFlatStructure,
                    RawR2ActiveUsersImportType = c.R2ActiveUsersImportType,
				})
				.FirstOrDefaultAsync();

			// Only a missing company row gives 404; all other fields may be null or default.
			if (data == null)
			{
				return NotFound();
			}

            // Reverse of the packing in the update method: the "www" member is split out into its
            // own flag and the rest become the agreement-type list.
            var types = R2ActiveUsersImportHelper.ParseFromInt(data.RawR2ActiveUsersImportType);

            // Example: if ParseFromInt yields Gratyfikant1Www and one agreement type A, the
            // response has R2ActiveUsersWww true and R2ActiveUsersAgreementTypes holding A. The
            // loop adds to that list, so it relies on the DTO starting with a list object.
            foreach (R2ActiveUsersImportType value in types)
            {
                if (value == R2ActiveUsersImportType.Gratyfikant1Www)
                {
                    data.R2ActiveUsersWww = true;
                    continue;
                }

                data.R2ActiveUsersAgreementTypes.Add(value);
            }

			return Ok(data);
		}

		/// <summary>
		/// Copies the canteen import settings onto the configuration from the dinner repository and
		/// commits through _context, so it relies on GetConfiguration returning an object this
		/// context tracks.
		/// </summary>
		[AutoTrim]
		[HttpPut("card/dinner")]
		[Authorize(Policy = AuthRoles.CanAdministrationSettlementEdit)]
		public async Task<IActionResult> UpdateCardDinnerInfo([FromBody] CompanyCardDinner model)
		{
			var configuration = await _dinnerRepository.GetConfiguration(GuidCompanyId);
			configuration.RcpCardLength = model.RcpCardLength;
			configuration.ImportType = model.Type;
			configuration.Query = model.Query;
			configuration.SubsidyElementId = model.SubsidyElementId;
			configuration.SubsidyParentId = model.SubsidyParentId;
			configuration.SupplementElementId = model.SupplementElementId;
			configuration.SupplementParentId = model.SupplementParentId;

            // hasło do bazy kantyny
            var passwordFinal = model.Password;
            // The canteen password is read back from the stored connection string only when one
            // exists; with no stored string the placeholder value passes through as the password.
            if (!string.IsNullOrWhiteSpace(configuration.ConnectionString))
            {
                // Parsing the stored string is needed only to recover the old password; a stored
                // string the builder cannot parse throws here before anything is saved.
                var builder = new SqlConnectionStringBuilder(configuration.ConnectionString);
                const string somepasswordfor = "somepasswordfor";
                // "somepasswordfor" is the placeholder the client sends when the password was left
                // unchanged; it keeps the stored password instead of overwriting it.
                if (passwordFinal == somepasswordfor)
                {
                    // The placeholder is replaced by the password parsed from the stored
                    // connection string, which may be empty if none was stored.
                    passwordFinal = builder.Password;
                }

            }
            // The whole connection string is rebuilt from the submitted fields each time, so any
            // stored keyword not set here is dropped.
            var connectionString = new SqlConnectionStringBuilder
            {
                DataSource = model.Server ?? string.Empty,
                InitialCatalog = model.InitialCatalog ?? string.Empty,
                PersistSecurityInfo = false,
                UserID = model.User ?? string.Empty,
                Password = passwordFinal ?? string.Empty,
                MultipleActiveResultSets = true
            }.ConnectionString;
            // The new string has PersistSecurityInfo off and MultipleActiveResultSets on, and any
            // null input field becomes an empty value; for example, a missing User gives an empty
            // user ID.
            configuration.ConnectionString = connectionString;

			await _context.SaveChangesAsync();

			return Ok();
		}

        /// <summary>
        /// Returns the canteen settings with the connection string split back into server, catalog
        /// and user; with no stored connection string all three come back as empty strings.
        /// </summary>
        [HttpGet("card/dinner")]
        [Authorize(Policy = AuthRoles.CanAdministrationSettlement)]
        public async Task<IActionResult> GetCardDinnerInfo()
        {
            var configuration = await _dinnerRepository.GetConfigurationDto(GuidCompanyId);
			var server = string.Empty;
			var initialCatalog = string.Empty;
			var user = string.Empty;
            // Only server, catalog and user are returned; the password stays out of the response.
            if (!string.IsNullOrWhiteSpace(configuration.ConnectionString))
            {

                var conn = new SqlConnectionStringBuilder(configuration.ConnectionString);
                server = conn.DataSource;
                initialCatalog = conn.InitialCatalog;
                user = conn.UserID;
            }

            // Password is left unset in the DTO, which matches the placeholder handling in
            // UpdateCardDinnerInfo.
            return Ok(new CompanyCardDinner
            {
                RcpCardLength = configuration.RcpCardLength,
                Query = configuration.Query,
                Type = configuration.ImportType,
                SubsidyElementId = configuration.SubsidyElementId,
                SubsidyParentId = configuration.SubsidyParentId,
                SupplementElementId = configuration.SupplementElementId,
                SupplementParentId = configuration.SupplementParentId,
                Server = server,
                User = user,
                InitialCatalog = initialCatalog,
			});
        }

        /// <summary>
        /// The SMTP password and the OAuth client secret are returned as empty strings; every other
        /// mail setting is sent as stored.
        /// </summary>
        [HttpGet("card/email")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompany)]
        public async Task<IActionResult> GetCardEmailInfo()
        {
            var data = await _context.Companies
                .Where(c => c.Id == GuidCompanyId)
                .Select(c => new CompanyCardEmail
                {
                    LogoLink = c.LogoLink,
                    ServiceEmail = c.ServiceEmail,
                    ServiceHost = c.ServiceHost,
                    ServicePassword = "",
                    ServiceOAuthClientSecret = "",
                    ServiceOAuthClientAddress = c.EmailOAuthAddress,
                    ServiceOAuthClientId = c.EmailOAuthClientId,
                    ServiceOAuthScope = c.EmailOAuthScope,
                    AuthMethod = c.EmailAuthMethod,
                    ServicePort = c.ServicePort,
                    ServiceDisplayName = c.ServiceDisplayName,
                    ServiceSocketSecureOption = c.ServiceSocketSecureOption,
                    ServiceCheckCertificateRevocation = c.ServiceCheckCertificateRevocation,
                    ServiceUserName = c.ServiceUserName,
                    ServiceUseDefaultCredentials = c.ServiceUseDefaultCredentials,
                    ServiceOldMailVariant = c.ServiceOldMailVariant,
                    Domain = c.Domain,
                    EmailConfig = c.EmailConfig,
                    ServiceEmailSenderName = c.EmailSenderName
                })
                .FirstOrDefaultAsync();

            if (data == null)
            {
                return NotFound();
            }

            return Ok(data);
        }
        
        /// <summary>
        /// Overwrites the two-factor, login-forbid and guard settings in one save; fields left out
        /// of the body are reset to their defaults.
        /// </summary>
        [HttpPut("card/authentication")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
        public async Task<IActionResult> UpdateCardAuthentication([FromBody] CompanyCardAuthentication model)
        {
            var company = await _context.Companies
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            company.TwoFactorAuthentication = model.TwoFactorAuthentication;
            company.TwoFactorAuthenticationType = model.TwoFactorAuthenticationType;
            company.LoginForbidDetails = model.LoginForbidDetails;
            company.GuardType = model.GuardType;
            company.GuardForCloudModuleEnabled = model.GuardForCloudModuleEnabled;
            company.GuardForPayrollModuleEnabled = model.GuardForPayrollModuleEnabled;
            
            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Read counterpart of UpdateCardAuthentication, projecting the same six fields.
        /// </summary>
        [HttpGet("card/authentication")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompany)]
        public async Task<IActionResult> GetCardAuthentication()
        {
            var data = await _context.Companies
                .Where(c => c.Id == GuidCompanyId)
                .Select(c => new CompanyCardAuthentication
                {
                    TwoFactorAuthentication = c.TwoFactorAuthentication,
                    TwoFactorAuthenticationType = c.TwoFactorAuthenticationType,
                    LoginForbidDetails = c.LoginForbidDetails,
                    GuardType = c.GuardType,
                    GuardForCloudModuleEnabled = c.GuardForCloudModuleEnabled,
                    GuardForPayrollModuleEnabled = c.GuardForPayrollModuleEnabled
                })
                .FirstOrDefaultAsync();

            if (data == null)
            {
                return NotFound();
            }

            return Ok(data);
        }

        /// <summary>
        /// Saves the outgoing mail settings and, for Google OAuth2, runs the authorization flow
        /// after the save.
        /// </summary>
        [AutoTrim]
        [HttpPut("card/email")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
        public async Task<IActionResult> UpdateCardEmailInfo([FromBody] CompanyCardEmail model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            var company = await _context.Companies
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            // Captured before the assignments below overwrite the client id.
            var clientIdChanged = company.EmailOAuthClientId != model.ServiceOAuthClientId;
            
            // All plain mail fields are overwritten from the body; only the password and the OAuth
            // secret are guarded by the placeholder below.
            company.LogoLink = model.LogoLink;
            company.ServiceEmail = model.ServiceEmail;
            company.ServiceHost = model.ServiceHost;
            company.ServicePort = model.ServicePort;
            company.ServiceDisplayName = model.ServiceDisplayName;
            company.ServiceSocketSecureOption = model.ServiceSocketSecureOption;
            company.ServiceCheckCertificateRevocation = model.ServiceCheckCertificateRevocation;
            company.ServiceUserName = model.ServiceUserName;
            company.ServiceUseDefaultCredentials = model.ServiceUseDefaultCredentials;
            company.ServiceOldMailVariant = model.ServiceOldMailVariant;
            company.Domain = model.Domain;
            company.EmailConfig = model.EmailConfig;

            company.EmailAuthMethod = model.AuthMethod;
            company.EmailOAuthScope = model.ServiceOAuthScope;
            company.EmailOAuthAddress = model.ServiceOAuthClientAddress;
            company.EmailOAuthClientId = model.ServiceOAuthClientId;
            company.EmailSenderName = model.ServiceEmailSenderName;

            // The same placeholder means the secret was not edited; any other value, including an
            // empty one, replaces the stored secret.
            if (model.ServicePassword != "somepasswordfor")
            {
                company.SetEmailServicePassword(model.ServicePassword);
            }

            if (model.ServiceOAuthClientSecret != "somepasswordfor")
            {
                company.SetEmailOAuthSecret(model.ServiceOAuthClientSecret);
            }

            // The old mail variant forces password authentication, overriding whatever method the
            // request chose.
            if (model.ServiceOldMailVariant)
            {
                company.EmailAuthMethod = EmailAuthMethod.UsernameAndPassword;
            }

            // Settings are saved before the OAuth2 authorization, so a failed authorization still
            // leaves the new settings stored while the client gets 400.
            await _context.SaveChangesAsync();

            try
            {
                // The sender name must be exactly "google" in lower case. Example: a stored OAuth2
                // method with ServiceOldMailVariant true was already reset to UsernameAndPassword
                // above, so this branch is skipped.
                if (company.EmailAuthMethod == EmailAuthMethod.OAuth2 && company.EmailSenderName == "google")
                {
                    // Re-authorization is forced when the secret was replaced or the client id
                    // differs from the value loaded before this update.
                    await _googleAuthService.AuthorizeAsync(GetRequestIdentity(), model.ServiceOAuthClientSecret != "somepasswordfor" || clientIdChanged);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while authorizing OAuth2 client.");
                // Any failure, whatever its type, becomes a 400 with a fixed Polish message, and
                // the details go only to the log.
                return BadRequest("Błąd podczas autoryzowania klienta OAuth2.");
            }

            return Ok();
        }

		/// <summary>
		/// Both checks on the request run before the database is read, so an unknown integrator or
		/// a negative month count never loads the company.
		/// </summary>
		[AutoTrim]
		[HttpPut("card/server")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> UpdateCardServerInfo([FromBody] CompanyCardServer model)
		{
			if (!ErpIntegratorDomain.Validate(model.Integrator, _erpSystemSettings.Distribution))
			{
                return BadRequest(new Response<string>("Invalid type of integrator"));
            }

            if (model.CalendarCalculationPrevMonths < 0 || model.CalendarCalculationNextMonths < 0)
            {
                return BadRequest("The numbers for the previous and next month cannot be negative.");
            }

            var company = await _context.Companies
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            // Captured before UseErp is overwritten, so the import-trigger check below can compare
            // the old value with the new one.
            var previousUseErp = company.UseErp;
            company.UseErp = model.UseErp;
            company.InitialCatalog = model.InitialCatalog;
            company.User = model.User;
            company.Server = model.Server;
            company.UserTemplate = model.UserTemplate;
            company.UserErp = model.UserErp;
            company.RemoveDisabledUsersFromGroup = model.RemoveDisabledUsersFromGroup;
            // The read endpoint sends these dates as ToUnixTimestamp values, and ToDateTime turns
            // the submitted numbers back into DateTime.
            company.SchedulesRestrictStartDate = model.SchedulesRestrictStartDate.ToDateTime();
            company.ApplicationRestrictStartDate = model.ApplicationRestrictStartDate.ToDateTime();
            company.ErpApiPath = model.ErpApiPath;
            company.ErpFilePath = model.ErpFilePath;

            // Changing either calendar window clears the last schedule synchronization date, so
            // the next run covers the new window from scratch.
            if (company.CalendarCalculationPrevMonths != model.CalendarCalculationPrevMonths ||
                company.CalendarCalculationNextMonths != model.CalendarCalculationNextMonths)
            {
                company.LastSynchronizationScheduleDate = null;
            }
            
            // Assigned only after the comparison above, since that comparison needs the old stored
            // values.
            company.CalendarCalculationPrevMonths = model.CalendarCalculationPrevMonths;
            company.CalendarCalculationNextMonths = model.CalendarCalculationNextMonths;
            
            // Compared before assignment: only a real change of the HR data start date clears the
            // HR component synchronization dates.
            if (company.HrDataRestrictStartDate != model.HrDataRestrictStartDate.ToDateTime())
            {
                // Awaited before the company fields are saved, with the same GuidCompanyId; the
                // later SaveChangesAsync covers only the company entity's changes.
                await _companyRepository.ClearHrComponentsSynchronizationDate(GuidCompanyId);
            }
            
            company.HrDataRestrictStartDate = model.HrDataRestrictStartDate.ToDateTime();
            company.SchedulesOldValuesAutoRemove = model.SchedulesOldValuesAutoRemove;
            company.UseKiPScheduleSyncV2 = model.UseKiPScheduleSyncV2;
            company.ApplicationOldValuesAutoRemove = model.ApplicationOldValuesAutoRemove;
            company.ApplicationOldValuesAutoRemoveOrigin = model.ApplicationOldValuesAutoRemoveOrigin;
            company.IntegratorType = model.Integrator;
            company.ErpSkipSchedules = model.ErpSkipSchedules;
            company.ErpSkipApplications = model.ErpSkipApplications;
            company.ErpSkipHrData = model.ErpSkipHrData;
            company.ErpSkipMedicalExams = model.ErpSkipMedicalExams;
            company.ErpSkipExportSchedulesBeforeImport = model.ErpSkipExportSchedulesBeforeImport;
            company.ErpFlatStructure = model.ErpFlatStructure;

            // The "www" flag travels as a separate boolean in the API but is stored as one more
            // member of the agreement-type set packed into a single int.
            var agreements = model.R2ActiveUsersAgreementTypes;

            if (model.R2ActiveUsersWww)
            {
                agreements.Add(R2ActiveUsersImportType.Gratyfikant1Www);
            }
            
            company.R2ActiveUsersImportType = R2ActiveUsersImportHelper.ConvertToInt(agreements);

            // Only switching ERP use from off to on queues a new import; turning it off or saving
            // it unchanged leaves the import status alone.
            if (previousUseErp != model.UseErp && model.UseErp)
            {
                // Example: stored UseErp false and request true sets Waiting; true to true, or
                // true to false, keeps the current status.
                company.ImportStatus = ImportStatus.Waiting;
            }

            const string somepasswordfor = "somepasswordfor";
            // Any value other than the placeholder, including an empty string, goes to the setter,
            // so an empty password field clears the stored password.
            if (model.Password != somepasswordfor) { company.SetMsSqlPassword(model.Password); }
            if (model.PasswordErp != somepasswordfor) { company.SetErpPassword(model.PasswordErp); }


            await _context.SaveChangesAsync();

            return Ok();
        }

		/// <summary>
		/// The SID and token are always returned as "***", so the real credentials never appear in
		/// this response.
		/// </summary>
		[HttpGet("card/sms")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCardSms()
		{
			var data = await _context.Companies
				.Where(c => c.Id == GuidCompanyId)
				.Select(c => new CompanyCardSms
				{
					SmsFrom = c.SmsFrom,
					SmsSender = c.SmsSender,
					SmsSid = "***",
					SmsToken = "***"
				})
				.FirstOrDefaultAsync();

			if (data == null)
			{
				return NotFound();
			}

			return Ok(data);
		}

		/// <summary>
		/// Saves the SMS sender settings, storing new credentials only when the client replaced the
		/// mask, then pushes the saved company to the hub.
		/// </summary>
		[AutoTrim]
		[HttpPut("card/sms")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> UpdateCardSms([FromBody] CompanyCardSms model)
		{
			var company = await _context.Companies
				.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

			if (company == null)
			{
				return NotFound();
			}

			company.SmsFrom = model.SmsFrom;
			company.SmsSender = model.SmsSender;
			// The read endpoint returns "***" for the SID and token; any value still containing it
			// is treated as unchanged and not stored.
			if (!model.SmsSid.Contains("***"))
			{
				company.SmsSid = model.SmsSid;
			}
			if (!model.SmsToken.Contains("***"))
			{
				company.SmsToken = model.SmsToken;
			}

			await _context.SaveChangesAsync();

			// The hub is notified only after the save completes, so listeners get the committed
			// values.
			await _hub.CompanyUpdate(company);

			return Ok();
		}

		/// <summary>
		/// Projects the company's name, tax number, address and administration e-mail into a card
		/// DTO.
		/// </summary>
		[HttpGet("card/details")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCardDetails()
		{
			var data = await _context.Companies
				.Where(c => c.Id == GuidCompanyId)
				.Select(c => new CompanyCardDetails
				{
					Name = c.Name,
					Shortcut = c.Shortcut,
					Nip = c.Nip,
					City = c.City,
					Street = c.Street,
					HouseNumber = c.HouseNumber,
					ApartmentNumber = c.ApartmentNumber,
					PostalCode = c.PostalCode,
					AdministrationEmail = c.AdministrationEmail
				})
				.FirstOrDefaultAsync();

			if (data == null)
			{
				return NotFound();
			}

			return Ok(data);
		}

        /// <summary>
        /// A missing company does not give 404 here; the response is still 200, with timezone null.
        /// </summary>
        [Authorize]
		[HttpGet("timezone")]
		public async Task<IActionResult> GetCompanyTimezone()
		{
			var company = await _context.Companies.FindAsync(GuidCompanyId);
			return Ok(new { timezone = company?.Timezone });
		}

		/// <summary>
		/// Reads the raw JSON body and takes only a "timezone" property, matched case-sensitively;
		/// a JSON null stores null, and a number or object makes GetString throw.
		/// </summary>
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		[HttpPut("timezone")]
		public async Task<IActionResult> UpdateCardTimezone([FromBody] JsonElement timezoneJson)
		{
			if (!timezoneJson.TryGetProperty("timezone", out var timezoneElement))
			{
				return BadRequest("Timezone is required.");
			}

			var company = await _context.Companies.FindAsync(GuidCompanyId);
			if (company == null)
			{
				return NotFound();
			}

			company.Timezone = timezoneElement.GetString();
			// Saved before the hub call, so the notification carries the committed timezone.
			await _context.SaveChangesAsync();
			await _hub.CompanyUpdate(company);

			return Ok();
		}

        /// <summary>
        /// Validates the body, overwrites every detail field including Name and Shortcut, saves and
        /// notifies the hub.
        /// </summary>
        [AutoTrim]
        [HttpPut("card/details")]
        [Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
        public async Task<IActionResult> UpdateCardDetails([FromBody] CompanyCardDetails model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            var company = await _context.Companies
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            company.Name = model.Name;
            company.Shortcut = model.Shortcut;
            company.Nip = model.Nip;
            company.City = model.City;
            company.Street = model.Street;
            company.HouseNumber = model.HouseNumber;
            company.ApartmentNumber = model.ApartmentNumber;
            company.PostalCode = model.PostalCode;
            company.AdministrationEmail = model.AdministrationEmail;

            await _context.SaveChangesAsync();
            await _hub.CompanyUpdate(company);

            return Ok();
        }

		/// <summary>
		/// CompanyAddressMapper.ToDto sits in the final Select, which EF Core runs on the client
		/// after loading the matching rows.
		/// </summary>
		[HttpGet("card/address")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> GetCardAddress()
		{
			var companyAddresses = await _context.CompanyAddresses
										.Where(x => x.CompanyId == GuidCompanyId)
										.Select(x => CompanyAddressMapper.ToDto(x))
										.ToListAsync();

			return Ok(companyAddresses);
		}

		[AutoTrim]
		[HttpPut("card/address")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> UpsertCardAddress(
			[FromQuery] int? id,
			[FromBody] CompanyAddressDto model)
		{
			if (!ModelState.IsValid)
			{
				return BadRequest(ModelState.GetMessage());
			}

			var company = await _context.Companies
										.Include(x => x.Addresses)
										.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

			if (company == null)
			{
				return NotFound();
			}

			// With an id the matching address of this company is updated; without one a new
			// address is added. An id belonging to another company gives 404.
			if (id.HasValue)
			{
				var entity = company.Addresses.FirstOrDefault(x => x.Id == id.Value);

				if (entity == null)
				{
					return NotFound();
				}

				CompanyAddressMapper.ApplyUpdate(entity, model);
			}
			else
			{
				company.Addresses.Add(CompanyAddressMapper.ToDomain(model));
			}

			// One commit covers both paths, either the update of the existing address or the
			// insert of the new one.
			await _unitOfWork.CompleteAsync();
			// The hub gets the company with its Addresses collection loaded, including the change
			// just made.
			await _hub.CompanyUpdate(company);

			return Ok();
		}

		/// <summary>
		/// Deletes an address by removing it from the company's loaded Addresses collection, then
		/// commits through the unit of work and notifies the hub.
		/// </summary>
		[HttpDelete("card/address/{id}")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> RemoveCardAddress(int id)
		{
			// Only the route id is bound here, so this check fails only when the id segment is not
			// a valid int.
			if (!ModelState.IsValid)
			{
				return BadRequest(ModelState.GetMessage());
			}

			var company = await _context.Companies
										.Include(x => x.Addresses)
										.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

			// Matching by id within company.Addresses limits the removal to addresses of the
			// caller's company.
			company.Addresses.Remove(company.Addresses.FirstOrDefault(x => x.Id == id));

			await _unitOfWork.CompleteAsync();
			await _hub.CompanyUpdate(company);

			return Ok();
		}

		/// <summary>
		/// The repository handles the uploaded file and links it to the company and to UserId; the
		/// unit-of-work commit after it makes the change permanent.
		/// </summary>
		[HttpPost("license")]
		[ProducesResponseType(typeof(NoContentResult), 204)]
		[ProducesResponseType(typeof(BadRequestResult), 400)]
		[ProducesResponseType(typeof(UnauthorizedResult), 401)]
		[ProducesResponseType(typeof(NotFoundResult), 404)]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailAddLicence)]
		public async Task<IActionResult> UploadLicense(IFormFile file)
		{
			await _companyRepository.UploadLicense(file, GuidCompanyId, UserId);
			await _unitOfWork.CompleteAsync();
			return NoContent();
		}

		/// <summary>
		/// Creates a company, links the admin and import users to it, seeds its permissions and
		/// roles, notifies the hub and returns the new id.
		/// </summary>
		[HttpPost]
		[ProducesResponseType(typeof(OkResult), 200)]
		[ProducesResponseType(typeof(Response), 400)]
		[ProducesResponseType(typeof(Response), 404)]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyCreate)]
		public async Task<IActionResult> CreateCompany([FromBody] CompanyResource model)
		{
			if (!ModelState.IsValid)
			{
				return BadRequest(ModelState.GetMessage());
			}

			// AutoMapper fills the entity from the resource; the lines below then force the active
			// flag and the waiting import status whatever the resource held.
			var company = _mapper.Map<CompanyResource, Company>(model);

			company.IsActive = true;
            company.ImportStatus = ImportStatus.Waiting;
			// The password goes through the domain setter instead of a mapped property, the same
			// path the server card update uses.
			company.SetMsSqlPassword(model.Password);

			// A new company needs the "admin" login and the import user; without either the
			// request fails with this response code before anything is saved.
			var admin = await _userRepository.FindByLoginAsync("admin");

			if (admin == null)
			{
				return BadRequest(new Response("0x00004"));
			}

			var importer = await _userRepository.FindImportUser();

	        if (importer == null)
	        {
		        return BadRequest(new Response("0x00004"));
	        }

			// Both users are linked through the company's ApplicationUserCompany collection, so
			// the first commit saves the links together with the company.
			company.ApplicationUserCompany.Add(new ApplicationUserCompany(admin.UserName, admin.Email, null, false, admin));
			company.ApplicationUserCompany.Add(new ApplicationUserCompany(importer.UserName, importer.Email, null, false, importer));

			await _companyRepository.AddAsync(company);
			// The company is saved first so its id exists before the permission seed and the role
			// lookups that depend on it.
			await _unitOfWork.CompleteAsync();

            // Runs after the first commit because it needs the saved company and its id.
            await IdentitySeed.SeedOrderedPermissions(_roleManager, _context, company, _erpSystemSettings);

            // The seed is expected to have created roles with the shortcuts "admin" and "importer"
            // for this company; if either lookup returned null, the Id access below would throw
            // after the company was already saved.
            var admrole = await _applicationRoleRepository.FindByShortcutAsync("admin", company.Id);
            var improle = await _applicationRoleRepository.FindByShortcutAsync("importer", company.Id);

            // Role links are added only when missing, so repeating the call for the same user and
            // role does not duplicate them.
            if (admin.ApplicationRoleApplicationUser.All(c => c.ApplicationRoleId != admrole.Id)) { admin.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRole = admrole }); }
            if (importer.ApplicationRoleApplicationUser.All(c => c.ApplicationRoleId != improle.Id)) { importer.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRole = improle }); }

            // The second commit stores the role links added above; the company itself was saved by
            // the first commit.
            await _unitOfWork.CompleteAsync();

            // Reloaded with its user links so the hub notification carries the complete company.
            company = await _context.Companies
                .Include(c => c.ApplicationUserCompany)
                .FirstAsync(c => c.Id == company.Id);

            await _hub.CompanyCreate(company);

            // Loads every user of the new company, which now includes admin and importer, to
            // refresh the ICache copy.
            var users = await _userRepository.GetAllAsync(companyId: company.Id);

			// The user cache is refreshed because admin and importer now belong to the new
			// company.
			_tempContainer.UpdateUsers(users);

			// The response body is only the new company's Guid.
			return Ok(company.Id);
		}

		/// <summary>
		/// Getters and setters of this shape each read or write one pair of columns, an element id
		/// and its parent id, on the company found by CompanyId. The getters build SetElementArgs
		/// before the null check, and a missing company gives 404.
		/// </summary>
		[HttpGet("stanowisko")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetStanowisko()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			// Either value may be null, and it is sent that way when the mapping was never set.
			args.ElementId = c.StanowiskoId;
			args.ParentId = c.StanowiskoParentId;

			return Ok(args);
		}

		/// <summary>
		/// Returns the WorkNormId and WorkNormParentId pair in a SetElementArgs.
		/// </summary>
		[HttpGet("workNorm")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetWorkNorm()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			args.ElementId = c.WorkNormId;
			args.ParentId = c.WorkNormParentId;

			return Ok(args);
		}

		/// <summary>
		/// Both ids are overwritten together, so a body with a null ElementId clears the stored
		/// mapping.
		/// </summary>
		[HttpPut("workNorm")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> SetWorkNorm([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.WorkNormId = args.ElementId;
			c.WorkNormParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();
        
			return Ok();
		}

		/// <summary>
		/// Returns the HrNumberId and HrNumberParentId pair.
		/// </summary>
		[HttpGet("hr-number")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetHrNumber()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			args.ElementId = c.HrNumberId;
			args.ParentId = c.HrNumberParentId;

			return Ok(args);
		}

		/// <summary>
		/// Overwrites the HR number mapping pair and commits through the unit of work.
		/// </summary>
		[HttpPut("hr-number")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> SetHrNumber([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.HrNumberId = args.ElementId;
			c.HrNumberParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();
        
			return Ok();
		}

		/// <summary>
		/// Returns the pair used for the UniKd export RCP number.
		/// </summary>
		[HttpGet("unikd-export-rcp-number")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetUniKdExportRcpNumber()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			args.ElementId = c.UniKdExportRcpNumberId;
			args.ParentId = c.UniKdExportRcpNumberParentId;

			return Ok(args);
		}

		/// <summary>
		/// Overwrites the UniKd export RCP number pair; nulls in the body clear it.
		/// </summary>
		[HttpPut("unikd-export-rcp-number")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> SetUniKdExportRcpNumber([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.UniKdExportRcpNumberId = args.ElementId;
			c.UniKdExportRcpNumberParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();

			return Ok();
		}

		/// <summary>
		/// Looks up the company's job with source UniKdExport; with no such job configured the
		/// action answers 404 and queues nothing.
		/// </summary>
		[HttpPost("unikd-export/run")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> RunUniKdExportNow()
		{
			var job = await _context.Jobs.FirstOrDefaultAsync(j => j.CompanyId == GuidCompanyId && j.Source == JobSource.UniKdExport);
			if (job == null)
			{
				return NotFound();
			}

			// Only queues the export job; the export itself runs later using the stored job's file
			// path.
			_jobManager.EnqueueUniKdExport(job.CompanyId, job.FilePath);
			return Ok();
		}

		/// <summary>
		/// Always answers with the fixed file name unikd2.CSV and content type text/csv, whatever
		/// data the export service returns.
		/// </summary>
		[HttpGet("unikd-export/download")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> DownloadUniKdExportNow()
		{
			// Builds the CSV in memory and returns it directly, without going through the job
			// queue.
			var bytes = await _exportService.UniKdCsvExportToBytes(GuidCompanyId);

			return File(bytes, "text/csv", "unikd2.CSV");
		}

		/// <summary>
		/// Returns the pair for the benefit bank account number.
		/// </summary>
		[HttpGet("hr-bank-account-number-benefit")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetHrBankAccountNumber()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			args.ElementId = c.HrBenefitBankAccountNumberId;
			args.ParentId = c.HrBenefitBankAccountNumberParentId;

			return Ok(args);
		}

		/// <summary>
		/// Despite its Get name, this PUT overwrites the benefit bank account number pair and
		/// commits.
		/// </summary>
		[HttpPut("hr-bank-account-number-benefit")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> GetHrBankAccountNumber([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.HrBenefitBankAccountNumberId = args.ElementId;
			c.HrBenefitBankAccountNumberParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();

			return Ok();
		}

		/// <summary>
		/// Returns the DailyNormId and DailyNormParentId pair.
		/// </summary>
		[HttpGet("dailyNorm")]
		[Authorize(Policy = AuthRoles.CanAdministration)]
		public async Task<IActionResult> GetDailyNorm()
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			var args = new SetElementArgs();

			if (c == null)
			{
				return NotFound();
			}

			args.ElementId = c.DailyNormId;
			args.ParentId = c.DailyNormParentId;

			return Ok(args);
		}

		/// <summary>
		/// Overwrites the daily norm pair and commits through the unit of work.
		/// </summary>
		[HttpPut("dailyNorm")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> SetDailyNorm([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.DailyNormId = args.ElementId;
			c.DailyNormParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();
        
			return Ok();
		}

		/// <summary>
		/// Overwrites the Stanowisko pair read by GetStanowisko.
		/// </summary>
		[HttpPut("stanowisko")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
		public async Task<IActionResult> SetStanowisko([FromBody] SetElementArgs args)
		{
			var c = await _companyRepository.FindByIdAsync(CompanyId);
			if (c == null)
			{
				return NotFound();
			}

			c.StanowiskoId = args.ElementId;
			c.StanowiskoParentId = args.ParentId;

			await _unitOfWork.CompleteAsync();

			return Ok();
		}
		
		/// <summary>
		/// Has no policy beyond the class-level Authorize, so any authenticated user can read these
		/// address and tax fields for GuidCompanyId.
		/// </summary>
		[HttpGet("print-details")]
		public async Task<IActionResult> GetPrintDetails()
		{
			var data = await _context.Companies
				.Where(c => c.Id == GuidCompanyId)
				.Select(c => new
				{
					c.Id,
					c.Name,
					c.Street,
					c.PostalCode,
					c.City,
					c.Nip
				})
				.FirstOrDefaultAsync();

			if (data == null)
			{
				return NotFound();
			}

			return Ok(data);
		}

		/// <summary>
		/// No company id is passed to the repository, and the AutoMapper result is returned as it
		/// comes.
		/// </summary>
		[HttpGet]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCompanies()
		{
			var companies = await _companyRepository.GetAllAsync();

			return Ok(_mapper.Map<Company[], CompanyResource[]>(companies));
		}

		/// <summary>
		/// Lists decoded licences. Unlike the card endpoints, FirstAsync throws when no company
		/// matches instead of returning 404.
		/// </summary>
		[HttpGet("licenses")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetLicenses()
		{
			var company = await _context.Companies
				.Include(c => c.Licenses)
				.ThenInclude(c => c.ApplicationUser)
				.FirstAsync(c => c.Id == GuidCompanyId);

			// Licences that fail to decrypt or deserialize are skipped silently; the list holds
			// only readable ones.
			var licnse = new List<LicenseResource>();
			foreach (var license in company.Licenses)
			{
				try
				{
					// The stored licence file is decrypted and parsed into a LicenseXml, and an
					// exception at this step drops only this licence.
					var licenseXml = LicenseHelper.DecryptAndDeserialize(license.File);
					var licenseResource = _mapper.Map<LicenseXml, LicenseResource>(licenseXml);
					// A licence whose ApplicationUser is null, or whose conversion fails, throws
					// inside the try and is skipped too.
					licenseResource.ApplicationUser = license.ApplicationUser.ToApplicationUserResource();
					licenseResource.Id = license.Id;
					licenseResource.IsActive = license.IsActive;
					// Expiry dates before the year 2000 are treated as no expiry and sent as null.
					if (licenseResource.ExpireDate != null && licenseResource.ExpireDate.Value.Year < 2000)
					{
						licenseResource.ExpireDate = null;
					}
					licnse.Add(licenseResource);
				}
				catch
				{

				}
			}

			// The list keeps the order of company.Licenses as loaded, minus the licences skipped
			// above.
			return Ok(licnse);
		}

		/// <summary>
		/// Uses GuidCompanyId to load the company with its licences, their users and its user
		/// links, then maps it and adds the decoded licences.
		/// </summary>
		[HttpGet("details")]
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		public async Task<IActionResult> GetCompany(string id)
		{
			var guid = GuidCompanyId;
			var company = await _context.Companies
				.Include(c => c.Licenses)
				.ThenInclude(c => c.ApplicationUser)
				.Include(c => c.ApplicationUserCompany)
				.FirstOrDefaultAsync(c => c.Id == guid);

			if (company == null)
			{
				return NotFound();
			}

			// The decoded licences are added to companyResource.Licenses, so the mapped resource
			// must come with a list there.
			var companyResource = _mapper.Map<Company, CompanyResource>(company);
			// Same decoding rules as GetLicenses: unreadable licences are left out and pre-2000
			// expiry dates become null.
			foreach (var license in company.Licenses)
			{
				try
				{
					var licenseXml = LicenseHelper.DecryptAndDeserialize(license.File);
					var licenseResource = _mapper.Map<LicenseXml, LicenseResource>(licenseXml);
					licenseResource.ApplicationUser = license.ApplicationUser.ToApplicationUserResource();
					licenseResource.Id = license.Id;
					licenseResource.IsActive = license.IsActive;
					if (licenseResource.ExpireDate != null && licenseResource.ExpireDate.Value.Year < 2000)
					{
						licenseResource.ExpireDate = null;
					}
					companyResource.Licenses.Add(licenseResource);
				}
				catch
				{

				}
			}

			// The response holds the mapped company with every licence that decoded.
			return Ok(companyResource);
		}

		/// <summary>
		///  blok informacji w profilu pracownika
		/// </summary>
		[Authorize(Policy = AuthRoles.CanStructureAndContact)]
		[HttpGet("module/contact")]
		public async Task<IActionResult> GetInfoStructureAndContacModule()
		{
			// Requests without a company claim are refused rather than answered for no company.
			string companyId = GetCompanyIdFromClaims();
			if (string.IsNullOrWhiteSpace(companyId))
			{
				return Forbid();
			}

			// Served from the cache when present; otherwise loaded and cached, and a failure to
			// cache still returns the loaded model.
			var model = _tempContainer.GetStructureAndContactModule(companyId);
			if (model == null)
			{
				model = await _companyRepository.GetInfoStructureAndContacModule(companyId);
				try
				{
					_tempContainer.FillStructureAndContactModule(companyId, model);
				}
				catch
				{
				}
			}

			return Ok(model);
		}

		/// <summary>
		/// Saves the three contact display settings, then rebuilds the cached module. Unlike the
		/// read path, an error while caching here is not caught.
		/// </summary>
		[Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
		[HttpPut("module/contact")]
		public async Task<IActionResult> UpdateContactModuleSettings([FromBody] ContactModuleViewModel model)
		{
			string companyId = GetCompanyIdFromClaims();

			if (string.IsNullOrWhiteSpace(companyId))
			{
				return Forbid();
			}

			var company = await _companyRepository.FindByIdAsync(companyId);

			if (company == null)
			{
				return NotFound();
			}

			company.ContactHrElementsByGroup = model.ContactHrElementsByGroup;
			company.ContactHrElementsCaptionFromPrint = model.ContactHrElementsCaptionFromPrint;
			company.ContactShowPhoto = model.ContactShowPhoto;

			// Committed before the cache refill, so the model loaded next reflects the new
			// settings.
			await _unitOfWork.CompleteAsync();

			// The cache is refilled right after saving so later reads see the new settings.
			var resoutce = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            _tempContainer.FillStructureAndContactModule(companyId, resoutce);

			return NoContent();
		}

		/// <summary>
		///  Pobranie licencji EBOK
		/// </summary>
		/// <param name="param">Klucz</param>
		[Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
		[HttpGet("license/update/{param}")]
		public async Task<IActionResult> UpdateCompanyLicense(string param)
		{
			// The repository returns a message and an active flag, which go back unchanged as
			// Message and IsActive.
			try
			{
				var (message, isActive) = await _companyRepository.UpdateLicenseEBok(param);
				return Ok(new { Message = message, IsActive = isActive });
			}
			catch (Exception ex)
			{
				// Only the exception message is logged, not the exception object.
				_logger.LogError(ex.Message);
                // The underlying error is logged and replaced by a generic one for the client.
                throw new SepException("Something went wrong, it can be internet connection");
            }
		}

		/// <summary>
		/// Passes the folder, the upload and CompanyId to the file service, which decides the file
		/// name and how an existing logo is replaced.
		/// </summary>
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		[HttpPut("logo")]
		public async Task<IActionResult> UpdateLogo(IFormFile file)
		{
			await _fileService.SaveAsync(CompanyLogoFolder, file, CompanyId);
			return Ok();
		}

		[AllowAnonymous]
		[HttpGet("logo")]
		public async Task<IActionResult> GetLogo(CancellationToken ct)
		{
			// Anonymous access is allowed at the attribute level, but this overload needs the
			// caller's company from the claims, so unauthenticated requests get 404 here.
			if (!User.Identity?.IsAuthenticated ?? true)
			{
				return NotFound();
			}

			try
			{
				// Any exception other than the two caught below passes through unchanged.
				return await GenerateFileResponse(GuidCompanyId, ct);
			}
			catch (DirectoryNotFoundException)
			{
				// Unlike the overload that takes a company id, a missing logo for the caller's own
				// company answers 204 rather than 404.
				return NoContent();
			}
			catch (FileNotFoundException)
			{
				return NoContent();
			}
		}

		/// <summary>
		/// Anyone can fetch any company's logo by id; a missing folder or file answers 404 here.
		/// </summary>
		[AllowAnonymous]
		[HttpGet("logo/{companyId:guid}")]
		public async Task<IActionResult> GetLogo(Guid companyId, CancellationToken ct)
		{
			try
			{
				return await GenerateFileResponse(companyId, ct);
			}
			catch (DirectoryNotFoundException)
			{
				return NotFound();
			}
			catch (FileNotFoundException)
			{
				return NotFound();
			}
		}

		/// <summary>
		/// Unknown or missing extensions fall back to application/octet-stream; a null extension is
		/// treated as empty.
		/// </summary>
		private static string MapContentType(string ext) => (ext ?? "")
			.TrimStart('.')
			.ToLowerInvariant()
			switch
			{
				"jpg" or "jpeg" => "image/jpeg",
				"png"          => "image/png",
				"gif"          => "image/gif",
				"webp"         => "image/webp",
				"avif"         => "image/avif",
				"svg"          => "image/svg+xml",
				_              => "application/octet-stream"
			};

		/// <summary>
		/// Builds the logo response for one company folder. Missing folder or file surfaces as an
		/// exception that each caller maps to its own status.
		/// </summary>
		private async ValueTask<IActionResult> GenerateFileResponse(Guid companyId, CancellationToken ct)
		{
			// Example: for a company g the folder is company/logo/g, the same path RemoveLogo
			// deletes.
			var directory = $"{CompanyLogoFolder}/{companyId}";
			// Gives the last-modified time and extension of the stored logo; the extension alone
			// later picks the Content-Type.
			var (lastModified, ext) = _fileService.CheckDateAndExt(directory);

			// ETag i LastModified po stronie API
			var ts = DateTime.SpecifyKind(lastModified, DateTimeKind.Utc);
			// The ETag is the file's last-modified tick count in hex, quoted as HTTP requires, so
			// any rewrite of the logo changes it; for example 10 ticks gives "\"a\"".
			var etag = $"\"{ts.Ticks:x}\"";

			// 304 jeśli klient ma aktualne
			if (Request.Headers.IfNoneMatch.Count > 0 &&
				Request.Headers.IfNoneMatch.Any(v => string.Equals(v, etag, StringComparison.Ordinal)))
			{
				// Each If-None-Match value must equal the ETag exactly, so a value with a W/
				// prefix or with several tags in one header entry does not match and falls through
				// to the date check.
				return StatusCode(StatusCodes.Status304NotModified);
			}

			// If-Modified-Since is checked only after the ETag test misses; the one-second slack
			// absorbs HTTP dates having whole-second precision while the stored timestamp keeps
			// sub-second ticks.
			if (Request.Headers.TryGetValue(HeaderNames.IfModifiedSince, out var ims)
				&& DateTimeOffset.TryParse(ims, out var since))
			{
				// porównuj z sekundowa precyzją
				if (ts <= since.DateTime.AddSeconds(1))
					return StatusCode(StatusCodes.Status304NotModified);
			}

			// Nagłówki cache
			Response.Headers.ETag = etag;
			// Format "R" writes the RFC 1123 date form HTTP expects, which ends in GMT.
			Response.Headers.LastModified = ts.ToString("R");
			// max-age=0 with must-revalidate makes clients revalidate every time, relying on the
			// 304 paths above instead of serving a stale logo after an upload.
			Response.Headers.CacheControl = "public, max-age=0, must-revalidate";

			// The file bytes are read only after both 304 checks miss, so a revalidation hit never
			// reads the file.
			var (bytes, _) = await _fileService.LoadAsync(directory, ct);
			// Example: an extension ".PNG" becomes "png" and maps to image/png; an extension with
			// no case in the switch is sent as application/octet-stream.
			var contentType = MapContentType(ext);

			// The cache headers set above go out with this body.
			return File(bytes, contentType);
		}

		/// <summary>
		/// Deletes the caller's logo folder; a missing folder or file gives 404, while the
		/// service's own return value chooses between 200 and 204.
		/// </summary>
		[Authorize(Policy = AuthRoles.CanAdministrationCompany)]
		[HttpDelete("logo")]
		public IActionResult RemoveLogo()
		{
			try
			{
				// The file service result picks the status: 200 when it reports true, 204
				// otherwise.
				return _fileService.Delete($"{CompanyLogoFolder}/{CompanyId}", true) ? Ok() : NoContent();
			}
			catch (DirectoryNotFoundException)
			{
				return NotFound();
			}
			catch (FileNotFoundException)
			{
				return NotFound();
			}
		}

		/// <summary>
		/// Element and parent ids for one payroll element mapping; either may be null.
		/// </summary>
		public class SetElementArgs
		{
			/// <summary>
			/// Sent as null to clear a mapping; the setters store both properties exactly as
			/// received.
			/// </summary>
			public int? ElementId { get; set; }
			public int? ParentId { get; set; }
		}
	}
}
