/*
 * Maps a set of domain entities to the relational model by adding unique indexes, relationships
 * with explicit delete behaviours, table-per-hierarchy discriminators and a value conversion. Each
 * private method takes the builder for one entity type and changes only that entity's mapping. The
 * methods share no state except the context's Database facade. Two of them read it to leave
 * complex properties out when the in-memory provider is active.
 */
using System;
using Application.Abstractions;
using Domain;
using Domain.ApplicationModel;
using Domain.Broker;
using Domain.ComplexTypes;
using Domain.MedicalExams;
using Domain.UserApplications;
using Domain.Overtimes;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ApplicationRole = Domain.ApplicationRole;

namespace Persistence.Database;

/// <inheritdoc cref="AppDbContext"/>
public partial class AppDbContext : IdentityDbContext<ApplicationUser>, IAppDbContext
{
    private void ConfigureApplicationUser(EntityTypeBuilder<ApplicationUser> entity)
    {
        entity.HasIndex(e => e.DomainUser).IsUnique();
        entity.HasIndex(e => e.NormalizedUserName).IsUnique();
        entity.HasMany(e => e.NewsComments)
            .WithOne(e => e.User)
            .HasForeignKey(e => e.UserId)
            .OnDelete(DeleteBehavior.Cascade);
    }

    private void ConfigureGroup(EntityTypeBuilder<Group> entity)
    {
        // CompanyId and ForeignId are named as strings, so they resolve as properties by name. The
        // filter applies uniqueness only to rows with a ForeignId, so any number of groups in one
        // company may have none.
        entity.HasIndex("CompanyId", "ForeignId")
            .IsUnique()
            .HasFilter("[ForeignId] IS NOT NULL");

        // UInt128 is stored as its decimal text. The length 39 matches the digit count of
        // UInt128.MaxValue. Reading a stored value that is not a valid unsigned number makes
        // UInt128.Parse throw.
        entity.Property(e => e.ForeignId)
            .HasConversion(
                v => v.ToString(),
                v => UInt128.Parse(v))
            .HasMaxLength(39);
    }

    private void ConfigureCompany(EntityTypeBuilder<Company> entity)
    {
        entity.HasIndex(c => c.Name).IsUnique();
        entity.HasIndex(c => c.Shortcut).IsUnique();

        // With the in-memory provider the complex property is ignored rather than mapped. Such a
        // context then never stores or loads RcpWarningConfiguration.
        if (!Database.IsInMemory())
        {
            entity.ComplexProperty(x => x.RcpWarningConfiguration).IsRequired();
        }
        else
        {
            entity.Ignore(x => x.RcpWarningConfiguration);
        }
    }

    private void ConfigureWorkTimeConfiguration(EntityTypeBuilder<WorkTimeConfiguration> entity)
    {
        entity.HasIndex(c => c.CompanyId).IsUnique();
    }

    private void ConfigureApplicationUserDeputyGroup(EntityTypeBuilder<ApplicationUserDeputyGroup> entity)
    {
        // The composite key allows each deputy and group pair at most once.
        entity.HasKey(e => new { e.ApplicationUserDeputyId, e.GroupId });

        entity.HasOne(e => e.Deputy).WithMany(d => d.Groups).HasForeignKey(e => e.ApplicationUserDeputyId)
            .OnDelete(DeleteBehavior.Cascade);

        entity.HasOne(e => e.Group).WithMany().HasForeignKey(e => e.GroupId)
            .OnDelete(DeleteBehavior.Cascade);
    }

    private void ConfigureUserApplicationDeputyGroup(EntityTypeBuilder<UserApplicationDeputyGroup> entity)
    {
        entity.HasKey(e => new { e.UserApplicationId, e.GroupId });

        entity.HasOne(e => e.UserApplication).WithMany(u => u.DeputyGroups).HasForeignKey(e => e.UserApplicationId)
            .OnDelete(DeleteBehavior.Cascade);

        // Unlike the deputy side, deleting a Group does not cascade here. The database keeps the
        // foreign key with no action, so the rows linking applications to that group must be
        // removed first.
        entity.HasOne(e => e.Group).WithMany().HasForeignKey(e => e.GroupId)
            .OnDelete(DeleteBehavior.NoAction);
    }

    private void ConfigureUserForeignId(EntityTypeBuilder<UserForeignId> entity)
    {
        // The uniqueness is per company: the same ForeignId may recur across companies but not
        // within one.
        entity.HasIndex(nameof(UserForeignId.ForeignId), "CompanyId").IsUnique();
    }

