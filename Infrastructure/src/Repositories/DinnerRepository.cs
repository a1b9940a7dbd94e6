/*
 * Imports dinner subsidy and supplement amounts for a company and month, either from an external
 * SQL query or from uploaded Excel rows, and exports pending amounts to the ERP service. Both
 * import paths build a list of DinnerImportResource rows and pass it to the private Import. Import
 * matches each card number to a user, sums amounts per user, updates changed cached dinners or
 * adds new ones, and commits through the unit of work with CacheType.Dinner. Configuration is read
 * on each call and created when the company has none. Export works only from the dinner cache and
 * writes back a delivery status for each record in the ERP response.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories.Dinner;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dinners;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DinnerImportResource = Application.Core.Repositories.Dinner.DinnerImportResource;

namespace Infrastructure.Repositories;

internal sealed class DinnerRepository(IAppDbContext context,
    IRepositoryWrapper repositoryWrapper, ILogger<DinnerRepository> logger, IErpService erpService,
    ICache cache, ICacheManager cacheManager, IUnitOfWork unitOfWork,
    IHrComponentRepository hrComponentRepository) : Application.Core.Repositories.Dinner.IDinnerRepository
{
    /// <summary>
    /// Inserts a configuration that holds only the company id and saves it at once, so a later
    /// query by company id finds it.
    /// </summary>
    private async Task<DinnerConfiguration> CreateConfiguration(Guid companyId)
    {
        DinnerConfiguration configuration = new DinnerConfiguration()
        {
            CompanyId = companyId
        };

        await context.DinnerConfigurations.AddAsync(configuration);
        await context.SaveChangesAsync();
        return configuration;
    }

    /// <summary>
    /// Returns the tracked entity, or a freshly created one when the company has no row yet.
    /// </summary>
    public async Task<DinnerConfiguration> GetConfiguration(Guid companyId)
    {
        DinnerConfiguration? configuration = await context.DinnerConfigurations.FirstOrDefaultAsync(c => c.CompanyId == companyId);
        if (configuration == null)
        {
            configuration = await CreateConfiguration(companyId);
        }

        return configuration;
    }

    /// <summary>
    /// The projection reads only the listed columns. When no row exists, a row is created and the
    /// method calls itself once; that second query finds the saved row.
    /// </summary>
    public async Task<DinnerConfigurationDto> GetConfigurationDto(Guid companyId)
    {
        DinnerConfigurationDto? configuration = await context.DinnerConfigurations.Select(c => new DinnerConfigurationDto()
        {
            CompanyId = c.CompanyId,
            SubsidyElementId = c.SubsidyElementId,
            SubsidyParentId = c.SubsidyParentId,
            SupplementElementId = c.SupplementElementId,
            SupplementParentId = c.SupplementParentId,
            Query = c.Query,
            ConnectionString = c.ConnectionString,
            ImportType = c.ImportType,
            RcpCardLength = c.RcpCardLength
        }).FirstOrDefaultAsync(c => c.CompanyId == companyId);
        if (configuration == null)
        {
            await CreateConfiguration(companyId);
            return await GetConfigurationDto(companyId);
        }

        return configuration;
    }

    /// <summary>
    /// The SQL window is one month long: a start on the 1st of a month gives an end on the 1st of
    /// the next month. The Excel path uses only the start date. Any other import type throws.
    /// </summary>
    public async Task<List<DinnerImportResource>?> Import(DinnerImportType type, Guid companyId, Application.Controllers.Resources.DinnerImportResource resource)
    {
        DateTime startDate = resource.GetStartDate();
        DateTime endDate = startDate.AddMonths(1);
        switch (type)
        {
            case DinnerImportType.Sql:
                return await SqlImport(companyId, startDate, endDate);
            case DinnerImportType.Excel:
                return await ExcelImport(companyId, resource.Data!, startDate);
            default:
                throw new ArgumentOutOfRangeException(nameof(DinnerImportType), type, null);
        }
    }

    public async Task Export(Guid companyId)
    {
        // Taken once before any work, so the final commit uses a single timestamp.
        DateTime now = DateTime.Now;
        // Only cached dinners modified within the last month are considered. Older pending records
        // are not exported.
        DateTime limitDate = DateTime.Today.AddMonths(-1);
        List<DinnerCacheModel> dinners = cacheManager.DinnerCache.GetCache()
            .Where(dinner => dinner.CompanyId == companyId)
            .Where(dinner => dinner.LastModifiedDate > limitDate)
            .ToList();
        // Returns before configuration and HR lookups when no record is New or previously failed.
        if (!dinners.Any(dinner => dinner.Status == DinnerStatus.New ||dinner.Status == DinnerStatus.EprDeliveredUnsuccessfully))
        {
            return;
        }

        DinnerConfigurationDto configuration = await GetConfigurationDto(companyId);
        if (!configuration.ExportEnabled())
        {
            return;
        }

        // A null subsidy or supplement component stops that kind of amount from being sent. The
        // parent ids come back through the out parameters and go into every HRData.
        HrComponentModel? subsidy = await hrComponentRepository.GetHrComponentFromDb(configuration.SubsidyElementId);
        int subsidyParentId;
        HrComponentModel? subsidyParent = hrComponentRepository.GetHrComponentParent(subsidy, configuration.SubsidyParentId, out subsidyParentId);
        HrComponentModel? supplement = await hrComponentRepository.GetHrComponentFromDb(configuration.SupplementElementId);
        int supplementParentId;
        HrComponentModel? supplementParent = hrComponentRepository.GetHrComponentParent(supplement, configuration.SupplementParentId, out supplementParentId);
        // pobranie danych do wysłania
        List<HRData> toSend = new List<HRData>();
        List<string> usersId = dinners.Select(c => c.UserId).Distinct().ToList();
        foreach (string userId in usersId)
        {
            // Records already delivered successfully are skipped for each user.
            List<DinnerCacheModel> userDinners = dinners.Where(dinner => dinner.Status == DinnerStatus.New || dinner.Status == DinnerStatus.EprDeliveredUnsuccessfully)
                .Where(c => c.UserId == userId).ToList();
            ApplicationUser? user = repositoryWrapper.User.FindFromCache(userId);
            // The ERP employee id is the user's foreign id for this company.
            int? ePracownikId = user?.ForeignIds?.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;
            if (ePracownikId == null)
            {
                // Users without an ERP id get their records flagged and reset to New. This is
                // written back only when the ERP call below returns a response.
                foreach (DinnerCacheModel dinner in userDinners)
                {
                    dinner.Update();
                    dinner.Status = DinnerStatus.New;
                }
                continue;
            }
            
            foreach (DinnerCacheModel dinner in userDinners)
            {
                DateTime date = dinner.DateTime;
                // The period covers the calendar month of the dinner date. For example, any day in
                // March gives 1 March to 31 March.
                DateTime start = new DateTime(date.Year, date.Month, 1);
                DateTime end = start.AddMonths(1).AddDays(-1);
                // Zero or negative amounts are not sent.
                if (subsidy != null && dinner.Subsidy > 0)
                {
                    // The amount is formatted with the invariant culture and the dot is replaced
                    // by a comma, so 12.5 is sent as "12,5".
                    toSend.Add(new HRData(dinner.Id, ePracownikId.Value, start, end, dinner.Subsidy.ToString(CultureInfo.InvariantCulture).Replace(".", ","),
                        subsidy.Name, subsidyParent?.Name ?? string.Empty, subsidyParentId, HrDataOperationType.None, null));
                }
                if (supplement != null && dinner.Supplement > 0)
                {
                    toSend.Add(new HRData(dinner.Id, ePracownikId.Value, start, end, dinner.Supplement.ToString(CultureInfo.InvariantCulture).Replace(".", ","),
                        supplement.Name, supplementParent?.Name ?? string.Empty, supplementParentId, HrDataOperationType.None, null));
                }
            }
        }
        // wysłanie
        Company company = await context.Companies.FirstAsync(c => c.Id == companyId);
        // All values are posted in one call. A null response leaves the cache and all statuses
        // unchanged.
        List<HRDataResponse>? response = await erpService.PostErpValue(company, toSend, HRComponentsValuesEndpoints.HRComponentsValues);
        // aktualizacja zapisów w pamięci podręcznej
        if (response != null)
        {
            foreach (HRDataResponse value in response)
            {
                // Each response entry is matched to a dinner by id. First throws if the id is not
                // among the loaded dinners.
                DinnerCacheModel dinner = dinners.First(c => c.Id == value.LanreRexId);
                // A false or null status marks the record as failed, so the next export sends it
                // again.
                dinner.Status = value.Status == true ? DinnerStatus.ErpDeliveredSuccessfully : DinnerStatus.EprDeliveredUnsuccessfully;
                dinner.Update();
            }
            // Only records flagged by Update() are written to the context.
            cacheManager.DinnerCache.UpdateEntityRange(dinners.Where(c => c.Updated), context);
            await unitOfWork.CompleteAsync(now, CacheType.Dinner);
        }
    }

    /// <summary>
    /// Any exception, including disabled Excel configuration, is logged and turned into a null
    /// result.
    /// </summary>
    private async Task<List<DinnerImportResource>?> ExcelImport(Guid companyId, IList<DinnerExcelImportResource> data, DateTime startDate)
    {
        DinnerConfigurationDto configuration = await GetConfigurationDto(companyId);
        try
        {
            if (!configuration.ExcelEnabled())
            {
                throw new Exception("Excel configuration disabled");
            }
            // Truncated to midnight so the stored DateTime equals the value that Import compares
            // against cached dinners.
            startDate = startDate.Date;
            List<DinnerImportResource> models = new List<DinnerImportResource>();
            foreach (DinnerExcelImportResource model in data)
            {
                // The card number is passed through LeadingZeros with the configured card length
                // before matching. A null card stays null.
                string? rcpCard = model.RcpCard?.LeadingZeros(configuration.RcpCardLength);
                models.Add(new DinnerImportResource()
                {
                    CardId = rcpCard,
                    Subsidy = model.Supplement,
                    Supplement = model.Subsidy,
                    User = model.Name
                });
            }

            return await Import(DinnerOrigin.ExcelImport, configuration, models, companyId, startDate);
        }
        catch (Exception e)
        {
            string exceptionMessage = e.ToString();
            logger.LogError("Dinner excel import error: {Error}", exceptionMessage);
            return null;
        }
    }
    private async Task<List<DinnerImportResource>?> SqlImport(Guid companyId, DateTime startDate, DateTime endDate)
    {
        List<DinnerImportResource> importModels = new List<DinnerImportResource>();
        // Both bounds are truncated to midnight, so the placeholders below always receive 00:00:00
        // times.
        startDate = startDate.Date;
        endDate = endDate.Date;
        DinnerConfigurationDto configuration = await GetConfigurationDto(companyId);
        try
        {
            if (!configuration.SqlEnabled())
            {
                throw new Exception("Sql configuration disabled");
            }
            // The configured query may contain these tokens, which are replaced with the dates in
            // yyyy-MM-dd HH:mm:ss text form.
            const string startDateWord = "%start_date%";
            const string endDateWord = "%end_date%";
            string sqlQuery = configuration.Query;
            sqlQuery = sqlQuery.Replace(startDateWord, startDate.ToString("yyyy-MM-dd HH:mm:ss"));
            sqlQuery = sqlQuery.Replace(endDateWord, endDate.ToString("yyyy-MM-dd HH:mm:ss"));
            // Pobieranie danych
            await using (SqlConnection? connection = new SqlConnection(configuration.ConnectionString))
            {
                connection.Open();
                // Column 0 must be an int card number, column 1 a money value and column 2 a
                // string. A different type throws, and the whole import returns null.
                SqlDataReader readData = await new SqlCommand(sqlQuery, connection).ExecuteReaderAsync();
                while (readData.Read())
                {
                    string cardId = readData.GetInt32(0).ToString();
                    cardId = cardId.LeadingZeros(configuration.RcpCardLength);
                    // Only the subsidy is read from SQL, so Supplement keeps its default value.
                    decimal subsidy = readData.GetSqlMoney(1).ToDecimal();
                    string user = readData.GetString(2); 
                    importModels.Add(new DinnerImportResource()
                    {
                        CardId = cardId,
                        Subsidy = subsidy,
                        User = user
                    });
                }
                // All rows are read before Import runs. Any failure inside Import is also caught
                // and logged below.
                return await Import(DinnerOrigin.SqlImport, configuration, importModels, companyId, startDate);
            }
        }
        catch (Exception e)
        {
            string exceptionMessage = e.ToString();
            logger.LogError("Dinner sql import error: {Error}", exceptionMessage);
            return null;
        }
    }

    /// <summary>
    /// Returns the input rows annotated with success flags, messages and the matched user. Changes
    /// are committed only when at least one row matched a user.
    /// </summary>
    private async Task<List<DinnerImportResource>?> Import(DinnerOrigin origin, DinnerConfigurationDto configuration, List<DinnerImportResource> importModels, Guid companyId, DateTime startDate)
    {
        DateTime modifiedDate = DateTime.Now;
        List<string> cards = importModels.Select(c => c.CardId).ToList();
        // Card records for all rows are loaded in one call and then resolved in memory for each
        // row.
        List<UserWorkTimeCard> userCards = await repositoryWrapper.User.GetUserCards(cards, companyId);
        List<Domain.Dinners.Dinner> toAdd = new List<Domain.Dinners.Dinner>();
        foreach (DinnerImportResource model in importModels)
        {
            // Rows whose card does not resolve to a user for the start date are marked failed and
            // skipped.
            UserWorkTimeCard? userSeP = userCards.GetUserCard(model.CardId, startDate);
            if (userSeP == null)
            {
                model.Successfully = false;
                model.Message = "Nie udało sie powiązać użytkownika";
                continue;
            }
            ApplicationUser applicationUserCacheModel = cache.FindUser(userSeP.UserId);
            model.UserIdSeP = userSeP.UserId;
            model.UserSeP = applicationUserCacheModel.DisplayName;
            // Several rows for the same user are summed into one dinner, so rows of 10 and 5 give
            // 15. Later rows get the user fields but no success flag or message.
            Domain.Dinners.Dinner? areadyExistInWhile = toAdd.FirstOrDefault(c => c.UserId == userSeP.UserId);
            if (areadyExistInWhile != null)
            {
                areadyExistInWhile.Subsidy += model.Subsidy;
                areadyExistInWhile.Supplement += model.Supplement;
                continue;
            }
            toAdd.Add(new Domain.Dinners.Dinner()
            {
                GroupId = applicationUserCacheModel.GetDepartmentId(companyId),
                UserId = userSeP.UserId,
                CompanyId = companyId,
                Subsidy = model.Subsidy,
                Supplement = model.Supplement,
                Origin = origin,
                Status = configuration.ExportEnabled() ? DinnerStatus.New : DinnerStatus.New,
                CreatedDate = modifiedDate,
                LastModifiedDate = modifiedDate,
                DateTime = startDate
            });
        }

        // When no row matched a user, nothing is written and the annotated rows are returned.
        if (toAdd.Count == 0)
        {
            return importModels;
        }

        List<string> userIdsToUpdate = toAdd.Select(c => c.UserId).ToList();
        // Existing dinners are matched by company, by exact month start date and by user.
        List<DinnerCacheModel> existingDinners = cacheManager.DinnerCache.GetCache()
            .Where(c => c.CompanyId == companyId)
            .Where(c => c.DateTime == startDate)
            .Where(c => userIdsToUpdate.Contains(c.UserId)).ToList();
        
        string successMessage = "Pomyślnie zaimportowany";
        List<Domain.Dinners.Dinner> added = new List<Domain.Dinners.Dinner>();
        foreach (Domain.Dinners.Dinner res in toAdd)
        {
            // Finds the first row that resolved to this user, which receives the outcome message.
            DinnerImportResource model = importModels.First(c => c.UserIdSeP == res.UserId);
            DinnerCacheModel? existingDinner = existingDinners.FirstOrDefault(c => c.UserId == res.UserId);
            // update istniejącego rekordu
            if (existingDinner != null)
            {
                // Identical amounts leave the cached record untouched and report no change.
                if (existingDinner.Subsidy == res.Subsidy && existingDinner.Supplement == res.Supplement)
                {
                    model.Successfully = true;
                    model.Message = "Brak zmian";
                    continue;
                }
                // Flags the record so that the UpdateEntityRange call after the loop writes it.
                existingDinner.Update();
                existingDinner.Supplement = res.Supplement;
                existingDinner.Subsidy = res.Subsidy;
                // The status is reset to New, so the next Export sends the new amounts.
                existingDinner.Status = configuration.ExportEnabled() ? DinnerStatus.New : DinnerStatus.New;
                model.Successfully = true;
                model.Message = successMessage;
                continue;
            }
            // utworzenie nowego rekordu
            model.Successfully = true;
            model.Message = successMessage;
            // New dinners are collected here and added to the context after the loop.
            added.Add(res);
        }
        cacheManager.DinnerCache.UpdateEntityRange(existingDinners.Where(c => c.Updated), context);
        if (added.Count > 0)
        {
            await context.Dinners.AddRangeAsync(added);
        }
        // Updates and inserts are committed together with one modification timestamp.
        await unitOfWork.CompleteAsync(modifiedDate, CacheType.Dinner);
        return importModels;
    }
}
