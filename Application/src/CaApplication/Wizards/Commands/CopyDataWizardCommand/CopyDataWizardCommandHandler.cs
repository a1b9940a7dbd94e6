/*
 * Copies selected configuration from a source company into each other listed target company, all
 * inside one database transaction. The copied data is application roles, HR data groups and
 * elements, application categories and applications with their prints, and payroll sections. The
 * steps run in a fixed order, with a save after each one, because later steps look up roles,
 * groups and HR elements in the database that earlier steps may just have created. Most items are
 * matched in the target by name, or by element id and then name, and new ones are created when no
 * match exists. Prints copied by the application step still hold source role and group ids until a
 * later step rewrites them to target ids.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Wizards.Queries.ExportWizardData;
using Application.Mapping;
using Domain;
using Domain.ApplicationModel;
using Domain.Hr;
using Domain.SalaryConfigurations;
using Domain.Wizards;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

/// <summary>
/// Handles the copy command. Each step is skipped when the request's settings hold no entry of its
/// type, or the entry has no items.
/// </summary>
public class CopyDataWizardCommandHandler : IRequestHandler<CopyDataWizardCommand>
{
    private readonly IAppDbContext _context;
    private readonly ILogger<CopyDataWizardCommandHandler> _logger;
    /// <summary>
    /// Keyed by target company id, this holds the prints that MapApplications created for that
    /// company. MapApplicationPrintsGroupAndRoles reads it to rewrite only those prints. It is
    /// instance state, so it only links the two steps within one Handle call.
    /// </summary>
    private readonly Dictionary<Guid, List<ApplicationPrint>> _copiedPrints = new();

    public CopyDataWizardCommandHandler(IAppDbContext context, ILogger<CopyDataWizardCommandHandler> logger)
    {
        _context = context;
        _logger = logger;
    }

    /// <summary>
    /// Fails with NotFoundException before any transaction opens if the source company does not
    /// exist. Any exception in a step rolls back all steps and is rethrown.
    /// </summary>
    public async Task Handle(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        // The source company is kept tracked because the completion event is attached to it at the
        // end.
        var company = await _context.Companies.FindAsync([request.Source], cancellationToken);

        if (company == null)
        {
            throw new NotFoundException(nameof(Company), request.Source);
        }

        await using var transaction = await _context.Database.BeginTransactionAsync(cancellationToken);

        try
        {
            // Roles go first and are saved, so the HR data and application steps can load them
            // from the database and match them by name.
            await MapRoles(request, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            // HR data is saved before applications and payroll. Those steps resolve HR element ids
            // with database queries, so custom elements created here must already be stored.
            await MapHrData(request, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            // Roles and groups created for visibility and acceptance paths are saved here, which
            // gives them ids before print role and group ids are mapped by name.
            await MapApplications(request, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            // This step must follow MapApplications, because it only rewrites prints recorded in
            // _copiedPrints during that step.
            await MapApplicationPrintsGroupAndRoles(request, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);


            // Payroll runs last among the copy steps. It resolves element ids against HR
            // components saved by the earlier steps.
            await MapPayroll(request, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            await transaction.CommitAsync(cancellationToken);

            #region send notification

            // The completion event lists every company id in the request, including the source if
            // it is listed. It is persisted by a separate save after the commit.
            company.AddDomainEvent(new WizardCopyDataCompletedEvent(request.CompanyIds));

            await _context.SaveChangesAsync(cancellationToken);

            #endregion
        }
        catch (Exception e)
        {
            // Undoes every step saved so far, so a failure in any step leaves no target company
            // partly copied.
            await transaction.RollbackAsync(cancellationToken);

            _logger.LogError(e, "Error during wizard copy data");
            throw;
        }
    }

    /// <summary>
    /// Rewrites the RoleIds and GroupIds of newly copied prints from source ids to the target
    /// company's ids. Ids are matched through equal role or group names. For example, source role 7
    /// "HR" and target role 12 "HR" turn print RoleIds [7, 9] into [12] when id 9 has no namesake
    /// in the target.
    /// </summary>
    private async Task MapApplicationPrintsGroupAndRoles(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        foreach (var companyId in request.CompanyIds)
        {
            if (companyId == request.Source)
                continue;

            // These are the target company's applications that have prints. They are tracked, so
            // assigning to RoleIds and GroupIds below is saved by the next SaveChanges.
            var sourceApplications = await _context.Applications
                .Where(a => a.Category.CompanyId == companyId && a.ApplicationPrints.Any())
                .Include(a => a.ApplicationPrints)
                .ToListAsync(cancellationToken);

            // Only ids and names are needed to build the name-based id maps, so these queries are
            // untracked projections.
            var sourceRoles = await _context.ApplicationRoles.AsNoTracking().Where(c => c.CompanyId == request.Source).Select(x => new
            {
                x.Id,
                x.Name
            }).ToListAsync(cancellationToken);

            var targetRoles2 = await _context.ApplicationRoles.AsNoTracking().Where(c => c.CompanyId == companyId).Select(x => new
            {
                x.Id,
                x.Name
            }).ToListAsync(cancellationToken);

            var sourceGroups = await _context.Groups.AsNoTracking().Where(c => c.CompanyId == request.Source).Select(x => new
            {
                x.Id,
                x.Name
            }).ToListAsync(cancellationToken);

            var targetGroups = await _context.Groups.AsNoTracking().Where(c => c.CompanyId == companyId).Select(x => new
            {
                x.Id,
                x.Name
            }).ToListAsync(cancellationToken);

            // Inner join on Name: a source role with no equally named target role gets no entry,
            // and its id is dropped from prints. If one source id matches two equally named target
            // roles, ToDictionary throws on the duplicate key.
            var roleMappings = sourceRoles.Join(targetRoles2,
                    source => source.Name,
                    target => target.Name,
                    (source, target) => new { SourceRoleId = source.Id, TargetRoleId = target.Id })
                .ToDictionary(x => x.SourceRoleId, x => x.TargetRoleId);

            var groupMappings = sourceGroups.Join(targetGroups,
                    source => source.Name,
                    target => target.Name,
                    (source, target) => new { SourceGroupId = source.Id, TargetGroupId = target.Id })
                .ToDictionary(x => x.SourceGroupId, x => x.TargetGroupId);

            // copiedPrints stays null when MapApplications recorded nothing for this company, and
            // the filter below then selects no print.
            _copiedPrints.TryGetValue(companyId, out var copiedPrints);
            // Limits the rewrite to prints created in this run, so prints that already held target
            // ids are left untouched.
            foreach (var print in sourceApplications.SelectMany(x => x.ApplicationPrints).Where(p => copiedPrints != null && copiedPrints.Contains(p)))
            {
                // A null id list becomes an empty list, and ids without a mapping are left out
                // rather than kept.
                if (print.RoleIds != null)
                {
                    var mappedRoleIds = new List<int>(print.RoleIds.Count);
                    foreach (var roleId in print.RoleIds)
                    {
                        if (roleMappings.TryGetValue(roleId, out var mappedRoleId))
                        {
                            mappedRoleIds.Add(mappedRoleId);
                        }
                    }
                    print.RoleIds = mappedRoleIds;
                }
                else
                {
                    print.RoleIds = [];
                }

                if (print.GroupIds != null)
                {
                    var mappedGroupIds = new List<int>(print.GroupIds.Count);
                    foreach (var groupId in print.GroupIds)
                    {
                        if (groupMappings.TryGetValue(groupId, out var mappedGroupId))
                        {
                            mappedGroupIds.Add(mappedGroupId);
                        }
                    }
                    print.GroupIds = mappedGroupIds;
                }
                else
                {
                    print.GroupIds = [];
                }
            }
        }
    }

    /// <summary>
    /// Replaces the target companies' salary configuration sections with deep copies of the source
    /// ones. A copy covers the sections, columns, rows and row elements, and is made for each
    /// selected payroll item type.
    /// </summary>
    private async Task MapPayroll(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        // Payroll item ids choose the section type: id 1 means Adjust and any other id means
        // Custom.
        var payrollItem = request.Settings.FirstOrDefault(c => c.Type == ExportWizardDataType.Payroll);

        if (payrollItem == null || payrollItem.Items.Count == 0)
            return;

        // The source tree is read once, untracked, and reused for every target company. New
        // entities are built from it rather than attaching source instances.
        var sourceSections = await _context.SalaryConfigurationSections
            .Include(x => x.Columns).ThenInclude(x => x.Rows)
            .ThenInclude(x => x.Elements)
            .Where(c => c.CompanyId == request.Source)
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        foreach (var companyId in request.CompanyIds)
        {
            if (companyId == request.Source)
                continue;

            foreach (var item in payrollItem.Items)
            {
                var type = item.Id == 1
                    ? SalaryConfigurationType.Adjust
                    : SalaryConfigurationType.Custom;

                // All of the target's existing sections of this type are loaded with their full
                // tree and marked for deletion. The copy therefore replaces them instead of
                // merging.
                var sections = await _context.SalaryConfigurationSections
                    .Include(x => x.Columns).ThenInclude(x => x.Rows)
                    .ThenInclude(x => x.Elements)
                    .Where(c => c.CompanyId == companyId)
                    .Where(c => c.Type == type).ToListAsync(cancellationToken);

                _context.SalaryConfigurationSections.RemoveRange(sections);
                sections.Clear();

                // Only the source sections of the same type are cloned. With none, the target ends
                // with no sections of that type.
                var sectionsToClone = sourceSections.Where(x => x.Type == type).ToList();

                foreach (var sourceSection in sectionsToClone)
                {
                    var newSection = new SalaryConfigurationSection
                    {
                        CompanyId = companyId,
                        Order = sourceSection.Order,
                        Title = sourceSection.Title,
                        Type = sourceSection.Type,
                        SubTitle = sourceSection.SubTitle
                    };

                    foreach (var sourceColumn in sourceSection.Columns)
                    {
                        var newColumn = new SalaryConfigurationColumn
                        {
                            Flex = sourceColumn.Flex,
                            Order = sourceColumn.Order
                        };

                        foreach (var sourceRow in sourceColumn.Rows)
                        {
                            var newRow = new SalaryConfigurationRow
                            {
                                Discriminator = sourceRow.Discriminator,
                                Order = sourceRow.Order,
                                Title = sourceRow.Title
                            };

                            foreach (var element in sourceRow.Elements)
                            {
                                var newElement = new SalaryConfigurationRowElement
                                {
                                    Flex = element.Flex,
                                    Order = element.Order,
                                    Type = element.Type,
                                    CalculateType = element.CalculateType,
                                    HideZeroValues = element.HideZeroValues
                                };

                                // Looks up the source HR component by id. A null id yields null
                                // and skips the element, while an id that no longer exists throws
                                // NotFoundException.
                                var sourceElementHrComponent = await FindElement(element.HrComponentId);

                                if (sourceElementHrComponent == null)
                                    continue;

                                // Maps the component to the target company by ElementId first and
                                // then by name. An element with no target counterpart is left out
                                // of the copied row.
                                var mappedElement = await FindElement(sourceElementHrComponent.ElementId, sourceElementHrComponent.Name, companyId);

                                if (mappedElement == null)
                                    continue;

                                newElement.HrComponentId = mappedElement.Id;

                                // A parent id is mapped the same way. If the parent cannot be
                                // resolved, the whole element is skipped rather than copied
                                // without its parent.
                                if (element.ParentId != null)
                                {
                                    var sourceParent = await FindElement(element.ParentId);

                                    if (sourceParent == null)
                                        continue;

                                    var newParentElement = await FindElement(sourceParent.ElementId, sourceParent.Name, companyId);

                                    if (newParentElement == null)
                                        continue;

                                    newElement.ParentId = newParentElement.Id;
                                }

                                newRow.Elements.Add(newElement);
                            }

                            newColumn.Rows.Add(newRow);
                        }

                        newSection.Columns.Add(newColumn);
                    }

                    // Adding the section also adds its new columns, rows and elements, which are
                    // reached through its collections.
                    _context.SalaryConfigurationSections.Add(newSection);
                }
            }
        }
    }

    /// <summary>
    /// Copies the selected roles, by source role id, into each target company. It reuses a target
    /// role with the same NormalizedName or creates one, and then replaces the role's permissions
    /// with copies of the source permissions.
    /// </summary>
    private async Task MapRoles(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        var roleItem = request.Settings.FirstOrDefault(c => c.Type == ExportWizardDataType.Roles);

        if (roleItem == null || roleItem.Items.Count == 0)
            return;

        // The source roles are loaded tracked with their permissions. Only their values are read,
        // and new permission objects are built from them.
        var sourceRoles = await _context.ApplicationRoles
            .Include(c => c.ApplicationRolePermission)
            .Where(c => c.CompanyId == request.Source)
            .ToListAsync(cancellationToken);

        foreach (var companyId in request.CompanyIds)
        {
            if (companyId == request.Source)
                continue;

            // The target's roles are loaded with permissions so that Clear below removes the
            // existing permissions of a matched role.
            var roles = await _context.ApplicationRoles
                .Include(c => c.ApplicationRolePermission)
                .Where(c => c.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            var addedRole = new List<ApplicationRole>();

            foreach (var item in roleItem.Items)
            {
                // Each selected id must belong to a source company role. Otherwise First throws
                // and the whole copy rolls back.
                var sourceRole = sourceRoles.First(c => c.Id == item.Id);

                // New roles are appended to this list, so the same role selected twice for one
                // company is created only once.
                var role = roles.FirstOrDefault(c => c.NormalizedName == sourceRole.NormalizedName);

                if (role == null)
                {
                    role = new ApplicationRole
                    {
                        CompanyId = companyId,
                        Shortcut = sourceRole.Shortcut,
                        Name = sourceRole.Name,
                        ErpName = sourceRole.ErpName,
                        NormalizedName = sourceRole.Name.ToUpper(),
                        CanCopyToDeputy = sourceRole.CanCopyToDeputy
                    };

                    addedRole.Add(role);
                    roles.Add(role);
                }

                // Replaces permissions rather than merging them, so the target role ends with
                // exactly the source role's set of identity roles.
                role.ApplicationRolePermission.Clear();

                foreach (var permission in sourceRole.ApplicationRolePermission)
                {
                    role.ApplicationRolePermission.Add(new ApplicationRolePermission
                    {
                        IdentityRoleId = permission.IdentityRoleId
                    });
                }
            }

            // Only newly created roles need adding. Permission changes on matched roles are picked
            // up because those roles are tracked.
            _context.ApplicationRoles.AddRange(addedRole);
        }
    }

    /// <summary>
    /// Copies selected HR data groups and their selected elements into each target company. Groups
    /// are matched by name. Elements are matched by ElementId and then by name, and custom elements
    /// are created only when the request allows it. Each element's settings, rating descriptions
    /// and role assignments are then copied onto the target element.
    /// </summary>
    private async Task MapHrData(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        var hrDataItem = request.Settings.FirstOrDefault(i => i.Type == ExportWizardDataType.HrData);

        if (hrDataItem == null || hrDataItem.Items.Count == 0)
            return;

        // Item ids are source group ids, and each item's ChildrenIds are the HrComponentModel ids
        // of the contacts to copy.
        var groupIds = hrDataItem.Items.Select(c => c.Id).ToList();

        // Loads the selected source groups untracked, with each contact's element, its attributes
        // and both levels of role assignments with their roles. MapElements compares roles through
        // ApplicationRole.NormalizedName, so those roles must be loaded. AsSplitQuery runs the
        // includes as separate queries.
        var sourceHrGroups = await _context.HrComponentContactGroups
            .Include(c => c.HrComponentContacts).ThenInclude(c => c.HrComponentModel).ThenInclude(c => c.Attributes)
            .ThenInclude(c => c.Attribute)
            .ThenInclude(c => c.Roles)
            .ThenInclude(c => c.ApplicationRole)
            .Include(c => c.HrComponentContacts).ThenInclude(c => c.HrComponentModel).ThenInclude(c => c.Roles)
            .ThenInclude(c => c.ApplicationRole)
            .Include(c => c.HrComponentContacts).ThenInclude(c => c.HrComponentModel)
            .ThenInclude(c => c.RatingDescriptions)
            .Where(c => c.CompanyId == request.Source && groupIds.Contains(c.Id))
            .AsSplitQuery()
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        foreach (var companyId in request.CompanyIds)
        {
            if (companyId == request.Source)
                continue;

            // The target groups are loaded with their contacts so the duplicate check below sees
            // contacts that already exist.
            var hrGroups = await _context.HrComponentContactGroups
                .Include(c => c.HrComponentContacts)
                .Where(c => c.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            // These target roles include any created by MapRoles, which was saved before this
            // step.
            var roles = await _context.ApplicationRoles.Where(c => c.CompanyId == companyId).ToListAsync(cancellationToken);

            // The target's HR components are loaded tracked with roles, attributes and rating
            // descriptions, so the changes made through MapElements are saved.
            var hrComponentModels = await _context.HrComponents
                .Include(c => c.Roles)
                .ThenInclude(c => c.ApplicationRole)
                .Include(c => c.Attributes)
                .ThenInclude(c => c.Attribute)
                .ThenInclude(c => c.Roles)
                .ThenInclude(c => c.ApplicationRole)
                .Include(c => c.RatingDescriptions)
                .Where(c => c.CompanyId == companyId)
                .AsSplitQuery()
                .ToListAsync(cancellationToken);

            var newGroups = new List<HrComponentContactGroup>();

            foreach (var item in hrDataItem.Items)
            {
                // First throws if a selected group id is not among the loaded source groups. That
                // happens when the id belongs to another company.
                var sourceGroup = sourceHrGroups.First(c => c.Id == item.Id);
                // Newly created groups are added to hrGroups, so the same group selected twice for
                // one company is created only once.
                var currentGroup = hrGroups.FirstOrDefault(g => g.Name == sourceGroup.Name);

                if (currentGroup == null)
                {
                    currentGroup = new HrComponentContactGroup
                    {
                        CompanyId = companyId,
                        Name = sourceGroup.Name,
                        Order = sourceGroup.Order
                    };

                    hrGroups.Add(currentGroup);
                    newGroups.Add(currentGroup);
                }

                foreach (var elementId in item.ChildrenIds)
                {
                    // First throws if a selected element id is not a contact of the source group.
                    var sourceElementHrComponent = sourceGroup
                        .HrComponentContacts.First(c => c.HrComponentModelId == elementId);

                    // This uses the in-memory lookup over the target's loaded components, not a
                    // database query.
                    var mappedElement = FindElement(sourceElementHrComponent.HrComponentModel.ElementId,
                        sourceElementHrComponent.HrComponentModel.Name, hrComponentModels);

                    // Only an unmatched custom element is created, and only when
                    // CreateCustomHrElements is set. Any other unmatched element is skipped.
                    if (mappedElement == null && request.CreateCustomHrElements && sourceElementHrComponent.HrComponentModel.IsCustomElement())
                    {
                        mappedElement = CreateCustomElement(sourceElementHrComponent.HrComponentModel, companyId);
                    }
                    else if (mappedElement == null)
                    {
                        continue;
                    }

                    // Drops the element's own role assignments, the ones with ParentId 0, and
                    // keeps those with a positive ParentId. MapElements then re-adds the top-level
                    // roles from the source.
                    mappedElement.Roles = mappedElement.Roles.Where(c => c.ParentId > 0).ToList();

                    // For grouped elements, each source attribute is matched to a target attribute
                    // by ElementId and then by name. Its roles scoped to this parent are then
                    // replaced with the source's.
                    if (mappedElement.Type == HrComponentType.GroupedElement)
                    {
                        foreach (var srcAtt in sourceElementHrComponent.HrComponentModel.Attributes)
                        {
                            // The ElementId match is only tried when the source attribute has an
                            // ElementId, so two attributes with null ElementId are not paired by
                            // this rule.
                            var mappedSubElement = mappedElement.Attributes.FirstOrDefault(c=> srcAtt.Attribute.ElementId != null && c.Attribute.ElementId == srcAtt.Attribute.ElementId);

                            if (mappedSubElement == null)
                            {
                                mappedSubElement = mappedElement.Attributes.FirstOrDefault(c => c.Attribute.Name == srcAtt.Attribute.Name);
                            }

                            if (mappedSubElement != null)
                            {
                                // Removes only the attribute's role assignments scoped to this
                                // parent element. Assignments made under other parents are kept.
                                mappedSubElement.Attribute.Roles = mappedSubElement.Attribute.Roles.Where(c => c.ParentId != mappedElement.Id).ToList();
                                mappedSubElement.Lp = srcAtt.Lp;
                                MapElements(mappedSubElement.Attribute, srcAtt.Attribute, roles, mappedElement.Id);
                            }
                        }
                    }

                    // Copies settings, rating descriptions and top-level roles, using parentId 0.
                    MapElements(mappedElement, sourceElementHrComponent.HrComponentModel, roles);

                    // Prevents a second contact for the same element when the target group already
                    // lists it.
                    var alreadyExists = currentGroup.HrComponentContacts.Any(c => c.HrComponentModelId == mappedElement.Id);
                    if (!alreadyExists)
                    {
                        // The navigation is set alongside the id, so EF Core links the contact
                        // even to an element that was added in this step.
                        currentGroup.HrComponentContacts.Add(new HrComponentContact
                        {
                            Order = sourceElementHrComponent.Order,
                            HrComponentModel = mappedElement,
                            HrComponentModelId = mappedElement.Id
                        });
                    }
                }
            }

            // Only new groups need adding. Contacts added to existing groups are saved through
            // tracking.
            _context.HrComponentContactGroups.AddRange(newGroups); 
        }
    }
    /// <summary>
    /// Creates a target company copy of a custom HR element, including one new component for each
    /// of its attributes. Roles are not copied here and are added afterwards by MapElements.
    /// </summary>
    private HrComponentModel CreateCustomElement(HrComponentModel sourceElementHrComponentModel, Guid companyId)
    {
        // Each attribute becomes a new component of its own with an empty attribute list, wrapped
        // in a new HrAttributeToElement. The attribute's Lp is not set.
        var newHrComponentAttributes = sourceElementHrComponentModel.Attributes.Select(x => new HrAttributeToElement
        {
            Attribute = CreateNewHrComponentFromSource(x.Attribute, companyId, [])
        }).ToList();

        var newComponent = CreateNewHrComponentFromSource(sourceElementHrComponentModel, companyId, newHrComponentAttributes);

        // Only the top component is added explicitly. The attribute components are reached through
        // its Attributes collection.
        _context.HrComponents.Add(newComponent);

        return newComponent;
    }

    /// <summary>
    /// Builds a new component for the given company that carries the source's name and settings.
    /// Rating descriptions are copied as new objects and the attribute list is supplied by the
    /// caller. Role assignments are not set here.
    /// </summary>
    private static HrComponentModel CreateNewHrComponentFromSource(HrComponentModel sourceElementHrComponentModel, Guid companyId, List<HrAttributeToElement> newHrComponentAttributes)
    {
        var newHrComponent = new HrComponentModel(companyId, sourceElementHrComponentModel.Name)
        {
            SkipRoles = sourceElementHrComponentModel.SkipRoles,
            Description = sourceElementHrComponentModel.Description,
            PrintDescription = sourceElementHrComponentModel.PrintDescription,
            Multivalue = sourceElementHrComponentModel.Multivalue,
            SumMultivalueAmounts = sourceElementHrComponentModel.SumMultivalueAmounts,
            IsEditable = sourceElementHrComponentModel.IsEditable,
            ValueType = sourceElementHrComponentModel.ValueType,
            Currency = sourceElementHrComponentModel.Currency,
            Procent = sourceElementHrComponentModel.Procent,
            PresentHoursAndMinutes = sourceElementHrComponentModel.PresentHoursAndMinutes,
            DecimalPipe = sourceElementHrComponentModel.DecimalPipe,
            TranslateValues = sourceElementHrComponentModel.TranslateValues,
            VisibleInContactList = sourceElementHrComponentModel.VisibleInContactList,
            AllowQuickDictElementAdd = sourceElementHrComponentModel.AllowQuickDictElementAdd,
            VisibleInUserDetails = sourceElementHrComponentModel.VisibleInUserDetails,
            ShowDatesInHrData = sourceElementHrComponentModel.ShowDatesInHrData,
            DecimalSeparatorSpace = sourceElementHrComponentModel.DecimalSeparatorSpace,
            HrComponentDictionaryId = sourceElementHrComponentModel.HrComponentDictionaryId,
            StartDateName = sourceElementHrComponentModel.StartDateName,
            EndDateName = sourceElementHrComponentModel.EndDateName,
            Type = sourceElementHrComponentModel.Type,
            MxKdType = sourceElementHrComponentModel.MxKdType,
            RatingRange = sourceElementHrComponentModel.RatingRange,
            Mode = sourceElementHrComponentModel.Mode,
            RatingDescriptions = sourceElementHrComponentModel.RatingDescriptions.Select(rd => new HrComponentRatingDescription
            {
                Description = rd.Description
            }).ToList(),
            Attributes = newHrComponentAttributes
        };
        return newHrComponent;
    }

    /// <summary>
    /// Overwrites a subset of dest's settings with src's and replaces dest's rating descriptions
    /// with copies. Each src role assignment whose role has an equally NormalizedName target role
    /// is then added to dest under parentId. An assignment already present with the same role,
    /// parent and Source is not added again.
    /// </summary>
    private void MapElements(HrComponentModel dest, HrComponentModel src, List<ApplicationRole> roles, int parentId = 0)
    {
        dest.Currency = src.Currency;
        dest.SkipRoles = src.SkipRoles;
        dest.Multivalue = src.Multivalue;
        dest.AllowQuickDictElementAdd = src.AllowQuickDictElementAdd;
        dest.SumMultivalueAmounts = src.SumMultivalueAmounts;
        dest.PrintDescription = src.PrintDescription;
        dest.ValueType = src.ValueType;
        dest.Procent = src.Procent;
        dest.DecimalPipe = src.DecimalPipe;
        dest.TranslateValues = src.TranslateValues;
        dest.VisibleInContactList = src.VisibleInContactList;
        dest.VisibleInUserDetails = src.VisibleInUserDetails;
        dest.Mode = src.Mode;

        // Rating descriptions are replaced, not merged, so dest ends with exactly src's
        // descriptions.
        dest.RatingDescriptions.Clear();
        foreach (var rd in src.RatingDescriptions)
        {
            dest.RatingDescriptions.Add(new HrComponentRatingDescription { Description = rd.Description });
        }

        // Role assignments whose role has no equally named role in the target company are silently
        // dropped.
        foreach (var role in src.Roles)
        {
            var applicationRole = roles.FirstOrDefault(c => c.NormalizedName == role.ApplicationRole.NormalizedName);

            if (applicationRole != null && !dest.Roles.Any(r => r.ApplicationRoleId == applicationRole.Id && r.ParentId == parentId && r.Source == role.Source))
            {
                dest.Roles.Add(new ApplicationRoleHrComponentModel
                {
                    Source = role.Source,
                    ParentId = parentId,
                    ApplicationRole = applicationRole,
                    ApplicationRoleId = applicationRole.Id
                });
            }
        }
    }

    /// <summary>
    /// Loads an HR component by id across all companies. It returns null for a null id and throws
    /// NotFoundException for an id that is not found.
    /// </summary>
    private async Task<HrComponentModel?> FindElement(int? id)
    {
        if (id == null)
            return null;

        // This lookup runs with CancellationToken.None, so the request's token does not cancel it.
        var element = await _context.HrComponents.FirstOrDefaultAsync(c => c.Id == id, cancellationToken: CancellationToken.None);

        if (element == null)
            throw new NotFoundException(nameof(HrComponentModel), id);

        return element;
    }

    /// <summary>
    /// In-memory lookup over an already loaded list. It matches by ElementId when one is given, and
    /// falls back to the first component with the same name. A null name returns null before either
    /// match.
    /// </summary>
    private HrComponentModel? FindElement(int? elementId, string elementName, List<HrComponentModel> hrComponentModels)
    {
        if (elementName == null)
            return null;

        HrComponentModel? element = null;

        if (elementId != null)
            element = hrComponentModels.FirstOrDefault(el => el.ElementId == elementId);

        if (element == null)
            element = hrComponentModels.FirstOrDefault(el => el.Name == elementName);

        return element;
    }

    /// <summary>
    /// Database lookup of a component in the given company with the same rules as the list
    /// overload: ElementId first, then name, and null when the name is null.
    /// </summary>
    private async Task<HrComponentModel?> FindElement(int? elementId, string elementName, Guid companyId)
    {
        if (elementName == null)
            return null;

        HrComponentModel? element = null;

        if (elementId != null)
            element = await _context.HrComponents.Where(el => el.CompanyId == companyId)
                .FirstOrDefaultAsync(el => el.ElementId == elementId, cancellationToken: CancellationToken.None);

        if (element == null)
            element = await _context.HrComponents.Where(el => el.CompanyId == companyId)
                .FirstOrDefaultAsync(el => el.Name == elementName, cancellationToken: CancellationToken.None);

        return element;
    }

    /// <summary>
    /// Translates a source element id and an optional parent id into the ids of the matching target
    /// company components. A side that cannot be matched comes back as null.
    /// </summary>
    private async Task<(int? mappedElementId, int? mappedParentElementId)> MapElementIds(
        int? elementId,
        int? parentElementId,
        Guid companyId)
    {
        // With no element id, the parent is not looked up either.
        if (elementId == null)
        {
            return (null, null);
        }

        // A null parentElementId yields a null parent. The mapping below then passes a null name,
        // so the mapped parent id is null too. An id that does not exist throws from FindElement.
        var element = await FindElement(elementId);
        var parent = await FindElement(parentElementId);

        var mappedElementId = (await FindElement(element?.ElementId, element?.Name, companyId))?.Id;
        var mappedParentElementId = (await FindElement(parent?.ElementId, parent?.Name, companyId))?.Id;

        return (mappedElementId, mappedParentElementId);
    }

    /// <summary>
    /// Copies the selected categories and applications into each target company. Categories are
    /// matched by name. Applications are matched by HR event definition name or by application
    /// name, then overwritten with the source data. HR element references are remapped to the
    /// target company, and roles and groups missing in the target are created by name. Prints are
    /// cloned and recorded in _copiedPrints for the later id rewrite.
    /// </summary>
    private async Task MapApplications(CopyDataWizardCommand request, CancellationToken cancellationToken)
    {
        // Clears before the early return, so with no application settings the print-mapping step
        // finds nothing to rewrite.
        _copiedPrints.Clear();
        var applicationItem = request.Settings.FirstOrDefault(i => i.Type == ExportWizardDataType.Application);

        if (applicationItem == null || applicationItem.Items.Count == 0)
            return;

        // Collects the application ids of every selected category so all source applications are
        // loaded in one query.
        var applicationIds = new List<int>();
        foreach (var categoryItem in applicationItem.Items)
        {
            applicationIds.AddRange(categoryItem.ChildrenIds);
        }

        // The source applications are projected by ProjectToDuplicate and restricted to the source
        // company. An id from another company is therefore absent and makes the loop below throw
        // NotFoundException.
        var applicationDuplicates = await _context.Applications
            .Where(c => c.Category.CompanyId == request.Source && applicationIds.Contains(c.Id))
            .ProjectToDuplicate()
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        foreach (var companyId in request.CompanyIds)
        {
            if (companyId == request.Source)
                continue;

            var newApplications = new List<Domain.Application>();
            var addedRoles = new List<ApplicationRole>();
            var addedGroups = new List<Group>();
            var copiedPrints = new List<ApplicationPrint>();
            // The list is registered before it is filled. Every target company gets an entry, even
            // an empty one.
            _copiedPrints[companyId] = copiedPrints;

            // These are the target company's existing applications, loaded tracked with all the
            // collections cleared and rebuilt below. Otherwise the old rows would remain next to
            // the new ones.
            var sourceApplications = await _context.Applications
                .Include(a => a.HrEventDefinition)
                .Include(a => a.HrItems).ThenInclude(x=> x.Attributes)
                .Include(a => a.AttachmentDefinitions)
                .Include(a => a.RoleVisibility)
                .Include(a => a.GroupVisibility)
                .Include(a => a.AcceptanceQueue)
                .Include(a => a.AcceptanceRolePath)
                .Include(a => a.AdditionalAcceptanceQueue)
                .Include(a => a.AdditionalAcceptanceRolePath)
                .Include(a => a.WorkTimeAcceptanceQueue)
                .Include(a => a.WorkTimeAcceptanceRolePath)
                .Include(a => a.DelegationDiets)
                .Where(a => a.Category.CompanyId == companyId)
                .Include(a => a.ApplicationPrints)
                .AsSplitQuery()
                .ToListAsync(cancellationToken);

            var targetCategories = await _context.ApplicationCategories.Where(c => c.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            var roles = await _context.ApplicationRoles.Where(c => c.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            var groups = await _context.Groups.Where(c => c.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            foreach (var categoryItem in applicationItem.Items)
            {
                // The source category is looked up by id alone, and only its name, active flag and
                // order are used.
                var sourceCategory = await _context.ApplicationCategories.AsNoTracking()
                    .FirstOrDefaultAsync(c => c.Id == categoryItem.Id, cancellationToken);

                if (sourceCategory == null)
                {
                    throw new NotFoundException(nameof(ApplicationCategory), categoryItem.Id);
                }

                // Reuses a target category with the same name, or adds a new one that the
                // applications below are attached to.
                var category = targetCategories.FirstOrDefault(c => c.Name == sourceCategory.Name);

                if (category == null)
                {
                    category = new ApplicationCategory
                    {
                        CompanyId = companyId,
                        Name = sourceCategory.Name,
                        Active = sourceCategory.Active,
                        Order = sourceCategory.Order
                    };

                    _context.ApplicationCategories.Add(category);
                }

                foreach (var applicationId in categoryItem.ChildrenIds)
                {
                    var sourceApplication = applicationDuplicates.FirstOrDefault(a => a.Id == applicationId);

                    if (sourceApplication == null) throw new NotFoundException(nameof(Domain.Application), applicationId);

                    Domain.Application? application = null;
                    // An application tied to an HR event definition is matched through that
                    // definition's name. SingleOrDefault throws if two target applications match.
                    if (sourceApplication.HrEventDefinitionId != null)
                    {
                        application = sourceApplications
                            .Where(a => a.HrEventDefinitionId != null)
                            .SingleOrDefault(a => a.HrEventDefinition.Name == sourceApplication.HrEventDefinitionName);
                    }

                    // Without an event-based match, the application is matched by name. A second
                    // application with the same name throws.
                    application ??= sourceApplications.SingleOrDefault(a => a.Name == sourceApplication.Name);

                    if (application == null)
                    {
                        application = new Domain.Application
                        {
                            Category = category,
                        };

                        newApplications.Add(application);
                    }
                    else
                    {
                        application.Category = category;
                    }

                    // Copies the duplicated data. The element id pairs that follow are then
                    // replaced with target company ids, and any that cannot be mapped become null.
                    application.ApplyDuplicatedData(sourceApplication);

                    (application.VacationBalanceId, application.VacationBalanceParentId) = await MapElementIds(
                        sourceApplication.VacationBalanceId,
                        sourceApplication.VacationBalanceParentId,
                        companyId);

                    // HR items are rebuilt from the source. An item whose component has no target
                    // counterpart is left out, and so is an attribute that cannot be mapped.
                    application.HrItems.Clear();
                    foreach (var item in sourceApplication.HrItems)
                    {
                        var applicationHrItem = new ApplicationHrItem
                        {
                            Description = item.Description,
                            Required = item.Required,
                            DisplayedName = item.DisplayedName,
                            SettlementModule = item.SettlementModule,
                            SetDefaultValue = item.SetDefaultValue,
                            AutoInitWhenEmpty = item.AutoInitWhenEmpty,
                            UseApplicationDates = item.UseApplicationDates,
                            HideDatesOnApplication = item.HideDatesOnApplication,
                            AllowCopyAttachment = item.AllowCopyAttachment,
                            DisplayedStartDateName = item.DisplayedStartDateName,
                            DisplayedEndDateName = item.DisplayedEndDateName,
                            Hidden = item.Hidden,
                        };

                        // Only the element side is mapped for the item itself. Passing null as the
                        // parent keeps its mapped parent id null.
                        var hrComponentIds = await MapElementIds(item.HrComponentId, null, companyId);
                        if (hrComponentIds.mappedElementId == null)
                            continue;

                        applicationHrItem.HrComponentId = (int)hrComponentIds.mappedElementId;

                        foreach (var attribute in item.Attributes)
                        {
                            // Attributes carry their own parent id, which is mapped together with
                            // the attribute's component.
                            var hrAttributeIds = await MapElementIds(attribute.HrComponentId, attribute.HrComponentParentId, companyId);
                            if (hrAttributeIds.mappedElementId != null)
                            {
                                applicationHrItem.Attributes.Add(new ApplicationHrItemAttribute
                                {
                                    Hidden = attribute.Hidden,
                                    Required = attribute.Required,
                                    NewLine = attribute.NewLine,
                                    SettlementModule = attribute.SettlementModule,
                                    HrComponentId = hrAttributeIds.mappedElementId.Value,
                                    HrComponentParentId = hrAttributeIds.mappedParentElementId,
                                    SetDefaultValue = attribute.SetDefaultValue,
                                    BlockAddingElements = attribute.BlockAddingElements
                                });
                            }
                        }

                        application.HrItems.Add(applicationHrItem);
                    }

                    (application.BankAccountElementId, application.BankAccountParentId) = await MapElementIds(
                        sourceApplication.BankAccountElementId,
                        sourceApplication.BankAccountParentId,
                        companyId);

                    (application.BankNameElementId, application.BankNameParentId) = await MapElementIds(
                        sourceApplication.BankNameElementId,
                        sourceApplication.BankNameParentId,
                        companyId);

                    (application.DailyWorkingTimeNormElementId, application.DailyWorkingTimeNormParentId) = await MapElementIds(
                        sourceApplication.DailyWorkingTimeNormElementId,
                        sourceApplication.DailyWorkingTimeNormParentId,
                        companyId);

                    // Each acceptance path is rebuilt in its source order, with roles resolved by
                    // exact Name through GetOrCreateRole.
                    application.WorkTimeAcceptanceRolePath.Clear();
                    foreach (var item in sourceApplication.WorkTimeAcceptanceRolePath)
                    {
                        var role = GetOrCreateRole(item.RoleName);

                        application.WorkTimeAcceptanceRolePath.Add(new ApplicationAcceptanceDelegationWorkTimeRolePath
                        {
                            Role = role,
                            Order = item.Order
                        });
                    }

                    application.AdditionalAcceptanceRolePath.Clear();
                    foreach (var item in sourceApplication.AdditionalAcceptanceRolePath)
                    {
                        var role = GetOrCreateRole(item.RoleName);

                        application.AdditionalAcceptanceRolePath.Add(new ApplicationAcceptanceAdditionalRolePath
                        {
                            Role = role,
                            Order = item.Order
                        });
                    }

                    application.AcceptanceRolePath.Clear();
                    foreach (var item in sourceApplication.AcceptanceRolePath)
                    {
                        var role = GetOrCreateRole(item.RoleName);

                        application.AcceptanceRolePath.Add(new ApplicationAcceptanceRolePath
                        {
                            Role = role,
                            Order = item.Order
                        });
                    }

                    // Groups are matched by exact name. Missing ones are created once per company
                    // and reused by later applications.
                    application.GroupVisibility.Clear();
                    foreach (var item in sourceApplication.GroupVisibility)
                    {
                        var group = groups.SingleOrDefault(r => r.Name == item.GroupName);

                        if (group == null)
                        {
                            group = new Group
                            {
                                Name = item.GroupName,
                                CompanyId = companyId
                            };

                            addedGroups.Add(group);
                            groups.Add(group);
                        }

                        application.GroupVisibility.Add(new ApplicationGroupVisibility
                        {
                            Group = group,
                            Type = item.Type
                        });
                    }

                    application.RoleVisibility.Clear();
                    foreach (var item in sourceApplication.RoleVisibility)
                    {
                        var role = GetOrCreateRole(item.RoleName);

                        application.RoleVisibility.Add(new ApplicationRoleVisibility
                        {
                            ApplicationRole = role,
                            Type = item.Type
                        });
                    }

                    // Prints are cloned with the source RoleIds and GroupIds unchanged. They are
                    // recorded in copiedPrints so MapApplicationPrintsGroupAndRoles can translate
                    // these ids after the new roles and groups are saved.
                    application.ApplicationPrints.Clear();
                    foreach (var item in sourceApplication.ApplicationPrints)
                    {
                        var print = new ApplicationPrint
                        {
                            Name = item.Name,
                            PrintHtml = item.PrintHtml,
                            AddAcceptanceInfo = item.AddAcceptanceInfo,
                            RoleIds = item.RoleIds,
                            GroupIds = item.GroupIds
                        };
                        application.ApplicationPrints.Add(print);
                        copiedPrints.Add(print);
                    }
                }
            }

            // Only new applications, roles and groups need adding. Changes to matched applications
            // are saved through tracking.
            _context.Applications.AddRange(newApplications);
            _context.ApplicationRoles.AddRange(addedRoles);
            _context.Groups.AddRange(addedGroups);

            // Ends this company's iteration. The local function below is only a declaration and is
            // not reached as a statement.
            continue;

            // Returns the company's role with exactly this name, or creates an active one and
            // remembers it, so later lookups in the same company reuse it. It captures the current
            // company's roles and addedRoles lists.
            ApplicationRole GetOrCreateRole(string roleName)
            {
                // SingleOrDefault throws if the target company has two roles with the same name.
                var role = roles.SingleOrDefault(r => r.Name == roleName);
                if (role == null)
                {
                    role = new ApplicationRole
                    {
                        Name = roleName,
                        CompanyId = companyId,
                        IsActive = true,
                        NormalizedName = roleName.ToUpper()
                    };

                    addedRoles.Add(role);
                    roles.Add(role);
                }

                return role;
            }
        }
    }
}
