/*
 * Implements three wizard operations over the shared database context and the user, role, group
 * and synchronisation managers. The operations list company users who belong to a user group,
 * queue a full external synchronisation for a wizard's company, and seed a wizard from a list of
 * typed template resources. FeedWizardWithTemplate sorts resources by their Type string and
 * handles them in a fixed order: users, applications, clients, access schemas, client groups, then
 * client group availabilities. Later sections read rows that earlier ones wrote. Tracked adds are
 * written by SaveChangesAsync calls, while ExecuteUpdateAsync and ExecuteDeleteAsync go to the
 * database as soon as they run. Each resource's Content is parsed with
 * JsonHelper.SafeDeserializeAnonType against an anonymous type that lists the fields that section
 * reads.
 */
using Application.Core.Solid.WizardEntities;
using Application.Core.Solid;
using Application.Core;
using Application.CaApplication.Imports.Dto;
using Microsoft.EntityFrameworkCore;
using MediatR;
using Domain;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
    /// <summary>
    /// Returns the id and display name of each company user who is a member of at least one user
    /// group of the wizard's company, leaving out the user whose UserName is "admin".
    /// </summary>
    public async Task<List<WizardStructureGroupUserDto>> GetGroupUsersToFetureWizard(int wizardId)
    {
        // Only Id and CompanyId are projected, because CompanyId is all the method needs from the
        // wizard row.
        var wizard = await context.Wizards.Select(c => new
        {
            c.Id,
            c.CompanyId
        }).FirstOrDefaultAsync(c => c.Id == wizardId);

        // Yields one inner list of ApplicationUserId per group of the company, so a user who is in
        // two groups appears in two inner lists.
        var groupChains = await context.Groups.Where(g => g.CompanyId == wizard.CompanyId).Select(c => c.Users.Select(u => u.ApplicationUserId).ToList()).ToListAsync();

        // Flattening keeps duplicates. For example, groups [[a,b],[b]] give [a,b,b], but user b is
        // still returned once, because the filter below runs over the company's users and only
        // asks whether each id is contained.
        List<string>? workerIds = groupChains.SelectMany(x => x).ToList();

        // The group membership test and the "admin" exclusion run over whatever GetUsersByCompany
        // returns for this company, with the flag passed as true. The result keeps that sequence's
        // order.
        return userManager.GetUsersByCompany(wizard.CompanyId, true).Where(c => workerIds.Contains(c.Id)).Where(c => c.UserName != "admin").
            Select(u => new WizardStructureGroupUserDto { Id = u.Id, DisplayName = u.DisplayName }).ToList();
    }

    /// <summary>
    /// Queues a full synchronisation of the wizard's company for all regions under the external
    /// importer's id. It returns once the work is enqueued and does not wait for it to finish.
    /// </summary>
    public async Task EnqueueExternalSynchronisationForWizardId(int wizardId)
    {
        var wizard = await context.Wizards.Select(c => new
        {
            c.Id,
            c.CompanyId
        }).FirstOrDefaultAsync(c => c.Id == wizardId);

        // An unknown wizard id stops here with WizardNotFoundException, before the importer is
        // asked for anything.
        if (wizard == null)
            throw new WizardNotFoundException();

        // The importer id is awaited first because it is an argument of the enqueue call.
        var importerId = await externalImporter.GetImporterId();
        // The language code "pl" and the trailing null are passed as they stand.
        syncProgressManager.EnqueueFullSynchronization(wizard.CompanyId, importerId, SynchronizationRegion.All, "pl", null);
    }

    /// <summary>
    /// Seeds the wizard from templateResources. Each section filters the list by Type and skips
    /// resources of other types, so an empty list only loads the wizard, company and roles and then
    /// saves nothing new.
    /// </summary>
    public async Task FeedWizardWithTemplate(int wizardId, List<TemplateResource> templateResources)
    {
        // The wizard is loaded as a tracked entity with its ClientEnvironment, and a missing
        // wizard throws WizardNotFoundException before any write.
        var wizard = await context.Wizards.Include(w => w.ClientEnvironment).FirstOrDefaultAsync(c => c.Id == wizardId)
            ?? throw new WizardNotFoundException();

        // Throws when the company row is missing or its JPK_NIP is null, so the whole feed stops
        // before any user is created.
        var companyIdentifier = await context.Companies
            .Where(c => c.Id == wizard.CompanyId)
            .Select(c => c.JPK_NIP)
            .FirstOrDefaultAsync()
            ?? throw new Exception("Nie znaleziono identyfiaktora JPK firmy");

        //Użytkownicy
        var validUsers = templateResources.Where(c => c.Type == "User");
        // Template users are matched against the users of the wizard's company, with CompanyId
        // cast to Guid for this call.
        var dbUsers = userManager.GetUsersByCompany((Guid)wizard.CompanyId);

        var roles = await roleManager.GetRoles();
        // The system role must exist. If it does not, the method throws before any user resource
        // is handled, so no user is created without a role.
        var systemRole = roles.FirstOrDefault(c => c.Name == RoleNames.System) ?? throw new Exception("Nie udało sie pobrac roli systemowej");

        // Each User resource either matches an existing user and is left untouched, or is created
        // and then given the system role and the wizard's worker group.
        foreach (var tr in validUsers)
        {
            // The fields name, login, password, email and groupName are read. groupName is not
            // used in this loop, because group membership comes from wizard.WorkerGroupId instead.
            var p = JsonHelper.SafeDeserializeAnonType(tr.Content, new
            {
                name = "",
                login = "",
                password = "",
                email = "",
                groupName = ""
            });

            // A user matches on the normalised full name or on the normalised login, so "A  B " is
            // compared as "A B". A match on either one counts, and the existing user's password,
            // email and roles are not changed.
            var existingUser = dbUsers.FirstOrDefault(c => c.FullName == p.name.ReplaceMultipleSpacesWithOne().Trim() || c.UserName == p.login.ReplaceMultipleSpacesWithOne().Trim());

            if (existingUser == null)
            {
                // Every field, the password included, goes through the same space collapsing and
                // trimming. A password "p  w" is therefore stored as "p w".
                var user = await userManager.CreateWithPasswordResult(new RegisterDto
                {
                    FullName = p.name.ReplaceMultipleSpacesWithOne().Trim(),
                    UserName = p.login.ReplaceMultipleSpacesWithOne().Trim(),
                    Password = p.password.ReplaceMultipleSpacesWithOne().Trim(),
                    CompanyId = wizard.CompanyId,
                    Email = p.email.ReplaceMultipleSpacesWithOne().Trim()
                });

                // A failed creation is skipped with no error raised. That user then gets no role
                // and no group, and the loop moves on to the next resource.
                if (!user.Result.Succeeded)
                    continue;

                // The role row is inserted first, followed by the group row. Both carry "System"
                // as the creating identifier.
                await userRoleManager.Insert(new ApplicationUserRoleInsertDto(user.Id, systemRole.Id)
                {
                    RowCreatedSystemIdentifier = "System"
                });

                // New users join the wizard's WorkerGroupId group, whatever groupName the template
                // gave.
                await groupManager.InsertUser(new ApplicationUserGroupInsertDto(user.Id, wizard.WorkerGroupId)
                {
                    RowCreatedSystemIdentifier = "System"
                });
            }
        }

        // Aplikacje
        var applications = await mediator.Send(new GetResourcesApplicationsWizardsQuery());

        // Budowanie grup keywords
        var applicationIdGroups = new List<List<int>>();

        // The first pass builds groups of interchangeable application ids, each made of one
        // resolved id plus its Similar ids. For example, app 5 with Similar "7,9" gives group
        // [5,7,9], and a later resource that resolves to 7 adds no group of its own.
        foreach (var application in templateResources.Where(x => x.Type == "Application"))
        {
            // This is the same shape the second pass uses, so both passes resolve each resource to
            // the same id.
            var applicationModel = JsonHelper.SafeDeserializeAnonType(application.Content, new
            {
                name = "",
                category = "",
                version = "",
                generation = "",
                exeFilename = ""
            });

            int? applicationId;
            // An application id is only looked for when the template gives an exeFilename.
            // Resources without one fall through to the name match in the second pass.
            if (applicationModel.exeFilename.IsNotEmpty())
            {
                // The filename comparison ignores case through ToUpper on both sides. No match
                // leaves applicationId null.
                applicationId = applications.FirstOrDefault(x => x.ExeFileName.ToUpper() == applicationModel.exeFilename.ToUpper())?.Id;
            }
            else
            {
                applicationId = null;
            }

            if (applicationId.HasValue)
            {
                // An id that is already in any group, either as a main id or as a similar id, gets
                // no second group.
                var group = applicationIdGroups.FirstOrDefault(c => c.Contains((int)applicationId));

                if (group != null)
                    continue;
                else
                {
                    // The resolved id leads its new group, so the group always contains the id
                    // that created it.
                    List<int> newGroup = [applicationId.Value];
                    // Similar is read as a comma-separated list of integers. An empty or
                    // non-numeric element, such as the middle one in "7,,9", makes Convert.ToInt32
                    // throw FormatException and stops the feed.
                    var similarApps = applications.FirstOrDefault(x => x.Id == applicationId)?.Similar;

                    if (similarApps.IsNotEmpty())
                        newGroup.AddRange(similarApps.Split(",").Select(x => Convert.ToInt32(x)));

                    // Groups are appended in resource order. Later lookups take the first group
                    // that contains an id.
                    applicationIdGroups.Add(newGroup);
                }
            }
        }

        // pobor bazy ztych co nie zostaly usniete i wszystkie ich keywords
        var activeApplication = await context.Applications
            .Where(c => c.CompanyId == wizard.CompanyId && !c.Deleted).ToDictionaryAsync(c => c.Id);
        // activeApplication holds the company's non-deleted applications keyed by Id and is loaded
        // once. Applications restored or created later in this loop are not in it.
        var applicationCategory = await context.ApplicationCategories.ToDictionaryAsync(c => c.Name);

        // The second pass links each Application resource to the wizard with AnalysisLevel 4. It
        // tries three routes in order: an active company application from the same similar-group,
        // then an exact name, version and generation match, and finally GetOrCreateApplication.
        foreach (var application in templateResources.Where(x => x.Type == "Application"))
        {
            var applicationModel = JsonHelper.SafeDeserializeAnonType(application.Content, new
            {
                name = "",
                category = "",
                version = "",
                generation = "",
                exeFilename = ""
            });

            int? applicationId;
            if (applicationModel.exeFilename.IsNotEmpty())
                applicationId = applications.FirstOrDefault(x => x.ExeFileName.ToUpper() == applicationModel.exeFilename.ToUpper())?.Id;
            else
                applicationId = null;

            if (applicationId.HasValue)
            {
                // When applicationId has a value, a group containing it always exists, because the
                // first pass resolved the same resources against the same applications and either
                // found or added a group for every such id.
                var group = applicationIdGroups.FirstOrDefault(c => c.Contains((int)applicationId));

                if (group != null)
                {
                    // The first active company application whose ApplicationId is anywhere in the
                    // group stands in for the template's application. A similar application that
                    // is already installed is therefore linked instead of creating a new one.
                    var activeApp = activeApplication.Values.FirstOrDefault(c => group.Contains(c.ApplicationId));

                    if (activeApp != null)
                    {
                        // An existing link of this application to this wizard is looked up in the
                        // database.
                        var existingWizardTemplate = await context.ApplicationWizards.FirstOrDefaultAsync(c => c.ApplicationId == activeApp.Id && c.WizardId == wizardId);

                        if (existingWizardTemplate != null)
                        {
                            // An existing link only has its AnalysisLevel raised to 4. The change
                            // is tracked and written by the final save.
                            existingWizardTemplate.AnalysisLevel = 4;
                            Console.WriteLine("Pomijanie duplikatu aplikacji: ", applicationModel.name, applicationModel.version, applicationModel.generation, "ExeFilename");
                        }
                        else
                        {
                            await context.ApplicationWizards.AddAsync(new ApplicationWizard
                            {
                                ApplicationId = activeApp.Id,
                                WizardId = wizardId,
                                AnalysisLevel = 4
                            });
                        }
                        // Once a group member has been linked, the name match and creation steps
                        // are skipped for this resource.
                        continue;
                    }
                }
            }

            // This route is reached when there is no exeFilename, when the filename matches no
            // application, or when no active company application is in its group. The name is
            // compared after trimming, while version and generation must be equal exactly.
            var existingApp = await context.Applications
                .Where(c => c.CompanyId == wizard.CompanyId && !c.Deleted)
                .FirstOrDefaultAsync(x =>
                    x.Name.Trim() == applicationModel.name.Trim() &&
                    x.Version == applicationModel.version &&
                    x.Generation == applicationModel.generation);

            // A matched application is handled like the group route: its link is raised to level 4
            // or added, and creation is skipped.
            if (existingApp != null)
            {
                var existingWizardTemplate = await context.ApplicationWizards.FirstOrDefaultAsync(c => c.ApplicationId == existingApp.Id && c.WizardId == wizardId);

                if (existingWizardTemplate != null)
                {
                    existingWizardTemplate.AnalysisLevel = 4;
                    Console.WriteLine("Pomijanie duplikatu aplikacji: ", applicationModel.name, applicationModel.version, applicationModel.generation, "Wszystko" );
                }
                else
                {
                    await context.ApplicationWizards.AddAsync(new ApplicationWizard
                    {
                        ApplicationId = existingApp.Id,
                        WizardId = wizardId,
                        AnalysisLevel = 4
                    });
                }

                continue;
            }

            // Name, version, generation and category come from the template. The returned
            // application may be flagged Deleted, and the lines below handle that case.
            var app = await GetOrCreateApplication(
                applicationModel.name, 
                applicationModel.version, 
                applicationModel.generation, 
                applicationModel.category, 
                wizard.CompanyId);

            // An application whose name is "system", in any letter case, gets no wizard link and
            // no keyword.
            if (app.Name.ToLower() == "system")
                continue;

            // A deleted application that is returned here is marked not deleted again before it is
            // linked.
            if (app.Deleted)
            {
                app.Deleted = false;
            }

            // The link is added with the same AnalysisLevel 4 as on the other two routes.
            await context.ApplicationWizards.AddAsync(new ApplicationWizard
            {
                ApplicationId = (int)app.Id,
                WizardId = wizardId,
                AnalysisLevel = 4
            });

            // An ExeFilename keyword is only considered when the template gives a filename.
            if (applicationModel.exeFilename.IsNotEmpty())
            {
                // Stored keyword values are trimmed and upper-cased before the comparison, but the
                // template filename is only upper-cased. A null ApplicationKeywords collection
                // counts as no match, so a keyword is then added.
                var keyWord = app.ApplicationKeywords?.FirstOrDefault(k => k.Value.Trim().ToUpper() == applicationModel.exeFilename.ToUpper());
                if (keyWord == null)
                {
                    // The keyword stores the template filename exactly as given, with its original
                    // case and spaces, under the wizard's company.
                    await context.ApplicationKeywords.AddAsync(new ApplicationKeyword
                    {
                        ApplicationId = (int)app.Id,
                        CompanyId = wizard.CompanyId,
                        KeywordTypeId = Domain.KeywordType.ExeFilename,
                        Value = applicationModel.exeFilename,
                        Deleted = false
                    });
                }
            }
        }

        //Klienci
        var validClients = templateResources.Where(c => c.Type == "Client");
        // Existing company clients are loaded, and reloaded below when client resources exist, so
        // the list is read after DeactivateAllClients has run.
        var dbClients = await context.Clients.Where(c => c.CompanyId == wizard.CompanyId).ToListAsync();

        // Without any Client resource, existing clients are neither deactivated nor changed.
        if (validClients.IsNotEmpty())
        {
            await DeactivateAllClients(wizard);

            dbClients = await context.Clients.Where(c => c.CompanyId == wizard.CompanyId).ToListAsync();
        }

        // Each Client resource reactivates and overwrites a client with the same name, or creates
        // a new one. In both cases it is then linked to the wizard.
        foreach (var tr in validClients)
        {
            var p = JsonHelper.SafeDeserializeAnonType(tr.Content, new
            {
                name = "",
                group1 = "",
                group2 = "",
                version = "",
                gusIdentifyingStr = "",
                address = "",
                isServer = false,
                platformTypeName = "",
                fullNameOfUserAuthorizedToReportErrors = "",
                phoneNumberOfUserAuthorizedToReportErrors = "",
                emailOfUserAuthorizedToReportErrors = "",
                jpk_NIP="",
                ServerMacAddresses = ""
            });

            // Clients are matched only on the normalised computer name, so a client with a
            // different name but the same address is still created as a new one.
            var existingClient = dbClients.FirstOrDefault(c => c.NameComputer == p.name.ReplaceMultipleSpacesWithOne().Trim());

            if (existingClient == null)
            {
                // The platform is looked up by the translated platformTypeName and stays null when
                // no platform has that name.
                existingClient = (await context.Clients.AddAsync(new Domain.Client
                {
                    NameComputer = p.name.ReplaceMultipleSpacesWithOne().Trim(),
                    Address = p.address.ReplaceMultipleSpacesWithOne().Trim(),
                    CreateTime = DateTime.Now,
                    CompanyId = wizard.CompanyId,
                    DomainName = p.gusIdentifyingStr.ReplaceMultipleSpacesWithOne().Trim(),
                    IsManuallyAdded = true,
                    Group1 = p.group1.ReplaceMultipleSpacesWithOne().Trim(),
                    Group2 = p.group2.ReplaceMultipleSpacesWithOne().Trim(),
                    Version = p.version.ReplaceMultipleSpacesWithOne().Trim(),
                    IsServer = p.isServer,
                    Active = true,
                    Platform = await context.Platforms.Where(c => c.Name == LocalizationHelper.FetchTranslation(p.platformTypeName)).Select(c => (Domain.Platform?)c).FirstOrDefaultAsync(),
                    FullNameOfUserAuthorizedToReportErrors = p.fullNameOfUserAuthorizedToReportErrors,
                    PhoneNumberOfUserAuthorizedToReportErrors = p.phoneNumberOfUserAuthorizedToReportErrors,
                    EmailOfUserAuthorizedToReportErrors = p.emailOfUserAuthorizedToReportErrors,
                    IpMacAddresses = p.ServerMacAddresses
                })).Entity;
                // The new client is saved at once, so that it has an Id for the wizard link and
                // for the identifier row below.
                await context.SaveChangesAsync();
            }
            else
            {
                // This update runs as one SQL statement. It reactivates the client, clears
                // DeactivateModificationDate and overwrites the template fields, while
                // NameComputer stays as it is. The entity already loaded in dbClients does not see
                // these new values.
                await context.Clients.Where(c => c.Id == existingClient.Id)
                    .ExecuteUpdateAsync(s => s
                        .SetProperty(b => b.Active, b => true)
                        .SetProperty(b => b.DeactivateModificationDate, b => null)
                        .SetProperty(b => b.Address, b => p.address.ReplaceMultipleSpacesWithOne().Trim())
                        .SetProperty(b => b.DomainName, b => p.gusIdentifyingStr.ReplaceMultipleSpacesWithOne().Trim())
                        .SetProperty(b => b.IsManuallyAdded, b => true)
                        .SetProperty(b => b.Group1, b => p.group1.ReplaceMultipleSpacesWithOne().Trim())
                        .SetProperty(b => b.Group2, b => p.group2.ReplaceMultipleSpacesWithOne().Trim())
                        .SetProperty(b => b.Version, b => p.version.ReplaceMultipleSpacesWithOne().Trim())
                        .SetProperty(b => b.IsServer, b => p.isServer)
                        .SetProperty(b => b.FullNameOfUserAuthorizedToReportErrors, b => p.fullNameOfUserAuthorizedToReportErrors)
                        .SetProperty(b => b.PhoneNumberOfUserAuthorizedToReportErrors, b => p.phoneNumberOfUserAuthorizedToReportErrors)
                        .SetProperty(b => b.EmailOfUserAuthorizedToReportErrors, b => p.emailOfUserAuthorizedToReportErrors)
                        .SetProperty(b => b.IpMacAddresses, b => p.ServerMacAddresses)
                    );
                // Unlike the fields above, Platform is set on the loaded entity, so it only
                // reaches the database through a later SaveChangesAsync.
                existingClient.Platform = await context.Platforms.Where(c => c.Name == LocalizationHelper.FetchTranslation(p.platformTypeName)).Select(c => (Domain.Platform?)c).FirstOrDefaultAsync();
            }

            // The client id is read again by company and normalised name. This finds both a client
            // saved just above and one that already existed.
            await context.WizardClients.AddAsync(new Domain.WizardClient
            {
                WizardId = wizardId,
                ClientId = (await context.Clients.FirstOrDefaultAsync(c => c.CompanyId == wizard.CompanyId && c.NameComputer == p.name.ReplaceMultipleSpacesWithOne().Trim())).Id,
                Active = true
            });

            // dbClients was read before this loop, so this test is only true for clients created
            // in this loop. For example, a new "PC1" gets an identifier row, while an existing
            // "PC2" does not.
            if (dbClients.FirstOrDefault(c => c.NameComputer == p.name.ReplaceMultipleSpacesWithOne().Trim()) == null)
            {
                // An identifier row is added only when the client has none yet. Its value is the
                // normalised name and its IdentifierTypeId is 2.
                var ident = await context.ClientIdentifiers.FirstOrDefaultAsync(c => c.ClientId == existingClient.Id);

                if (ident == null)
                {
                    await context.ClientIdentifiers.AddAsync(new Domain.ClientIdentifier
                    {
                        ClientId = existingClient.Id,
                        Identifier = p.name.ReplaceMultipleSpacesWithOne().Trim(),
                        IdentifierTypeId = 2
                    });
                }
            }
        }

        //Schematy dostępu do aplikacji

        foreach (var jsonData in templateResources.Where(x => x.Type == "AccessSchema"))
        {
            // Manager notification lists come from managerGroupsNames, and the schema's policy
            // group comes from policyGroupSelect.
            var p = JsonHelper.SafeDeserializeAnonType(jsonData.Content, new
            {
                name = "",
                mailConfigurationName = "",
                description = "",
                beforeCountNotification = 0,
                policyGroupSelect = "",
                environmentkind = "",
                timeBlockedNotifyByEmail = false,
                autoUnblockOptionName = "",
                timeToAutoUnblock = "",
                policyTimeAccessGroupSelect = "",
                sendingAnAccessBlockedNotificationToUser = false,
                blockDescriptionRequired = false,
                sendingAnAccessUnblockedQueryToUser = false,
                sendingAnAccessUnblockedNotificationToUser = false,
                notifyManagerOfAccessBlock = false,
                notifyManagerOfAccessBlockByEmail = false,
                sendingAnAccessUnblockedQueryToManager = false,
                sendingAnAccessUnblockedNotificationToManager = false,
                allowRemoteDiagnostics = false,
                managerGroupsNames = new List<string>(),
                environmentName = ""
            });

            // The schema is matched on its exact raw name within the company. It is not normalised
            // here, while the update below writes a normalised name.
            var existingSchema = await context.AccessSchemas.Where(c => c.CompanyId == wizard.CompanyId ).FirstOrDefaultAsync(x => x.Name == p.name);

            // The environment is found through the translated environmentName. If none matches,
            // environmentId is null.
            var environmentId = await context.Environments.Where(c => c.Name == LocalizationHelper.FetchTranslation(p.environmentName)).Select(c => (int?)c.Id).FirstOrDefaultAsync();
            // The policy group must already exist among the company's client groups. Client groups
            // are only created in the Group section further down, so on a first feed a schema
            // whose policy group exists only in this template is skipped.
            var g = await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId && c.Name == p.policyGroupSelect).Select(c => (int?)c.Id).FirstOrDefaultAsync();

            if (g == null)
                continue;

            // An existing schema is updated with SQL statements, and its three notification lists
            // are brought in line with managerGroupsNames.
            if (existingSchema != null)
            {
                // EnvironmentKind falls back to the environment id as text when environmentkind is
                // null. Status becomes WithoutBlocking only for the option
                // "policyTimeOptionNoBlocking" and is Active for every other value.
                await context.AccessSchemas.Where(c => c.Id == existingSchema.Id).ExecuteUpdateAsync(s => s
                    .SetProperty(b => b.AllowRemoteDiagnostics, p.allowRemoteDiagnostics)
                    .SetProperty(b => b.AutomaticUnblockTime, p.timeToAutoUnblock)
                    .SetProperty(b => b.BeforeCountNotification, p.beforeCountNotification)
                    .SetProperty(b => b.Description, p.description)
                    .SetProperty(b => b.EnvironmentKind, p.environmentkind ?? environmentId.ToString())
                    .SetProperty(b => b.EnvironmentId, b => environmentId)
                    .SetProperty(b => b.Name, b => p.name.ReplaceMultipleSpacesWithOne().Trim())
                    .SetProperty(b => b.ManagerNotifyPolicy, b => p.notifyManagerOfAccessBlock)
                    .SetProperty(b => b.OpeningDurationRequired, b => p.blockDescriptionRequired)
                    .SetProperty(b => b.SendEmails, b => p.notifyManagerOfAccessBlockByEmail)
                    .SetProperty(b => b.Status, b => p.autoUnblockOptionName == "policyTimeOptionNoBlocking" ? AccessSchemaStatus.WithoutBlocking : AccessSchemaStatus.Active)
                    .SetProperty(b => b.ScheduleSubstituteUnblockingId, b => p.policyTimeAccessGroupSelect)
                    .SetProperty(b => b.SendingNotificationAccessBlocked, p.sendingAnAccessBlockedNotificationToUser)
                    .SetProperty(b => b.UserNotifyPolicy, p.notifyManagerOfAccessBlock)
                    .SetProperty(b => b.SendingRequestAccessUnblock, p.sendingAnAccessUnblockedQueryToUser)
                    .SetProperty(b => b.SendingNotificationAccessUnblocked, p.sendingAnAccessUnblockedNotificationToUser));

                // Every mail notice row of this schema is overwritten with the template's mail
                // settings and the policy group g. g has a value here because of the check above.
                if (p.mailConfigurationName != null)
                    await context.MailNoticeAccessSchemas.Where(c => c.AccessSchemaId == existingSchema.Id).ExecuteUpdateAsync(c => c
                        .SetProperty(b => b.MailConfiguration, b => p.mailConfigurationName)
                        .SetProperty(b => b.MailNoticeGroupId, b => g.Value)
                        .SetProperty(b => b.Send, p.timeBlockedNotifyByEmail)
                        .SetProperty(b => b.SendBeforeTakingAccountAwayFromUsers, p.sendingAnAccessUnblockedQueryToManager)
                        .SetProperty(b => b.SendExceptionForUser, p.sendingAnAccessUnblockedNotificationToUser)
                        .SetProperty(b => b.SendExceptionForManager, p.sendingAnAccessUnblockedNotificationToManager)
                        .SetProperty(b => b.BeforeCountNotification, p.beforeCountNotification)
                    );

                // This brings NotifyClientGroups in line with the named manager groups. For
                // example, stored {1,2} with named {2,3} deletes 1 and adds 3. Names that match no
                // company group are ignored.
                if (p.managerGroupsNames.IsNotEmpty())
                {
                    var dbIds = await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId).Where(c => p.managerGroupsNames.Contains(c.Name)).Select(c => c.Id).ToListAsync();

                    var notifyIds = await context.NotifyClientGroups.Where(c => c.AccessSchemaId == existingSchema.Id).Select(c => c.ClientGroupId).ToListAsync();

                    // Except is deferred, so result is only evaluated when the delete below tests
                    // ClientGroupId against it.
                    var result = notifyIds.Except(dbIds);

                    await context.NotifyClientGroups.Where(c => c.AccessSchemaId == existingSchema.Id).Where(c => result.Contains(c.ClientGroupId)).ExecuteDeleteAsync();

                    // Only group ids that are not yet stored are added, so groups that are already
                    // present are never inserted twice.
                    foreach (var gid in dbIds.Except(notifyIds))
                    {
                        await context.NotifyClientGroups.AddAsync(new NotifyClientGroup()
                        {
                            AccessSchemaId = existingSchema.Id,
                            ClientGroupId = gid
                        });
                    }
                }


                // The notify-query rows are only brought in line when the query-to-manager flag is
                // set. When the flag is false, the existing rows stay as they are.
                if (p.sendingAnAccessUnblockedQueryToManager && p.managerGroupsNames.IsNotEmpty())
                {
                    var dbIds = await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId).Where(c => p.managerGroupsNames.Contains(c.Name)).Select(c => c.Id).ToListAsync();

                    var notifyIds = await context.NotifyClientGroupForNotifyQueries.Where(c => c.AccessSchemaId == existingSchema.Id).Select(c => c.ClientGroupId).ToListAsync();

                    var result = notifyIds.Except(dbIds);

                    await context.NotifyClientGroupForNotifyQueries.Where(c => c.AccessSchemaId == existingSchema.Id).Where(c => result.Contains(c.ClientGroupId)).ExecuteDeleteAsync();

                    foreach (var gid in dbIds.Except(notifyIds))
                    {
                        await context.NotifyClientGroupForNotifyQueries.AddAsync(new NotifyClientGroupForNotifyQuery()
                        {
                            AccessSchemaId = existingSchema.Id,
                            ClientGroupId = gid
                        });
                    }
                }

                if (p.managerGroupsNames.IsNotEmpty())
                {
                    var notifiedIds = await context.NotifyClientGroupForNotifyInformations.Where(c => c.AccessSchemaId == existingSchema.Id).Select(c => c.ClientGroupId).ToListAsync();
                    // The ids are read as int? so that Except and Contains compare them with the
                    // nullable ClientGroupId of these rows. id.Value below is therefore always
                    // present.
                    var ids = await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId && p.managerGroupsNames.Contains(c.Name)).Select(c => (int?)c.Id).ToListAsync();

                    var result = notifiedIds.Except(ids);

                    await context.NotifyClientGroupForNotifyInformations.Where(c => c.AccessSchemaId == existingSchema.Id).Where(c => result.Contains(c.ClientGroupId)).ExecuteDeleteAsync();

                    foreach (var id in ids.Except(notifiedIds))
                    {
                        await context.NotifyClientGroupForNotifyInformations.AddAsync(new NotifyClientGroupForNotifyInformation()
                        {
                            AccessSchemaId = existingSchema.Id,
                            ClientGroupId = id.Value
                        });
                    }
                }

            }
            else
            {
                // The raw template name is stored, and the new schema is saved at once so that its
                // Id is available for the child rows.
                var schema = (await context.AccessSchemas.AddAsync(new AccessSchema
                {
                    AllowRemoteDiagnostics = p.allowRemoteDiagnostics,
                    AutomaticUnblockTime = p.timeToAutoUnblock,
                    BeforeCountNotification = p.beforeCountNotification,
                    Description = p.description,
                    EnvironmentKind = p.environmentkind ?? environmentId.ToString(),
                    EnvironmentId = environmentId,
                    Name = p.name,
                    CompanyId = wizard.CompanyId,
                    ManagerNotifyPolicy = p.notifyManagerOfAccessBlock,
                    OpeningDurationRequired = p.blockDescriptionRequired,
                    SendEmails = p.notifyManagerOfAccessBlockByEmail,
                    Status = p.autoUnblockOptionName == "policyTimeOptionNoBlocking" ? AccessSchemaStatus.WithoutBlocking : AccessSchemaStatus.Active,
                    ScheduleSubstituteUnblockingId = p.policyTimeAccessGroupSelect,
                    SendingNotificationAccessBlocked = p.sendingAnAccessBlockedNotificationToUser,
                    UserNotifyPolicy = p.notifyManagerOfAccessBlock,
                    SendingRequestAccessUnblock = p.sendingAnAccessUnblockedQueryToUser,
                    SendingNotificationAccessUnblocked = p.sendingAnAccessUnblockedNotificationToUser
                })).Entity;
                await context.SaveChangesAsync();

                // A mail notice is created only when some template resource has the same Name as
                // the policy group. Its MailConfiguration is the schema's mailConfigurationName, as on update.
                if (templateResources.FirstOrDefault(c => c.Name == p.policyGroupSelect) != null)
                {
                    // The mail notice group is read again by the policy group's name, which is the
                    // same group that g holds.
                    await context.MailNoticeAccessSchemas.AddAsync(new MailNoticeAccessSchema
                    {
                        AccessSchemaId = schema.Id,
                        MailConfiguration = p.mailConfigurationName,
                        MailNoticeGroupId = (await context.ClientGroups.FirstOrDefaultAsync(c => c.CompanyId == wizard.CompanyId && c.Name == p.policyGroupSelect)).Id,
                        Send = p.timeBlockedNotifyByEmail,
                        SendBeforeTakingAccountAwayFromUsers = p.sendingAnAccessUnblockedQueryToManager,
                        SendExceptionForUser = p.sendingAnAccessUnblockedNotificationToUser,
                        SendExceptionForManager = p.sendingAnAccessUnblockedNotificationToManager,
                        BeforeCountNotification = p.beforeCountNotification
                    });
                }

                // The named manager groups that exist in the company each get a row for the new
                // schema. Names that match no group are ignored.
                if (p.managerGroupsNames.IsNotEmpty())
                {
                    await context.NotifyClientGroups.AddRangeAsync(await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId)
                        .Where(c => p.managerGroupsNames.Contains(c.Name)).Select(c => c.Id).Select(c => new NotifyClientGroup()
                        {
                            AccessSchemaId = schema.Id,
                            ClientGroupId = c
                        }).ToListAsync());
                }


                // Notify-query rows are only created when the template also asks for unblock
                // queries to managers.
                if (p.sendingAnAccessUnblockedQueryToManager && p.managerGroupsNames.IsNotEmpty())
                {
                    await context.NotifyClientGroupForNotifyQueries.AddRangeAsync(await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId)
                        .Where(c => p.managerGroupsNames.Contains(c.Name)).Select(c => c.Id).Select(c => new NotifyClientGroupForNotifyQuery
                        {
                            AccessSchemaId = schema.Id,
                            ClientGroupId = c
                        }).ToListAsync());
                }

                // Notify-information rows are built from the same manager group names as
                // NotifyClientGroups.
                if (p.managerGroupsNames.IsNotEmpty())
                {
                    await context.NotifyClientGroupForNotifyInformations.AddRangeAsync(await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId)
                        .Where(c => p.managerGroupsNames.Contains(c.Name)).Select(c => c.Id).Select(c => new NotifyClientGroupForNotifyInformation
                        {
                            AccessSchemaId = schema.Id,
                            ClientGroupId = c
                        }).ToListAsync());
                }

            }
        }

        //Sprawdzanie uprawnień grup
        var activeClients = await context.Clients.Where(c => c.CompanyId == wizard.CompanyId && c.Active).ToListAsync();

        // Each Group resource updates or creates a client group and links it to the wizard. A
        // group with "policyActive" also has its client and access schema links replaced.
        foreach (var jsonData in templateResources.Where(x => x.Type == "Group"))
        {
            var p = JsonHelper.SafeDeserializeAnonType(jsonData.Content, new
            {
                name = "",
                description = "",
                captionRequired = false,
                closeTimeInSeconds = 0,
                openCount = 0,
                openMaxTime = "",
                showListOfApplicationsAndAccesses = false,
                userGroups = new List<string>(),
                clientGroups = new List<string>(),
                saveAppsHistory = false,
                accessSchemaNames = new List<string>(),
                policyStatus = ""
            });

            // The group is matched on its exact raw name within the company.
            var existingGroup = await context.ClientGroups.Where(c => c.CompanyId == wizard.CompanyId).FirstOrDefaultAsync(x => x.Name == p.name);

            // Only access schemas already stored in the database are found. Schemas added in the
            // loop above are saved right after being added.
            var access = await context.AccessSchemas.Where(c => c.CompanyId == wizard.CompanyId && p.accessSchemaNames.Contains(c.Name)).ToListAsync();

            if (existingGroup != null)
            {
                // Update through SQL. The Name and Description written here are normalised, while
                // the lookup above used the raw name.
                await context.ClientGroups.Where(c => c.Id == existingGroup.Id).ExecuteUpdateAsync(s => s
                    .SetProperty(b => b.ShowListOfApplicationsAndAccesses, p.showListOfApplicationsAndAccesses)
                    .SetProperty(b => b.SaveApplicationHistory, p.saveAppsHistory)
                    .SetProperty(b => b.NumberOfUsersAllowedToGainAccess, p.openCount)
                    .SetProperty(b => b.MaxTimeToWaitForAccessConfirmation, p.openMaxTime)
                    .SetProperty(b => b.AccessDescriptionRequired, p.captionRequired)
                    .SetProperty(b => b.AccessTimeInSeconds, p.closeTimeInSeconds)
                    .SetProperty(b => b.Description, p.description.ReplaceMultipleSpacesWithOne().Trim())
                    .SetProperty(b => b.Name, p.name.ReplaceMultipleSpacesWithOne().Trim()));
            }
            else
            {
                // The new group is saved at once so that existingGroup.Id can be used by the link
                // rows below.
                existingGroup = (await context.ClientGroups.AddAsync(new ClientGroup
                {
                    CompanyId = wizard.CompanyId,
                    ShowListOfApplicationsAndAccesses = p.showListOfApplicationsAndAccesses,
                    SaveApplicationHistory = p.saveAppsHistory,
                    NumberOfUsersAllowedToGainAccess = p.openCount,
                    MaxTimeToWaitForAccessConfirmation = p.openMaxTime,
                    AccessDescriptionRequired = p.captionRequired,
                    AccessTimeInSeconds = p.closeTimeInSeconds,
                    Description = p.description.ReplaceMultipleSpacesWithOne().Trim(),
                    Name = p.name.ReplaceMultipleSpacesWithOne().Trim()
                })).Entity;
                await context.SaveChangesAsync();
            }

            // Only the status "policyActive" replaces the memberships. Any other status leaves the
            // existing client and access links untouched.
            if (p.policyStatus == "policyActive")
            {
                // All client and access links of the group are deleted first, so the new set fully
                // replaces the old one and no links are doubled.
                await context.ClientGroupClients.Where(c => c.ClientGroupId == existingGroup.Id).ExecuteDeleteAsync();
                await context.ClientGroupAccesses.Where(c => c.ClientGroupId == existingGroup.Id).ExecuteDeleteAsync();

                // Clients are matched by NameComputer among all company clients, whether active or
                // not. Names that match no client are dropped.
                await context.ClientGroupClients.AddRangeAsync(await context.Clients.Where(c => c.CompanyId == wizard.CompanyId).Where(c => p.clientGroups.Contains(c.NameComputer)).Select(c => c.Id).Select(id => new ClientGroupClient
                {
                    ClientGroupId = existingGroup.Id,
                    ClientId = id
                }).ToListAsync());
                // These access links come from the schemas found by name above, and names without
                // a stored schema are dropped.
                await context.ClientGroupAccesses.AddRangeAsync(access.Select(c => c.Id).Select(id => new ClientGroupAccess
                {
                    ClientGroupId = existingGroup.Id,
                    AccessSchemaId = id
                }).ToList());
            }

            // A wizard link is added for every Group resource. It is active only when the status
            // is "policyActive".
            await context.WizardClientGroups.AddAsync(new WizardClientGroup
            {
                ClientGroupId = existingGroup.Id,
                WizardId = wizardId,
                Active = p.policyStatus == "policyActive"
            });

            if (p.userGroups.IsNotEmpty())
            {
                // The query filters on the group's own id, so this list holds just
                // existingGroup.Id.
                var clientGroupIds = await context.ClientGroups.Where(c => c.Id == existingGroup.Id).Select(c => c.Id).ToListAsync();
                var dbIds = await context.Groups.Where(c => c.CompanyId == wizard.CompanyId).Where(c => p.userGroups.Contains(c.Name)).Select(c => c.Id).ToListAsync();

                var result = clientGroupIds.Except(dbIds);

                await context.NotifyClientGroups.Where(c => c.AccessSchemaId == existingGroup.Id).Where(c => result.Contains(c.ClientGroupId)).ExecuteDeleteAsync();

                foreach (var gid in dbIds.Union(clientGroupIds))
                {
                    await context.NotifyClientGroups.AddAsync(new NotifyClientGroup()
                    {
                        AccessSchemaId = existingGroup.Id,
                        ClientGroupId = gid
                    });
                }
            }
        }

        // Tworzenie wizard dostępności grup na kliencie
        var clientGroups = await context.ClientGroups
            .Where(c => c.CompanyId == wizard.CompanyId)
            .Select(c => new { c.Id, c.Name }).ToListAsync();

        // The client group list is read after the Group section has saved its new groups, so
        // availability rows can refer to groups created by this feed.
        foreach (var jsonData in templateResources.Where(x => x.Type == "ClientGroupAvailability"))
        {
            var p = JsonHelper.SafeDeserializeAnonType(jsonData.Content, new
            {
                id = 0,
                group1Name = "",
                group2Name = "",
                filename = "",
                disabled = false
            });

            // The first group is required and the second is optional. A missing second group means
            // a null ClientGroupId2.
            var group = clientGroups.FirstOrDefault(c => c.Name == p.group1Name);
            var group2 = clientGroups.FirstOrDefault(c => c.Name == p.group2Name);

            // A resource whose first group is not found is skipped without an error.
            if (group == null)
                continue;

            int? group2Id = group2?.Id;

            // Rows are matched on both group ids and the normalised filename. A null group2Id
            // matches rows whose ClientGroupId2 is null.
            var existingClientGroupAvail = await context.ClientGroupAvailabilities.Where(c => c.ClientGroupId == group.Id && c.ClientGroupId2 == group2Id && c.Filename == p.filename.ReplaceMultipleSpacesWithOne().Trim()).FirstOrDefaultAsync();

            if (existingClientGroupAvail == null)
            {
                // A new availability row is tracked here and written by the final save.
                await context.ClientGroupAvailabilities.AddAsync(new ClientGroupAvailability
                {
                    ClientGroupId = group.Id,
                    ClientGroupId2 = group2?.Id,
                    Disabled = p.disabled,
                    Filename = p.filename.ReplaceMultipleSpacesWithOne().Trim()
                });
            }
            else
            {
                // On an existing row only Disabled is changed, and the change is written at once
                // by SQL.
                await context.ClientGroupAvailabilities.Where(c => c.Id == existingClientGroupAvail.Id)
                    .ExecuteUpdateAsync(b => b.SetProperty(m => m.Disabled, p.disabled));
            }
        }

        // This final save writes all entities added or changed through the tracker in this call and not yet saved:
        // clients, applications, keywords, wizard links, schemas, groups and availabilities. The
        // ExecuteUpdate and ExecuteDelete calls above have already been committed on their own.
        await context.SaveChangesAsync();
    }
}