    private void ConfigureHrComponentModel(EntityTypeBuilder<HrComponentModel> entity)
    {
        entity.HasIndex("CompanyId", "ElementId").IsUnique();
        // No foreign key is named here. The unique index set up for HrComponentContact on
        // HrComponentModelId keeps the link at one contact per model.
        entity.HasOne(c => c.HrComponentContact).WithOne(c => c.HrComponentModel).OnDelete(DeleteBehavior.Cascade);

        // Both types share one table. The ComponentSpecificationType column holds "base" or
        // "virtual" to tell EF which type to build for each row.
        entity.HasDiscriminator<string>("ComponentSpecificationType")
            .HasValue<HrComponentModel>("base")
            .HasValue<HrComponentVirtualModel>("virtual");
    }

    /// <summary>
    /// Virtual models point to a base model. Deleting a base model that still has virtual models is
    /// not cascaded by the database.
    /// </summary>
    private void ConfigureHrComponentVirtualModel(EntityTypeBuilder<HrComponentVirtualModel> entity) =>
        entity.HasOne(e => e.Base)
            .WithMany(e => e.VirtualModels)
            .HasForeignKey(x => x.BaseId)
            .OnDelete(DeleteBehavior.NoAction);

    /// <summary>
    /// Values use the same table-per-hierarchy scheme as the models, with their own discriminator
    /// column.
    /// </summary>
    private void ConfigureHrComponentUserValue(EntityTypeBuilder<HrComponentUserValue> entity) =>
        entity.HasDiscriminator<string>("UserValueSpecificationType")
            .HasValue<HrComponentUserValue>("base")
            .HasValue<HrComponentUserVirtualValue>("virtual");

    private void ConfigureHrComponentUserVirtualValue(EntityTypeBuilder<HrComponentUserVirtualValue> entity) =>
        entity.HasOne(e => e.BaseValue)
            .WithMany(e => e.VirtualValues)
            .HasForeignKey(x => x.BaseValueId)
            .OnDelete(DeleteBehavior.ClientCascade);

    private void ConfigureHrComponentContact(EntityTypeBuilder<HrComponentContact> entity)
    {
        entity.HasIndex(nameof(Domain.HrComponentContact.HrComponentModelId)).IsUnique();
    }

    private void ConfigureHrComponentDictionary(EntityTypeBuilder<HrComponentDictionary> entity)
    {
        entity.HasMany(c => c.Values)
            .WithOne(c => c.HrComponentDictionary)
            .OnDelete(DeleteBehavior.Cascade);
    }

    private void ConfigureUserPhoto(EntityTypeBuilder<UserPhoto> entity)
    {
        entity.HasIndex(c => c.ApplicationUserId).IsUnique();
    }

    private void ConfigureHrComponentUser(EntityTypeBuilder<HrComponentUser> entity)
    {
        entity.HasMany(c => c.Values)
            .WithOne(c => c.HrComponentUser)
            .OnDelete(DeleteBehavior.Cascade);
    }

    private void ConfigureApplicationRole(EntityTypeBuilder<ApplicationRole> entity)
    {
        // The database does not cascade this link either. Only tracked rows are removed with the
        // role.
        entity.HasMany(e => e.ApplicationOnlyInitialAcceptation)
            .WithOne(e => e.Role)
            .HasForeignKey(e => e.RoleId)
            .OnDelete(DeleteBehavior.ClientCascade);
    }

    private void ConfigureApplication(EntityTypeBuilder<Domain.Application> entity)
    {
        entity.HasMany(x => x.ApplicationMultipleCreateConfigurations)
            .WithOne(x => x.ApplicationRef)
            .HasForeignKey(x => x.ApplicationRefId);

        // Restrict blocks deleting an Application while configurations still list it in this role.
        entity.HasMany(x => x.ApplicationMultipleCreateConfigurationsParents)
            .WithOne(x => x.Application)
            .HasForeignKey(x => x.ApplicationId)
            .OnDelete(DeleteBehavior.Restrict);

        entity.HasMany(e => e.OnlyInitialAcceptationRoles)
            .WithOne(e => e.Application)
            .HasForeignKey(a => a.ApplicationId)
            .OnDelete(DeleteBehavior.ClientCascade);

        entity.HasMany(e => e.RoleCreationPermits)
            .WithOne(e => e.Application)
            .HasForeignKey(a => a.ApplicationId)
            .OnDelete(DeleteBehavior.ClientCascade);

        entity.HasMany(e => e.RoleCreationRestrictions)
            .WithOne(e => e.Application)
            .HasForeignKey(a => a.ApplicationId)
            .OnDelete(DeleteBehavior.ClientCascade);

        // Same in-memory rule as for Company: BenefitRoles is mapped only for relational
        // providers.
        if (!Database.IsInMemory())
        {
            entity.ComplexProperty(x => x.BenefitRoles).IsRequired();
        }
        else
        {
            entity.Ignore(x => x.BenefitRoles);
        }
    }
}
