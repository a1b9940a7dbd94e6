/*
 * Builds the Entity Framework Core model for this Identity-based context. The Identity base class
 * maps its tables first. Then every entity configuration class in the assembly that holds
 * ConfigureServices is applied, and inline settings for the remaining entities follow. Those
 * settings add composite keys for link tables, unique and filtered indexes, relationships with
 * explicit delete behaviors, enums stored as text, JSON and list converters paired with value
 * comparers, and decimal precisions. Several entities are configured in more than one call; EF
 * merges them, and where a setting is made twice the later call wins, so block order matters.
 * Complex properties are ignored under InMemory, and PostgreSQL gets a last adjustment pass.
 */
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.BonusWorkflow;
using Domain.CalendarConfigurations;
using Domain.Chats;
using Domain.Common;
using Domain.Enums;
using Domain.Overtimes;
using Domain.UserApplications;
using Domain.WorkTimes;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Text.Json;
using Persistence.Converters;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Persistence.Database
{
    public partial class AppDbContext : IdentityDbContext<ApplicationUser>, IAppDbContext
    {
        /// <summary>
        /// EF Core calls this when it first builds the model for this context type and reuses the
        /// cached model afterwards, so the Database provider checks below are read from the context
        /// instance that triggers that first build.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Maps the Identity tables for users and roles first, so settings below that touch the
            // same entities, such as the user indexes, are applied on top of it rather than
            // overwritten by it.
            base.OnModelCreating(modelBuilder);
            // Runs every IEntityTypeConfiguration class found in the assembly that contains
            // ConfigureServices; because it runs before the inline configuration, any inline call
            // below that sets the same facet of the same entity takes precedence.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(ConfigureServices).Assembly);
            // Adds an int sequence named CompanyUniqueNumberSequence to the schema; no property
            // configured in this method draws its default value from it.
            modelBuilder.HasSequence<int>("CompanyUniqueNumberSequence");

            //uprawnienia do ról
            modelBuilder.Entity<ApplicationRolePermission>()
                .HasKey(e => new
                {
                    e.ApplicationRoleId,
                    e.IdentityRoleId
                });

            //Zależności między grupami
            modelBuilder.Entity<ApplicationUserGroup>()
                .HasKey(e => new { ApplicationUserId = e.ApplicationUserId, GroupId = e.GroupId });

            // The deputy-group link entity is configured by ConfigureApplicationUserDeputyGroup,
            // which receives this entity's builder.
            modelBuilder.Entity<ApplicationUserDeputyGroup>(ConfigureApplicationUserDeputyGroup);

            // Same pattern for UserApplicationDeputyGroup, configured by
            // ConfigureUserApplicationDeputyGroup.
            modelBuilder.Entity<UserApplicationDeputyGroup>(ConfigureUserApplicationDeputyGroup);

            //Relacja do zastępstwa

            modelBuilder.Entity<ApplicationRoleApplicationUser>()
                .HasKey(e => new
                {
                    e.ApplicationRoleId,
                    e.ApplicationUserId
                });
            // Besides two unique indexes, this block links a user to their news comments with
            // SetNull, so deleting a user keeps the comments and clears their UserId.
            modelBuilder.Entity<ApplicationUser>(entity =>
            {
                // No two users can share a DomainUser value; on SQL Server, if the column is
                // nullable, EF adds an IS NOT NULL filter to such a unique index by default, so
                // any number of users without a value are allowed.
                entity
                    .HasIndex(m => m.DomainUser)
                    .IsUnique();

                // Identity's base mapping already indexes NormalizedUserName; naming the same
                // column here configures that same index rather than adding a second one.
                entity
                    .HasIndex(m => m.NormalizedUserName)
                    .IsUnique();

                //Uzytkownik - komentarze walidujące
                entity
                    .HasMany(b => b.NewsComments)
                    .WithOne(a => a.User)
                    .HasForeignKey(a => a.UserId)
                    .OnDelete(DeleteBehavior.SetNull);
            });

            // Besides the two unique indexes, RcpWarningConfiguration is stored only on providers
            // that support complex properties.
            modelBuilder.Entity<Company>(entity =>
            {
                // Company names are unique across the whole table.
                entity.HasIndex(c => c.Name).IsUnique();

                // Shortcuts are unique on their own as well, so a new company needs both a free
                // name and a free shortcut to be saved.
                entity.HasIndex(c => c.Shortcut).IsUnique();

                // EF Core InMemory nie obsługuje ComplexProperty — w tym przypadku właściwość jest pomijana.
                // Pozostałe providery używają ComplexProperty.
                if (Database.IsInMemory()) {
                    // Ignored on InMemory, so tests on that provider neither save nor read
                    // RcpWarningConfiguration; any value they see comes from the object in memory.
                    entity.Ignore(x => x.RcpWarningConfiguration);
                } else {
                    // The complex property's members become columns of the Company table, and
                    // being required it must not be null when a company is saved.
                    entity.ComplexProperty(x => x.RcpWarningConfiguration).IsRequired();
                }
            });

            // A group may carry a ForeignId that is unique within its company, stored as text.
            modelBuilder.Entity<Group>(entity =>
            {
                // The filter, written in SQL Server bracket syntax, leaves rows without a
                // ForeignId out of the index, so a company can have many groups with no ForeignId
                // but at most one per ForeignId value; the same value can recur in another
                // company.
                entity
                .HasIndex(x => new { x.CompanyId, x.ForeignId })
                .IsUnique()
                .HasFilter("[ForeignId] IS NOT NULL");

                // The UInt128 is stored as its decimal text, and the largest UInt128 value has 39
                // digits, which sets the length; for example 255 is stored as "255". Ordering or
                // range filters run in SQL therefore compare text, where "9" sorts after "10".
                entity.Property(e => e.ForeignId)
                .HasConversion(v => v.ToString(), v => UInt128.Parse(v))
                .HasMaxLength(39);
            });

            #region WorkTimes

            //Definicja czasu pracy
            modelBuilder.Entity<WorkTimeConfiguration>(entity =>
            {
                // At most one work time configuration per company.
                entity.HasIndex(c => c.CompanyId).IsUnique();
            });

            modelBuilder.Entity<UserForeignId>(entity =>
            {
                // One UserForeignId row per foreign id within a company; the same foreign id can
                // be used again in another company.
                entity.HasIndex(e => new { e.ForeignId, e.CompanyId }).IsUnique();
            });

            // HrComponentModel and HrComponentVirtualModel share one table, told apart by the
            // discriminator set in this block.
            modelBuilder.Entity<HrComponentModel>(entity =>
            {
                // An ElementId can be used once per company.
                entity.HasIndex(e => new { e.CompanyId, e.ElementId }).IsUnique();
                // One-to-one with the HR contact; SetNull means deleting a model keeps its contact
                // row and clears the link.
                entity.HasOne(c => c.HrComponentContact)
                .WithOne(c => c.HrComponentModel)
                .OnDelete(DeleteBehavior.SetNull);

                // The string column ComponentSpecificationType holds "base" for plain models and
                // "virtual" for virtual ones; EF writes it on insert and uses it to choose the CLR
                // type when reading.
                entity.HasDiscriminator<string>("ComponentSpecificationType")
                        .HasValue<HrComponentModel>("base") // Bazowy typ
                        .HasValue<HrComponentVirtualModel>("virtual"); // Wirtualna specyfikacja
            });

            modelBuilder.Entity<HrComponentVirtualModel>(entity =>
            {
                // Deleting a base model also deletes every virtual model pointing at it through
                // BaseId.
                entity
                .HasOne(e => e.Base)
                .WithMany(e => e.VirtualModels)
                .HasForeignKey(x => x.BaseId)
                .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<HrComponentUserValue>(entity =>
            {
                // Same single-table layout for user values, with the discriminator column
                // UserValueSpecificationType.
                entity.HasDiscriminator<string>("UserValueSpecificationType")
                        .HasValue<HrComponentUserValue>("base") // Bazowy typ
                        .HasValue<HrComponentUserVirtualValue>("virtual"); // Wirtualna specyfikacja
            });

            modelBuilder.Entity<HrComponentUserVirtualValue>(entity =>
            {
                // NoAction means the database does not cascade, so a base value still referenced
                // by virtual values through BaseValueId cannot be deleted until those are removed
                // or relinked.
                entity
                .HasOne(e => e.BaseValue)
                .WithMany(e => e.VirtualValues)
                .HasForeignKey(x => x.BaseValueId)
                .OnDelete(DeleteBehavior.NoAction);
            });

            //Kontakt do kierownika HR
            modelBuilder.Entity<HrComponentContact>(entity =>
            {
                // The unique index lets each model have at most one contact.
                entity.HasIndex(e => new { e.HrComponentModelId }).IsUnique();
            });

            //Słownik definicji komponentu
            modelBuilder.Entity<HrComponentDictionary>(entity =>
            {
                // Deleting a dictionary keeps its values and clears their link to it.
                entity
                .HasMany(c => c.Values)
                .WithOne(c => c.HrComponentDictionary)
                .OnDelete(DeleteBehavior.SetNull);
            });

            //Zdjęcie uzytkownika

            modelBuilder.Entity<UserPhoto>(entity =>
            {
                // At most one photo per user.
                entity.HasIndex(c => c.ApplicationUserId).IsUnique();
            });

            modelBuilder.Entity<HrComponentUser>(entity =>
            {
                // Deleting a component user, or taking a value out of its list, deletes the value.
                entity
                .HasMany(c => c.Values)
                .WithOne(c => c.HrComponentUser)
                .OnDelete(DeleteBehavior.Cascade);
                
                // Each user has at most one HrComponentUser row per component model.
                entity.HasIndex(e => new { e.ApplicationUserId, e.HrComponentModelId }).IsUnique();
            });

            // An HrAttributeToElement row joins a grouped element to one of its attributes; with
            // Restrict here and NoAction on the attribute side, neither end can be deleted while
            // such a row refers to it, so the link rows must go first.
            modelBuilder.Entity<HrAttributeToElement>().HasOne(c => c.GroupedElement)
                .WithMany(c => c.Attributes)
               .HasForeignKey(c => c.GroupedElementId)
               .OnDelete(DeleteBehavior.Restrict);

            modelBuilder.Entity<HrAttributeToElement>().HasOne(c => c.Attribute)
                .WithMany(c => c.Parents)
                .HasForeignKey(c => c.AttributeId)
                .OnDelete(DeleteBehavior.NoAction);

            // Required and Restrict: every role-component row needs a component model, and a model
            // that still has such rows cannot be deleted.
            modelBuilder.Entity<ApplicationRoleHrComponentModel>().HasOne(u => u.HrComponentModel).WithMany(u => u.Roles)
                .IsRequired()
               .OnDelete(DeleteBehavior.Restrict);

            // The four-part key lets the same role and component model appear in several rows as
            // long as ParentId or Source differs; key columns cannot be null, so ParentId must
            // always be set.
            modelBuilder.Entity<ApplicationRoleHrComponentModel>().HasKey(e => new { e.ApplicationRoleId, e.HrComponentModelId, e.ParentId, e.Source });

            // No delete behavior is given; ApplicationRoleId is part of the key and so not
            // nullable, which makes the relationship required and EF's default Cascade applies, so
            // deleting a role deletes its rows here.
            modelBuilder.Entity<ApplicationRoleHrComponentModel>().HasOne(pt => pt.ApplicationRole).WithMany(p => p.HrComponents)
                .HasForeignKey(pt => pt.ApplicationRoleId);

            #endregion

            #region Wniosek

            // Every user application must have an owner, and a user who still owns applications
            // cannot be deleted.
            modelBuilder.Entity<UserApplication>().HasOne(u => u.Owner).WithMany(u => u.UserApplications)
                .IsRequired()
               .OnDelete(DeleteBehavior.Restrict);


            // Restrict as well: a user recorded as the acceptor of an application cannot be
            // deleted while that reference remains.
            modelBuilder.Entity<UserApplication>().HasOne(u => u.AcceptanceUser).WithMany(u => u.AcceptanceApplications)
                .OnDelete(DeleteBehavior.Restrict);

            // The same holds for a user named as deputy on an application.
            modelBuilder.Entity<UserApplication>().HasOne(u => u.Deputy).WithMany(u => u.DeputyApplications)
                .OnDelete(DeleteBehavior.Restrict);

            modelBuilder.Entity<ApplicationRole>(entity =>
            {
                // NoAction keeps the database from cascading, so a role still listed in
                // ApplicationOnlyInitialAcceptation rows cannot be deleted.
                entity
                .HasMany(e => e.ApplicationOnlyInitialAcceptation)
                .WithOne(e => e.Role)
                .HasForeignKey(e => e.RoleId)
                .OnDelete(DeleteBehavior.NoAction);
            });

            //atachment definition ścieżki akceptacji
            modelBuilder.Entity<AttachmentDefinitionAcceptanceRolePath>()
                .HasKey(e => new
                {
                    e.AttachmentId,
                    e.RoleId
                });

            // The key above allows a role once per attachment definition; the role is required and
            // cannot be deleted while it is part of a path.
            modelBuilder.Entity<AttachmentDefinitionAcceptanceRolePath>().HasOne(u => u.Role).WithMany(u => u.AttachmentDefinitionAcceptanceRolePaths)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            //wniosek definition ścieżki akceptacji
            modelBuilder.Entity<ApplicationAcceptanceRolePath>().HasOne(u => u.Role).WithMany(u => u.ApplicationAcceptanceRolePaths)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
            // A role appears at most once in an application's acceptance path.
            modelBuilder.Entity<ApplicationAcceptanceRolePath>(entity => entity.HasKey(e => new { e.ApplicationId, e.RoleId }));

            // No delete behavior here; ApplicationId is a key column, so the relationship is
            // required and defaults to Cascade: deleting an application removes its path rows,
            // while deleting a role in a path is blocked by the Restrict above.
            modelBuilder.Entity<ApplicationAcceptanceRolePath>().HasOne(pt => pt.Application).WithMany(p => p.AcceptanceRolePath)
                .HasForeignKey(pt => pt.ApplicationId);

            //wniosek definition ścieżki akceptacji
            modelBuilder.Entity<ApplicationAcceptanceDelegationWorkTimeRolePath>().HasOne(u => u.Role).WithMany(u => u.ApplicationWorkTimeAcceptanceRolePath)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
            // Same shape for the delegation work-time acceptance path: one row per application and
            // role.
            modelBuilder.Entity<ApplicationAcceptanceDelegationWorkTimeRolePath>(entity => entity.HasKey(e => new { e.ApplicationId, e.RoleId }));

            // Cascades from the application by default, like the main acceptance path.
            modelBuilder.Entity<ApplicationAcceptanceDelegationWorkTimeRolePath>().HasOne(pt => pt.Application).WithMany(p => p.WorkTimeAcceptanceRolePath)
                .HasForeignKey(pt => pt.ApplicationId);

            //wniosek definition ścieżki akceptacji
            modelBuilder.Entity<ApplicationAcceptanceAdditionalRolePath>().HasOne(u => u.Role).WithMany(u => u.ApplicationAdditionalAcceptanceRolePath)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
            // Same shape again for the additional acceptance path.
            modelBuilder.Entity<ApplicationAcceptanceAdditionalRolePath>(entity => entity.HasKey(e => new { e.ApplicationId, e.RoleId }));

            // Cascades from the application by default, while roles stay protected by Restrict.
            modelBuilder.Entity<ApplicationAcceptanceAdditionalRolePath>().HasOne(pt => pt.Application).WithMany(p => p.AdditionalAcceptanceRolePath)
                .HasForeignKey(pt => pt.ApplicationId);

            //SettlementAcceptanceHistory
            modelBuilder.Entity<SettlementAcceptanceHistory>().HasOne(u => u.User).WithMany(u => u.SettlementAcceptanceHistories)
               .OnDelete(DeleteBehavior.Restrict);

            //UserApplication
            modelBuilder.Entity<UserApplication>()
               .HasOne(c => c.ApplicationUserDeputy)
               .WithOne(c => c.Application)
               .OnDelete(DeleteBehavior.SetNull);

            // Deleting a user application keeps its attachments and clears their link.
            modelBuilder.Entity<UserApplication>()
               .HasMany(c => c.Attachments)
               .WithOne(c => c.UserApplication)
               .OnDelete(DeleteBehavior.SetNull);

            // External references tie ids from other systems to user applications.
            modelBuilder.Entity<UserApplicationExternalReference>(entity =>
            {
                // Within a company, a given external id from a given source system can be stored
                // once; SourceSystem is saved as enum text, so the index compares member names,
                // and a reference whose application was deleted keeps its row and still occupies
                // its combination.
                entity.HasIndex(x => new { CompanyId = x.CompanyId, SourceSystem = x.SourceSystem, ExternalId = x.ExternalId }).IsUnique();
                // Non-unique index for finding the references of one application.
                entity.HasIndex(x => x.UserApplicationId);
                // SetNull keeps the reference when its application is deleted and clears
                // UserApplicationId.
                entity.HasOne(x => x.UserApplication)
                    .WithMany(x => x.ExternalReferences)
                    .HasForeignKey(x => x.UserApplicationId)
                    .OnDelete(DeleteBehavior.SetNull);
            });

            //Application
            var converter = new ValueConverter<ICollection<IResourceOperation>, string>(
                v => JsonSerializer.Serialize(v, JsonSerializerOptions.Default),
                v => JsonSerializer.Deserialize<ICollection<IResourceOperation>>(v, JsonSerializerOptions.Default) ?? new List<IResourceOperation>()
            );

            // Comparer dla pola ResourceOperations
            var comparer = Converters.Converters.ResourceOperationComparer;

            // Zastosowanie comparer dla kolekcji
            modelBuilder.Entity<UserApplication>()
                .Property(p => p.ResourceOperations)
                .HasConversion(converter)
                .Metadata.SetValueComparer(comparer);

            // A user is linked to a given company once.
            modelBuilder.Entity<ApplicationUserCompany>().HasKey(e => new { e.ApplicationUserId, e.CompanyId });
            // A user named as manager in these links cannot be deleted while the links remain.
            modelBuilder.Entity<ApplicationUserCompany>().HasOne(c => c.Manager).WithMany(c => c.CompanyRefsWhereIAmManager).OnDelete(DeleteBehavior.Restrict);

            // Statuses are stored as the enum member name. Enum.Parse is case-sensitive and throws
            // on text that names no member, so renaming or removing a LogStatus member breaks
            // reading existing rows unless the stored text is updated too; numeric text such as
            // "2" would also parse.
            modelBuilder.Entity<Log>()
                .Property(e => e.Status)
                .HasConversion(
                    v => v.ToString(),
                    v => Enum.Parse<LogStatus>(v)
                );

            // OperationType follows the same name-as-text rule.
            modelBuilder.Entity<Log>()
                .Property(e => e.OperationType)
                .HasConversion(
                    v => v.ToString(),
                    v => Enum.Parse<OperationType>(v)
                );

            // A group appears once per application and visibility Type, so one group can be listed
            // under several types.
            modelBuilder.Entity<ApplicationGroupVisibility>().HasKey(e => new { e.ApplicationId, e.GroupId, e.Type });
            // An application with group visibility rows cannot be deleted until they are removed.
            modelBuilder.Entity<ApplicationGroupVisibility>().HasOne(u => u.Application).WithMany(u => u.GroupVisibility)
               .OnDelete(DeleteBehavior.Restrict);

            // Role visibility uses the same key pattern: once per application, role and Type.
            modelBuilder.Entity<ApplicationRoleVisibility>().HasKey(e => new { e.ApplicationId, e.ApplicationRoleId, e.Type });
            // Restrict: role visibility rows also block deleting their application.
            modelBuilder.Entity<ApplicationRoleVisibility>().HasOne(u => u.Application).WithMany(u => u.RoleVisibility)
               .OnDelete(DeleteBehavior.Restrict);

            // Application status is stored by name, with the same parsing rules as the log enums.
            modelBuilder.Entity<UserApplication>()
                .Property(e => e.Status)
                .HasConversion(
                    v => v.ToString(),
                    v => Enum.Parse<ApplicationStatus>(v)
                );

            // ERP status is likewise stored by member name.
            modelBuilder.Entity<UserApplication>()
               .Property(e => e.ErpStatus)
               .HasConversion(
                   v => v.ToString(),
                   v => Enum.Parse<ErpStatus>(v)
               );

            // Source system stored by name; because it is part of the unique index above, the
            // stored text is what that index compares.
            modelBuilder.Entity<UserApplicationExternalReference>()
               .Property(e => e.SourceSystem)
               .HasConversion(
                   v => v.ToString(),
                   v => Enum.Parse<ExternalSourceSystem>(v)
               );

            #endregion

            #region ApplicationUserGroup, Group


            // A user who manages a group membership cannot be deleted while it refers to them.
            modelBuilder.Entity<ApplicationUserGroup>().HasOne(u => u.ManagerRef).WithMany(u => u.GroupsWhereIAmManager)
                .OnDelete(DeleteBehavior.Restrict);

            // No delete behavior is set for the deputy, so EF's default applies, which depends on
            // whether the deputy foreign key is nullable.
            modelBuilder.Entity<ApplicationUserGroup>().HasOne(u => u.DeputyRef).WithMany(u => u.GroupsWhereIAmDeputy);

            #endregion

            // Guid is part of the key, so the same period and day can be linked more than once,
            // each link with its own Guid.
            modelBuilder.Entity<PatternPeriodPatternDay>().HasKey(e => new { e.PatternPeriodId, e.PatternDayId, e.Guid });

            // Same for users in a pattern period: a user can appear several times in one period
            // under different Guids.
            modelBuilder.Entity<PatternPeriodApplicationUser>().HasKey(e => new { e.PatternPeriodId, e.UserId, e.Guid });

            modelBuilder.Entity<PatternDay>(entity =>
            {
                // This index is not unique, so the database does not stop two pattern days from
                // sharing a UniqueShortcut; it only speeds lookups by it.
                entity.HasIndex(p => p.UniqueShortcut);
            });

            // A company with pattern periods cannot be deleted while they exist.
            modelBuilder.Entity<PatternPeriod>().HasOne(u => u.Company).WithMany(u => u.PatternPeriods)
              .OnDelete(DeleteBehavior.Restrict);

            modelBuilder.Entity<HrComponentUser>(entity =>
            {
                // EF identifies indexes by their properties, so repeating the unique index of the
                // earlier HrComponentUser block still leaves the model with one index.
                entity.HasIndex(e => new { e.ApplicationUserId, e.HrComponentModelId }).IsUnique();
            });

            // Import module stored by enum member name.
            modelBuilder.Entity<WorkTimeImport>().Property(e => e.Module)
            .HasConversion(
                v => v.ToString(),
                v => Enum.Parse<RcpModule>(v)
            );

            modelBuilder.Entity<FileManager>(entity =>
            {
                // HasFilter(null) removes the IS NOT NULL filter that EF's SQL Server provider
                // adds by default, so rows with nulls in these columns take part; SQL Server
                // counts NULLs as equal in a unique index, so two root entries (ParentId null)
                // with the same name, company and user collide.
                entity
                    .HasIndex(m => new { m.Name, m.CompanyId, m.UserId, m.ParentId })
                    .IsUnique()
                    .HasFilter(null);
            });


            modelBuilder.Entity<FileManager>(entity =>
            {
                // A second Entity call on the same type adds to the first; this one adds a plain
                // index on CreatedDate.
                entity
                .HasIndex(m => m.CreatedDate);
            });

            // FileManager
            modelBuilder.Entity<FileManager>()
                .HasOne(a => a.File)
                .WithMany(b => b.FileManagers);


            // The same File and FileManager relationship as above, seen from File; EF merges both
            // into one relationship with FileId as its foreign key.
            modelBuilder.Entity<Domain.File>()
                .HasMany(a => a.FileManagers)
                .WithOne(b => b.File)
                .HasForeignKey(b => b.FileId);

            // A user with file history entries cannot be deleted.
            modelBuilder.Entity<FileHistory>()
            .HasOne(u => u.User).WithMany(u => u.FileHistories)
            .OnDelete(DeleteBehavior.Restrict);


            modelBuilder.Entity<Domain.Application>(entity =>
            {
                // Rows whose ApplicationRefId points here; no delete behavior is given, so EF's
                // default for this relationship applies.
                entity
                    .HasMany(x => x.ApplicationMultipleCreateConfigurations)
                    .WithOne(x => x.ApplicationRef)
                    .HasForeignKey(x => x.ApplicationRefId);

                // Rows whose ApplicationId points here; Restrict stops deleting an application
                // that still has them.
                entity
                    .HasMany(x => x.ApplicationMultipleCreateConfigurationsParents)
                    .WithOne(x => x.Application)
                    .HasForeignKey(x => x.ApplicationId)
                    .OnDelete(DeleteBehavior.Restrict);

                // NoAction on this and the next two role lists: the database will not cascade, so
                // these rows must be removed before their application is deleted.
                entity
                    .HasMany(e => e.OnlyInitialAcceptationRoles)
                    .WithOne(e => e.Application)
                    .HasForeignKey(a => a.ApplicationId)
                    .OnDelete(DeleteBehavior.NoAction);

                // Creation permits follow the same rule.
                entity
                 .HasMany(e => e.RoleCreationPermits)
                 .WithOne(e => e.Application)
                 .HasForeignKey(a => a.ApplicationId)
                 .OnDelete(DeleteBehavior.NoAction);

                // And so do creation restrictions.
                entity
                 .HasMany(e => e.RoleCreationRestrictions)
                 .WithOne(e => e.Application)
                 .HasForeignKey(a => a.ApplicationId)
                 .OnDelete(DeleteBehavior.NoAction);

                // InMemory nie obsługuje ComplexProperty — wyłączamy go gdy IsInMemory()
                if (Database.IsInMemory()) {
                    // On InMemory, BenefitRoles is neither saved nor read back.
                    entity.Ignore(x => x.BenefitRoles);
                } else {
                    // BenefitRoles is stored in columns of the Application table and must not be
                    // null on save.
                    entity.ComplexProperty(x => x.BenefitRoles).IsRequired();
                }
            });

            // A role appears once in each of these lists of an application.
            modelBuilder.Entity<ApplicationRoleOnlyInitRelation>().HasKey(e => new { e.ApplicationId, e.RoleId });
            modelBuilder.Entity<ApplicationRoleCreationPermitRelation>().HasKey(e => new { e.ApplicationId, e.RoleId });
            modelBuilder.Entity<ApplicationRoleCreationRestrictionRelation>().HasKey(e => new { e.ApplicationId, e.RoleId });

            modelBuilder.Entity<CrossAllowedApplicationGroup>(entity =>
            {
                // Each combination of application, cross group and group can be stored once.
                entity.HasIndex(e => new { e.ApplicationId, e.CrossGroupId, e.GroupId }).IsUnique();

                // With ClientCascade the database foreign key has no cascade. EF deletes these
                // rows only when they are tracked.
                entity.HasOne(e => e.Application)
                    .WithMany(e => e.CrossAllowedGroups)
                    .HasForeignKey(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientCascade);

                // Deleting a group also deletes the tracked rows pointing at it; rows that are not
                // loaded make the database reject the delete, since the foreign key has no
                // cascade.
                entity.HasOne(e => e.Group)
                    .WithMany(e => e.CrossAllowedApplicationGroups)
                    .HasForeignKey(e => e.GroupId)
                    .OnDelete(DeleteBehavior.ClientCascade);
            });

            // Together with Parents below, this relates applications to each other in both
            // directions, through ParentId on one end and ChildId on the other.
            modelBuilder.Entity<UserApplication>()
            .HasMany(x => x.Children)
            .WithOne(x=>x.Parent)
            .HasForeignKey(x => x.ParentId)
            .OnDelete(DeleteBehavior.SetNull);

            // Restrict: an application still listed as a child in these rows cannot be deleted.
            modelBuilder.Entity<UserApplication>()
           .HasMany(x => x.Parents)
           .WithOne(x => x.Child)
           .HasForeignKey(x => x.ChildId)
           .OnDelete(DeleteBehavior.Restrict);

            // A parent and child pair can be linked once.
            modelBuilder.Entity<UserApplicationChild>()
                .HasKey(e => new
                {
                    e.ParentId,
                    e.ChildId,
                });

            // One-to-one with the foreign key DelegationId on UserApplication, so the application
            // points to its delegation and EF makes DelegationId unique, giving each delegation at
            // most one application.
            modelBuilder.Entity<Delegation>().HasOne(s => s.UserApplication)
                .WithOne(ad => ad.Delegation)
                .HasForeignKey<UserApplication>(c => c.DelegationId);


            // Ref rows link a table configuration to its sub-configurations; deleting the parent
            // configuration clears ConfigurationId on its ref rows instead of deleting them.
            modelBuilder.Entity<CalendarTableConfigurationRef>()
            .HasOne(c => c.Configuration)
            .WithMany(c => c.SubConfigurations)
            .HasForeignKey(c => c.ConfigurationId)
            .OnDelete(DeleteBehavior.SetNull);

            // The sub-configuration side has no delete behavior set, so EF's default applies.
            modelBuilder.Entity<CalendarTableConfigurationRef>()
                .HasOne(c => c.SubConfiguration)
                .WithMany(c => c.Configurations)
                .HasForeignKey(c => c.SubConfigurationId);

            // A table configuration is linked to a given application once.
            modelBuilder.Entity<CalendarTableConfigurationApplication>()
                   .HasKey(e => new
                   {
                       e.CalendarTableConfigurationId,
                       e.ApplicationId
                   });

            // Report configurations use the same ref-row layout, with SetNull from the parent
            // configuration.
            modelBuilder.Entity<CalendarReportConfigurationRef>()
            .HasOne(c => c.Configuration)
            .WithMany(c => c.SubConfigurations)
            .HasForeignKey(c => c.ConfigurationId)
            .OnDelete(DeleteBehavior.SetNull);

            // Default delete behavior on the sub-configuration side, as for tables.
            modelBuilder.Entity<CalendarReportConfigurationRef>()
                .HasOne(c => c.SubConfiguration)
                .WithMany(c => c.Configurations)
                .HasForeignKey(c => c.SubConfigurationId);

            // A report configuration is linked to a given application once.
            modelBuilder.Entity<CalendarReportConfigurationApplication>()
                   .HasKey(e => new
                   {
                       e.CalendarReportConfigurationId,
                       e.ApplicationId
                   });

            modelBuilder.Entity<CompanyOvertimeConfiguration>(entity =>
            {
                // At most one overtime configuration per company.
                entity.HasIndex(e => e.CompanyId).IsUnique();
            });

            modelBuilder.Entity<CalendarDay>(entity =>
            {
                // The primary key is kept non-clustered so that the clustered index can follow
                // company and day instead.
                entity.HasKey(x => x.Id).IsClustered(false);
                
                // On SQL Server rows are then stored in CompanyId and Day order, so reading a
                // range of days for one company touches adjacent pages.
                entity.HasIndex(x => new { CompanyId = x.CompanyId, Day = x.Day })
                .IsClustered();

                // A user has at most one calendar day row per company and date.
                entity.HasIndex(x => new { x.CompanyId, x.Day, x.UserId }).IsUnique();
            });

            // A user takes part in a conversation once.
            modelBuilder.Entity<ChatConversationParticipant>()
                   .HasKey(e => new
                   {
                       e.ConversationId,
                       e.UserId
                   });

            modelBuilder.Entity<OvertimeSummary>(entity =>
            {
                // One overtime summary per company, date and user.
                entity.HasIndex(x => new { CompanyId = x.CompanyId, Date = x.Date, UserId = x.UserId }).IsUnique();
            });

            modelBuilder.Entity<Overtime>(entity =>
            {
                // One overtime row per date, user and company; with Date leading, the index also
                // serves lookups by date alone.
                entity.HasIndex(x => new { Date = x.Date, UserId = x.UserId, CompanyId = x.CompanyId }).IsUnique();
            });

            // A summary that still has overtimes cannot be deleted.
            modelBuilder.Entity<Overtime>()
            .HasOne(o => o.Summary)
            .WithMany(s => s.Overtimes)
            .OnDelete(DeleteBehavior.Restrict);

            // OvertimeCollect links a source overtime to a destination; the destination is
            // protected by Restrict.
            modelBuilder.Entity<OvertimeCollect>()
            .HasOne(c => c.Destination)
            .WithMany(c => c.Destinations)
            .HasForeignKey(c => c.DestinationId)
            .OnDelete(DeleteBehavior.Restrict);


            // The source side has no delete behavior set, so EF's default applies.
            modelBuilder.Entity<OvertimeCollect>()
                .HasOne(c => c.Source)
                .WithMany(c => c.Collected)
                .HasForeignKey(c => c.SourceId);

            

            modelBuilder.Entity<OvertimeCollect>(entity =>
            {
                // The same source, destination and user application can be combined once.
                entity.HasIndex(x => new { x.SourceId, x.DestinationId, x.UserApplicationId }).IsUnique();
            });

            modelBuilder.Entity<FileManagerDirectoryConfiguration>(x =>
            {
                // Directory configurations form a tree through ParentId, with EF's default delete
                // behavior.
                x.HasMany(x => x.Children)
                    .WithOne(x => x.Parent)
                    .HasForeignKey(x => x.ParentId);
            });

            // One-to-one with the foreign key on Wizard.CompanyId, so a company has at most one
            // wizard.
            modelBuilder.Entity<Company>()
                .HasOne(s => s.Wizard)
                .WithOne(ad => ad.Company)
                .HasForeignKey<Wizard>(ad => ad.CompanyId);

            // A role is listed once per work time configuration in this list.
            modelBuilder.Entity<WorkTimeConfigurationNoEntryRole>()
            .HasKey(e => new
            {
                e.ConfigurationId,
                e.RoleId
            });

            // Same for the mail reminder role list.
            modelBuilder.Entity<WorkTimeConfigurationOpenedWorkTimesMailReminderRole>()
            .HasKey(e => new
            {
                e.ConfigurationId,
                e.RoleId
            });

            // A role can be listed once per schedule option and Area, so the same role may appear
            // under several areas.
            modelBuilder.Entity<ScheduleOptionRole>()
           .HasKey(e => new
           {
               e.ScheduleOptionId,
               e.ApplicationRoleId,
               e.Area
           });

            // A schedule option with role rows cannot be deleted.
            modelBuilder.Entity<ScheduleOptionRole>().HasOne(u => u.ScheduleOption).WithMany(u => u.Roles)
               .OnDelete(DeleteBehavior.Restrict);

            modelBuilder.Entity<ScheduleOptionForwardRole>(entity =>
            {
                // A role is listed once per forward option.
                entity.HasKey(e => new
                {
                    e.ApplicationRoleId,
                    e.ScheduleOptionForwardId
                });
                // The foreign key is not named here, so EF finds it by convention.
                entity.HasOne(e => e.ScheduleOptionForward)
                .WithMany(e => e.Roles);
            });

            // An application with cancel roles cannot be deleted until they are removed.
            modelBuilder.Entity<CancelApplicationRole>()
                .HasOne(c => c.Application)
                .WithMany(a => a.CancelApplicationRoles)
                .HasForeignKey(c => c.ApplicationId)
                .OnDelete(DeleteBehavior.Restrict);

            // One notification content per company and Type; saving a second one for the same pair
            // fails.
            modelBuilder.Entity<EventNotificationContent>().HasKey(x => new
            {
                x.CompanyId,
                x.Type
            });

            modelBuilder.Entity<ApplicationPrint>(entity => {
                entity.HasKey(e => e.Id);
                entity.HasOne(e => e.Application)
                    .WithMany(e => e.ApplicationPrints)
                    .HasForeignKey(e => e.ApplicationId);

                // Bez SetValueComparer EF porównuje List<int> przez referencję i widzi
                // "stara instancja != nowa instancja" → oznacza encję jako Modified mimo
                // że zawartość jest identyczna. Efekt: UPDATE na każdym SaveChangesAsync().
                entity.Property(e => e.RoleIds)
                    .HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
                // GroupIds uses the same converter and comparer as RoleIds, for the same reason.
                entity.Property(e => e.GroupIds)
                    .HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
            });

            modelBuilder.Entity<ApplicationPrintTerm>(entity =>
            {
                entity.HasKey(e => e.Id);
                // Each accepted term row belongs to a user application through UserApplicationId.
                entity.HasOne(e => e.UserApplication)
                    .WithMany(e => e.TermsAcceptedContents)
                    .HasForeignKey(e => e.UserApplicationId);

                // Ten sam problem co przy ApplicationPrint — bez ValueComparer EF widzi List<int> jako nowy obiekt
                // przy każdym SaveChangesAsync() i emituje zbędne UPDATE.
                entity.Property(e => e.RoleIds)
                    .HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
                // GroupIds is converted and compared like RoleIds.
                entity.Property(e => e.GroupIds)
                    .HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
            });

            // Every relationship in this block uses Restrict, so a news item can be deleted only
            // after its attachments, image, comments, access lists and personalizations are
            // removed.
            modelBuilder.Entity<News>(entity => {
                entity.HasKey(e => e.Id);
                entity.HasMany(e => e.Attachments)
                    .WithOne(a => a.News)
                    .HasForeignKey(a => a.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                // One-to-one with the foreign key on NewsImage.NewsId, so a news item has at most
                // one image.
                entity.HasOne(e => e.Image)
                    .WithOne(e => e.News)
                    .HasForeignKey<NewsImage>(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                entity.HasMany(e => e.Comments)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                entity.HasMany(e => e.AccessGroups)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                entity.HasMany(e => e.AccessRoles)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                entity.HasMany(e => e.AccessUsers)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
                entity.HasMany(e => e.UserPersonalizations)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity<NewsUserPersonalization>(entity =>
            {
                // One personalization row per user per news item.
                entity.HasKey(e => new { e.NewsId, e.UserId });
                entity.HasIndex(e => e.NewsId);
                // 450 is the length EF's SQL Server provider gives string key columns, including
                // the Identity user Id, so this foreign key column matches it.
                entity.Property(e => e.UserId).HasMaxLength(450);

                // The same relationship as in the News block, seen from this side; both say
                // Restrict.
                entity.HasOne(e => e.News)
                    .WithMany(e => e.UserPersonalizations)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);

                // No collection on the user side; NoAction stops deleting a user who still has
                // personalizations.
                entity.HasOne(e => e.User)
                    .WithMany()
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.NoAction);
            });

            modelBuilder.Entity<NewsLinkClick>(entity =>
            {
                // The key allows one row per company, news item and user, so repeated clicks by
                // one user cannot add rows.
                entity.HasKey(e => new { e.CompanyId, e.NewsId, e.UserId });
                // Indexes for reading clicks per news item and, on the next line, per user within
                // a company.
                entity.HasIndex(e => new { e.CompanyId, e.NewsId });
                entity.HasIndex(e => new { e.CompanyId, e.UserId });
                entity.Property(e => e.UserId).HasMaxLength(450);

                // Clicks block deleting the news item they refer to.
                entity.HasOne(e => e.News)
                    .WithMany()
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Restrict);

                // And they block deleting the user.
                entity.HasOne(e => e.User)
                    .WithMany()
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.NoAction);
            });

            modelBuilder.Entity<NewsWatched>(entity => {
                // One watched row per news item and user; both relationships use NoAction, so
                // neither side can be deleted while such a row exists.
                entity.HasKey(e => new { e.NewsId, e.UserId });
                entity.HasOne(e => e.News)
                    .WithMany(e => e.Watched)
                    .HasForeignKey(f => f.NewsId)
                    .OnDelete(DeleteBehavior.NoAction);
                entity.HasOne(e => e.User)
                    .WithMany(e => e.NewsWatched)
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.NoAction);
            });

            // Only the additional field values use NoAction and every other link here uses
            // Restrict; in both cases the database does not cascade from a resource.
            modelBuilder.Entity<Resource>(entity =>
            {
                entity.HasOne(e => e.Type)
                    .WithMany(x => x.Resources)
                    .HasForeignKey(e => e.TypeId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasOne(e => e.Company)
                    .WithMany(e => e.Resources)
                    .HasForeignKey(e => e.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasMany(e => e.AdditionalResourceFieldValues)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.NoAction);

                entity.HasMany(e => e.Transfers)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasMany(e => e.Images)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Restrict);

                // Many-to-many through the join table SkippedApplicationResourceOperations with
                // ApplicationId and ResourceId columns; the first lambda configures the
                // application side, the second the resource side, and both use Restrict, so
                // neither end can be deleted while a join row links them.
                entity.HasMany(e => e.SkipApplications)
                    .WithMany(e => e.ResourcesSkippingApplicationRequirement)
                    .UsingEntity<Dictionary<string, object>>(
                        r => r.HasOne<Domain.Application>().WithMany().HasForeignKey("ApplicationId").OnDelete(DeleteBehavior.Restrict),
                        l => l.HasOne<Resource>().WithMany().HasForeignKey("ResourceId").OnDelete(DeleteBehavior.Restrict),
                        j => j.ToTable("SkippedApplicationResourceOperations")
                    );

                // Resources without a UniquePhysicalId are left out, so only non-null values must
                // be unique.
                entity
                    .HasIndex(m => m.UniquePhysicalId)
                    .IsUnique()
                    .HasFilter("[UniquePhysicalId] IS NOT NULL");
            });


            modelBuilder.Entity<ResourceType>(entity =>
            {
                // A company with resource types cannot be deleted.
                entity.HasOne(e => e.Company)
                    .WithMany(e => e.ResourceTypes)
                    .HasForeignKey(f => f.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                // A type's additional fields block deleting the type.
                entity.HasMany(e => e.AdditionalResourceFields)
                    .WithOne(x => x.ResourceType)
                    .HasForeignKey(f => f.ResourceTypeId)
                    .OnDelete(DeleteBehavior.NoAction);

                // A type name can be used once per company; another company may reuse it.
                entity.HasIndex(e => new { Name = e.Name, CompanyId = e.CompanyId }).IsUnique();

                // Backing field column "LockPasswordHash" is nullable in DB
                entity.Property<string?>("_lockPasswordHash")
                    .HasField("_lockPasswordHash")
                    .UsePropertyAccessMode(PropertyAccessMode.Field)
                    .HasColumnName("LockPasswordHash")
                    .IsRequired(false);
            });

            modelBuilder.Entity<ResourceGroup>(entity =>
            {
                // Not unique: resource group names may repeat within a company.
                entity.HasIndex(e => new { Name = e.Name, CompanyId = e.CompanyId });
            });

            modelBuilder.Entity<UserResource>(entity =>
            {
                // Same relationship as Resource.Transfers, seen from here.
                entity.HasOne(e => e.Resource)
                    .WithMany(e => e.Transfers)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Restrict);

                // Transferor and owner have no delete behavior set, so EF's default applies to
                // them.
                entity.HasOne(e => e.Transferor)
                    .WithMany(e => e.TransferredResources)
                    .HasForeignKey(f => f.TransferorId);

                entity.HasOne(e => e.Owner)
                    .WithMany(e => e.OwnedResources)
                    .HasForeignKey(f => f.OwnerId);
            });

            modelBuilder.Entity<ResourceLog>(entity =>
            {
                entity.HasKey(e => e.Id);

                // A company with resource logs cannot be deleted.
                entity.HasOne(e => e.Company)
                    .WithMany(e => e.ResourceLogs)
                    .HasForeignKey(f => f.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                // Creator, transferor and owner links use EF's default delete behavior.
                entity.HasOne(e => e.Creator)
                    .WithMany(e => e.CreatorLogs)
                    .HasForeignKey(f => f.CreatorId);

                entity.HasOne(e => e.Transferor)
                    .WithMany(e => e.TransferorLogs)
                    .HasForeignKey(f => f.TransferorId);

                entity.HasOne(e => e.Owner)
                    .WithMany(e => e.OwnerLogs)
                    .HasForeignKey(f => f.OwnerId);
            });

            modelBuilder.Entity<Country>(entity =>
            {
                // Many-to-many stored in the join table AdditionalCountryCurrencies; EF's default
                // cascades on join rows, so deleting a country or a currency removes its rows
                // there.
                entity.HasMany(e => e.AdditionalCurrencies)
                    .WithMany(e => e.AdditionalCountryCurrencies)
                    .UsingEntity(e => e.ToTable("AdditionalCountryCurrencies"));
            });

            modelBuilder.Entity<UserApplicationOvertimeCollect>(entity =>
           {
               // One collect row per overtime balance application and collecting application.
               entity.HasKey(e => new
               {
                   e.UserApplicationOvertimeBalanceId,
                   e.CollectingUserApplicationId
               });

               // Restrict on both sides: neither application can be deleted while a collect row
               // refers to it.
               entity.HasOne(e => e.UserApplicationOvertimeBalance)
                   .WithMany(b => b.Collects)
                   .HasForeignKey(e => e.UserApplicationOvertimeBalanceId)
                   .OnDelete(DeleteBehavior.Restrict);

               entity.HasOne(e => e.CollectingUserApplication)
                   .WithMany(a => a.UserApplicationOvertimeCollects)
                   .HasForeignKey(e => e.CollectingUserApplicationId)
                   .OnDelete(DeleteBehavior.Restrict);
           });

            modelBuilder.Entity<Loan>(entity =>
            {
                // The loan's key is its UserApplicationId, so an application has at most one loan
                // and a loan cannot exist without one.
                entity.HasKey(e => e.UserApplicationId);

                entity.HasOne(e => e.UserApplication)
                    .WithOne(e => e.Loan)
                    .HasForeignKey<Loan>(e => e.UserApplicationId);

                // Deleting a loan deletes its installments.
                entity.HasMany(e => e.Installments)
                    .WithOne(e => e.Loan)
                    .HasForeignKey(e => e.LoanId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Precision 15 and scale 2 allow 13 digits before the decimal point and 2 after,
                // so the largest amount is 9999999999999.99 and a third decimal place cannot be
                // kept.
                entity.Property(x => x.RequestedAmount).HasPrecision(15, 2);
                entity.Property(x => x.CommitteeRecommendedAmount).HasPrecision(15, 2);
                entity.Property(x => x.TotalAmount).HasPrecision(15, 2);
                entity.Property(x => x.PaymentAmount).HasPrecision(15, 2);
                entity.Property(x => x.MinimalIncome).HasPrecision(15, 2);
                entity.Property(x => x.MaximumIncome).HasPrecision(15, 2);

                // EF reads and writes the installments through the backing field, and every query
                // for loans loads them unless IgnoreAutoIncludes is used.
                entity.Navigation(l => l.Installments)
                    .UsePropertyAccessMode(PropertyAccessMode.Field)
                    .AutoInclude(true);
            });

            modelBuilder.Entity<Installment>(entity =>
            {
                // Installment amounts use the same 15,2 precision as the loan.
                entity.Property(x => x.Amount).HasPrecision(15, 2);
                entity.Property(x => x.PayedAmount).HasPrecision(15, 2);
            });

            // One-to-one with the foreign key on CalendarConfiguration.CompanyId, so a company has
            // at most one calendar configuration.
            modelBuilder.Entity<Company>()
               .HasOne(s => s.CalendarConfiguration)
               .WithOne(ad => ad.Company)
               .HasForeignKey<CalendarConfiguration>(ad => ad.CompanyId);

            modelBuilder.Entity<UserApplicationOvertimeExportConfiguration>(entity =>
            {
                entity.HasKey(e => e.Id);
                // A company may have several export configurations.
                entity.HasOne(e => e.Company)
                    .WithMany(e => e.UserApplicationOvertimeExportConfigurations)
                    .HasForeignKey(e => e.CompanyId);
            });

            // One-to-one with the foreign key on the export configuration's HrComponentModelId, so
            // a model has at most one.
            modelBuilder.Entity<HrComponentModel>()
            .HasOne(s => s.ExportConfiguration)
            .WithOne(ad => ad.HrComponentModel)
            .HasForeignKey<Domain.Helpers.HrComponentModelExportConfiguration>(ad => ad.HrComponentModelId);

            // ---------- Broker ----------
            modelBuilder.Entity<Domain.Broker.BrokerClient>(entity =>
            {
                // Broker clients are keyed by ClientId.
                entity.HasKey(e => e.ClientId);
            });

            modelBuilder.Entity<Domain.Broker.BrokerNews>(entity =>
            {
                entity.HasKey(e => e.Id);
                // Ids are never generated by the database; the caller must set Id before
                // inserting, and inserting an Id that already exists fails.
                entity.Property(e => e.Id).ValueGeneratedNever();
            });

            modelBuilder.Entity<Domain.Broker.BrokerUserRecipient>(entity =>
            {
                // A user is a recipient once per client.
                entity.HasKey(p => new { p.ClientId, p.UserId });
            });

            modelBuilder.Entity<Domain.Broker.BrokerUserInbox>(entity =>
            {
                // An inbox entry exists once per client, user and broker news item.
                entity.HasKey(p => new { p.ClientId, p.UserId, p.BrokerNewsId });
            });

            modelBuilder.Entity<Domain.Broker.NodeMessage>(entity =>
            {
                entity.HasKey(p => p.Id);
            });

            modelBuilder.Entity<Domain.Broker.AdditionalBrokerEmailRecipients>(entity =>
            {
                // The key is ClientId alone, so each client has at most one row here even though
                // the client side is a collection.
                entity.HasKey(p => new { p.ClientId });

                entity
                    .HasOne(e => e.Client)
                    .WithMany(e => e.AdditionalEmailRecipients)
                    .HasForeignKey(e => e.ClientId);
            });

            modelBuilder.Entity<CompanyRcpColor>(entity =>
            {
                // One color per company and Type.
                entity.HasKey(p => new { p.CompanyId, p.Type });
            });
            
            modelBuilder.Entity<Domain.MedicalExams.MedicalExam>(entity =>
            {
                // Keyed by HrComponentUserValueForeignId and CompanyId, so the same foreign id can
                // occur in different companies.
                entity.HasKey(x => new { x.HrComponentUserValueForeignId , x.CompanyId});
                // Not generated by the database, so it must be set before insert.
                entity.Property(x => x.HrComponentUserValueForeignId).ValueGeneratedNever();
            });

            modelBuilder.Entity<Domain.MedicalExams.MedicalExamTab>(entity =>
            {
                entity.HasKey(x => x.Id);

                // The composite foreign key pairs in order with the principal key: MedicalExamId
                // with HrComponentUserValueForeignId and CompanyId with CompanyId. Deleting an
                // exam deletes its tabs, and through the cascade below their rows.
                entity.HasOne(x => x.MedicalExam)
                      .WithMany(x => x.Tabs)
                      .HasForeignKey(x => new { x.MedicalExamId, x.CompanyId })
                      .HasPrincipalKey(x => new { x.HrComponentUserValueForeignId, x.CompanyId })
                      .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<Domain.MedicalExams.MedicalExamRow>(entity =>
            {
                entity.HasKey(x => x.Id);

                // TPH — dzieci nie mają własnego klucza, jest jeden klucz w parencie
                // Cascade delete — usunięcie całego builda (przez tab) kasuje wszystkie wiersze
                entity.HasOne(x => x.MedicalExamTab)
                      .WithMany(x => x.Rows)
                      .HasForeignKey(x => x.MedicalExamTabId)
                      .OnDelete(DeleteBehavior.Cascade);

                // Discriminator dla TPH — kolumna ExamRowType z wartościami 0 i 1
                entity.HasDiscriminator<int>("ExamRowType")
                      .HasValue<Domain.MedicalExams.MedicalExamMainRow>(0)
                      .HasValue<Domain.MedicalExams.MedicalExamCommonRow>(1);
            });

            modelBuilder.Entity<CompanyRcpGenerationRole>(entity =>
            {
                // A role is listed once per company.
                entity.HasKey(e => new { e.CompanyId, e.RoleId });

                // Deleting a company removes its RCP generation role rows.
                entity
                    .HasOne(e => e.Company)
                    .WithMany(c => c.RcpGenerationRoles)
                    .HasForeignKey(e => e.CompanyId)
                    .OnDelete(DeleteBehavior.Cascade);

                // A role still listed for a company cannot be deleted; there is no collection on
                // the role side.
                entity
                    .HasOne(e => e.Role)
                    .WithMany()
                    .HasForeignKey(e => e.RoleId)
                    .OnDelete(DeleteBehavior.Restrict);
            });


            modelBuilder.Entity<Domain.ApplicationBonusConfiguration>(entity =>
            {
                // Keyed by ApplicationId, so an application has at most one bonus configuration.
                entity.HasKey(e => e.ApplicationId);

                // Relacja 1:1 z Application — bonusy to opcja dodatkowa per wniosek.
                entity.HasOne(e => e.Application)
                    .WithOne(e => e.BonusConfiguration)
                    .HasForeignKey<Domain.ApplicationBonusConfiguration>(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Dwie complex properties typu HrComponentElementParent.
                if (Database.IsInMemory()) {
                    // On InMemory these elements are neither stored nor loaded.
                    entity.Ignore(e => e.MaxEngagementHrElement);
                    entity.Ignore(e => e.AcceptedBonusAmountHrElement);
                } else {
                    // Both complex properties are stored as columns of this table, each set under
                    // its own property name, and neither may be null on save.
                    entity.ComplexProperty(e => e.MaxEngagementHrElement).IsRequired();
                    entity.ComplexProperty(e => e.AcceptedBonusAmountHrElement).IsRequired();
                }
            });

            modelBuilder.Entity<Domain.ApplicationDecisionUserDataPreview>(entity =>
            {
                // Deleting an application deletes its decision data previews.
                entity.HasOne(e => e.Application)
                    .WithMany(e => e.DecisionUserDataPreviews)
                    .HasForeignKey(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                if (Database.IsInMemory()) {
                    // On InMemory the component is neither stored nor loaded.
                    entity.Ignore(e => e.HrComponent);
                } else {
                    // HrComponent is stored as columns of this table and must not be null on save.
                    entity.ComplexProperty(e => e.HrComponent).IsRequired();
                }
            });

            modelBuilder.Entity<Domain.BonusWorkflow.BonusWorkflowData>(entity =>
            {
                // Keyed by UserApplicationId, so a user application has at most one bonus
                // workflow.
                entity.HasKey(e => e.UserApplicationId);

                // Deleting a user application deletes its workflow data, and the cascades below
                // then delete its lines, their attachments and its history.
                entity.HasOne(e => e.UserApplication)
                    .WithOne(e => e.BonusWorkflowData)
                    .HasForeignKey<Domain.BonusWorkflow.BonusWorkflowData>(e => e.UserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<Domain.BonusWorkflow.BonusWorkflowLine>(entity =>
            {
                entity.HasKey(e => e.Id);

                // The foreign key name joins the navigation name with the principal key
                // UserApplicationId.
                entity.HasOne(e => e.BonusWorkflowData)
                    .WithMany(e => e.Lines)
                    .HasForeignKey(e => e.BonusWorkflowDataUserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Pracownik może zniknąć z firmy — nie kasujemy wierszy historycznych.
                entity.HasOne(e => e.Employee)
                    .WithMany()
                    .HasForeignKey(e => e.EmployeeId)
                    .OnDelete(DeleteBehavior.NoAction);

                // 450 matches the user Id key length, so the foreign key column fits.
                entity.Property(e => e.EmployeeId).HasMaxLength(450);

                // Precision 8 and scale 4 allow four digits before the point and four after, so
                // the largest percent is 9999.9999 and 12.5 is stored as 12.5000.
                entity.Property(e => e.EngagementBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.FirstLevelBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.SecondLevelBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.BoardBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.FinalBonusPercent).HasPrecision(8, 4);

                // Deleting a line deletes its attachments.
                entity.HasMany(e => e.Attachments)
                    .WithOne(a => a.BonusWorkflowLine)
                    .HasForeignKey(a => a.BonusWorkflowLineId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<Domain.BonusWorkflow.BonusWorkflowLineAttachment>(entity =>
            {
                entity.HasKey(e => e.Id);

                // NoAction: a user who created attachments cannot be deleted while they exist.
                entity.HasOne(e => e.CreatedByUser)
                    .WithMany()
                    .HasForeignKey(e => e.CreatedByUserId)
                    .OnDelete(DeleteBehavior.NoAction);
            });

            modelBuilder.Entity<Domain.BonusWorkflow.BonusWorkflowHistory>(entity =>
            {
                entity.HasKey(e => e.Id);

                // History entries are deleted with their workflow data.
                entity.HasOne(e => e.BonusWorkflowData)
                    .WithMany(e => e.History)
                    .HasForeignKey(e => e.BonusWorkflowDataUserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // NoAction keeps history rows tied to the user who performed them, so such a user
                // cannot be deleted.
                entity.HasOne(e => e.PerformedByUser)
                    .WithMany()
                    .HasForeignKey(e => e.PerformedByUserId)
                    .OnDelete(DeleteBehavior.NoAction);

                entity.Property(e => e.PerformedByUserId).HasMaxLength(450);
            });

            modelBuilder.Entity<Domain.UserApplications.UserApplicationAcceptedBonusData>(entity =>
            {
                // The one-to-one relationship below makes EF put a unique index on
                // UserApplicationId alone, so each application still has at most one row despite
                // UserId being in the key.
                entity.HasKey(e => new { e.UserApplicationId, e.UserId });

                entity.HasOne(e => e.UserApplication)
                    .WithOne(e => e.AcceptedBonus)
                    .HasForeignKey<Domain.UserApplications.UserApplicationAcceptedBonusData>(e => e.UserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // UserId here allows 512 characters.
                entity.Property(e => e.UserId).HasMaxLength(512);
                // Bonus uses the same 8,4 precision as the workflow percents.
                entity.Property(e => e.Bonus).HasPrecision(8, 4);

                if (Database.IsInMemory()) {
                    // On InMemory the component is neither stored nor loaded.
                    entity.Ignore(e => e.HrComponent);
                } else {
                    // HrComponent is stored as columns of this table and required on save.
                    entity.ComplexProperty(e => e.HrComponent).IsRequired();
                }
            });

            // PushDeviceToken
            modelBuilder.Entity<Domain.PushDeviceToken>(entity =>
            {
                // Tokens are required and limited to 1024 characters; with the unique index below,
                // a token can be stored once across all users.
                entity.Property(x => x.Token).HasMaxLength(1024).IsRequired();
                // Unikalny index na Token.
                entity.HasIndex(x => x.Token).IsUnique();
                // Composite index for reading a user's tokens by InvalidatedAtUtc.
                entity.HasIndex(x => new { x.UserId, x.InvalidatedAtUtc });
                // Index for queries by last-seen time.
                entity.HasIndex(x => x.LastSeenAtUtc);
            });

            // Runs last and only for the Npgsql provider, so whatever PostgreSql.AdjustModel sets
            // takes precedence over the configuration above; index filters written above in SQL
            // Server bracket syntax stay as written unless it changes them.
            if (Database.IsNpgsql())
                PostgreSql.AdjustModel(modelBuilder);
        }   
    }
}
