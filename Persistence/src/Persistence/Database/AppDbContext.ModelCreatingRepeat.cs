/*
 * Configures the Entity Framework Core model for an Identity-based context that also stores an
 * injected mediator. OnModelCreating runs the Identity base setup first, then adds fluent
 * configuration entity by entity: keys (many of them composite or shared with a parent),
 * relationships with explicit delete behaviour, decimal precision, complex properties, a row-type
 * discriminator and a named integer sequence. The delete rules chain: removing a loan, medical
 * exam or bonus workflow cascades down to its children, while Restrict stops users, roles,
 * companies and balances from being removed while rows still point at them.
 */
using System.Linq.Expressions;
using System.Text.Json;
using Application.Abstractions;
using ChustaSoft.Tools.SecureConfig.Abstractions;
using Domain;
using Domain.ApplicationChanges;
using Domain.Broker;
using Domain.Broker.Abstractions;
using Domain.BonusWorkflow;
using Domain.ChamberRegisters;
using Domain.ComplexTypes;
using Domain.EmailHistory;
using Domain.Enums;
using Domain.GenericStatistics;
using Domain.Interfaces;
using Domain.MedicalExams;
using Domain.NotificationPrompts;
using Domain.Overtimes;
using MediatR;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using File = Domain.File;
using FileSignature = Domain.Files.FileSignature;
using NotadatekPreview = Domain.Broker.NotadatekPreview;
using ResourceLog = Domain.ResourceLog;
using ResourceLogHistory = Domain.Broker.ResourceLogHistory;

namespace Persistence.Database
{
    public partial class AppDbContext : IdentityDbContext<ApplicationUser>, IAppDbContext
    {
        /// <summary>
        /// Assigned once in the constructor and not read anywhere in this method.
        /// </summary>
        private readonly IMediator _mediator;

        public AppDbContext(DbContextOptions<AppDbContext> options, IMediator mediator)
            : base(options)
        {
            _mediator = mediator;
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Must run first so the Identity user, role and claim tables exist before the code
            // below points relationships at users and roles.
            base.OnModelCreating(builder);

            // Declares an int database sequence so migrations create it; this method binds it to
            // no column.
            builder.HasSequence<int>("CompanyUniqueNumberSequence");

            builder.Entity<ResourceLog>(entity =>
            {
                entity.HasKey(e => e.Id);

                // Restrict makes deleting a company fail while resource logs still reference it.
                // The three user links below keep EF's default behaviour, which depends on whether
                // each foreign key is nullable.
                entity
                    .HasOne(e => e.Company)
                    .WithMany(e => e.ResourceLogs)
                    .HasForeignKey(f => f.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity
                    .HasOne(e => e.Creator)
                    .WithMany(e => e.CreatorLogs)
                    .HasForeignKey(f => f.CreatorId);

                entity
                    .HasOne(e => e.Transferor)
                    .WithMany(e => e.TransferorLogs)
                    .HasForeignKey(f => f.TransferorId);

                entity
                    .HasOne(e => e.Owner)
                    .WithMany(e => e.OwnerLogs)
                    .HasForeignKey(f => f.OwnerId);
            });

            builder.Entity<Country>(entity =>
            {
                // Skip navigations on both sides; EF builds the hidden join entity, and its
                // composite key of the two foreign keys stops a currency being linked to the same
                // country twice.
                entity.HasMany(e => e.AdditionalCurrencies)
                    .WithMany(e => e.AdditionalCountryCurrencies)
                    .UsingEntity(e => e.ToTable("AdditionalCountryCurrencies"));
            });

            builder.Entity<UserApplicationOvertimeCollect>(entity =>
            {
                // The composite key lets each collecting application draw on a given balance only
                // once; inserting the same pair again violates the key.
                entity.HasKey(e => new { e.UserApplicationOvertimeBalanceId, e.CollectingUserApplicationId });

                entity.HasOne(e => e.UserApplicationOvertimeBalance)
                    .WithMany(b => b.Collects)
                    .HasForeignKey(e => e.UserApplicationOvertimeBalanceId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasOne(e => e.CollectingUserApplication)
                    .WithMany(a => a.UserApplicationOvertimeCollects)
                    .HasForeignKey(e => e.CollectingUserApplicationId)
                    .OnDelete(DeleteBehavior.Restrict);
            });


            builder.Entity<Loan>(entity =>
            {
                // The key is also the foreign key to the user application, so each application has
                // at most one loan.
                entity.HasKey(e => e.UserApplicationId);

                entity.HasOne(e => e.UserApplication)
                      .WithOne(e => e.Loan)
                      .HasForeignKey<Loan>(e => e.UserApplicationId);

                // Deleting a loan removes its installments in the same operation.
                entity.HasMany(e => e.Installments)
                      .WithOne(e => e.Loan)
                      .HasForeignKey(e => e.LoanId)
                      .OnDelete(DeleteBehavior.Cascade);

                // Precision 15 with scale 2 allows 13 integer digits, so the largest value is
                // 9,999,999,999,999.99.
                entity.Property(x => x.RequestedAmount).HasPrecision(15, 2);
                entity.Property(x => x.CommitteeRecommendedAmount).HasPrecision(15, 2);
                entity.Property(x => x.TotalAmount).HasPrecision(15, 2);
                entity.Property(x => x.PaymentAmount).HasPrecision(15, 2);
                entity.Property(x => x.MinimalIncome).HasPrecision(15, 2);
                entity.Property(x => x.MaximumIncome).HasPrecision(15, 2);

                // Installments load with every Loan query unless auto-includes are switched off.
                // EF reads and writes them through the property accessors rather than a backing
                // field.
                entity.Navigation(l => l.Installments)
                      .UsePropertyAccessMode(PropertyAccessMode.Property)
                      .AutoInclude();
            });

            builder.Entity<Installment>(entity =>
            {
                entity.Property(x => x.Amount).HasPrecision(15, 2);
                entity.Property(x => x.PayedAmount).HasPrecision(15, 2);
            });


            builder.Entity<UserApplicationOvertimeExportConfiguration>(entity =>
            {
                entity.HasKey(e => e.Id);

                entity
                    .HasOne(e => e.Company)
                    .WithMany(e => e.UserApplicationOvertimeExportConfigurations)
                    .HasForeignKey(e => e.CompanyId);
            });

            builder.Entity<BrokerClient>(entity =>
            {
                entity.HasKey(e => e.ClientId);
            });

            builder.Entity<BrokerNews>(entity =>
            {
                entity.HasKey(e => e.Id);

                // EF will not generate Ids, so callers must assign them, and two news items saved
                // with the same Id violate the key.
                entity.Property(e => e.Id).ValueGeneratedNever();
            });

            builder.Entity<BrokerUserRecipient>(entity =>
            {
                // One row per user and client pair.
                entity.HasKey(p => new { p.UserId, p.ClientId });
            });

            builder.Entity<BrokerUserInbox>(entity =>
            {
                // One inbox row per client, user and news item; delivering the same item twice to
                // one user fails on the key.
                entity.HasKey(p => new { p.ClientId, p.UserId, p.BrokerNewsId });
            });

            builder.Entity<NodeMessage>(entity =>
            {
                entity.HasKey(p => new { p.ClientId, p.NewsId });
            });

            builder.Entity<AdditionalBrokerEmailRecipients>(entity =>
            {
                // Because the key is exactly the foreign key, each client can have at most one row
                // here even though the relationship is declared as many.
                entity.HasKey(p => new { p.ClientId });

                // Key 1:1 relation
                entity
                    .HasOne(e => e.Client)
                    .WithMany(e => e.AdditionalEmailRecipients)
                    .HasForeignKey(e => e.ClientId);
            });

            builder.Entity<CompanyRcpColor>(entity =>
            {
                // Each company holds at most one colour per Type.
                entity.HasKey(p => new { p.CompanyId, p.Type });
            });

            builder.Entity<MedicalExam>(entity =>
            {
                entity.HasKey(x => new { x.HrComponentUserValueForeignId, x.CompanyId });

                // The foreign id is supplied from outside and never generated; with CompanyId it
                // forms the key that tabs point at.
                entity.Property(x => x.HrComponentUserValueForeignId).ValueGeneratedNever();
            });

            builder.Entity<MedicalExamTab>(entity =>
            {
                entity.HasKey(x => x.Id);

                // The tab's MedicalExamId pairs with the exam's foreign id and CompanyId with
                // CompanyId, so a tab can only attach to an exam of its own company. Deleting an
                // exam removes its tabs, and each tab's rows cascade from the tab in turn.
                entity.HasOne(x => x.MedicalExam)
                    .WithMany(x => x.Tabs)
                    .HasPrincipalKey(x => new { x.HrComponentUserValueForeignId, x.CompanyId })
                    .HasForeignKey(x => new { x.MedicalExamId, x.CompanyId })
                    .OnDelete(DeleteBehavior.Cascade);
            });

            builder.Entity<MedicalExamRow>(entity =>
            {
                entity.HasKey(x => x.Id);

                entity.HasOne(x => x.MedicalExamTab)
                    .WithMany(x => x.Rows)
                    .HasForeignKey(x => x.MedicalExamTabId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Both row subclasses share one table, told apart by the ExamRowType column: 0 for
                // main rows, 1 for common rows. Changing these values would misread rows already
                // stored.
                entity.HasDiscriminator<int>("ExamRowType")
                    .HasValue<MedicalExamMainRow>(0)
                    .HasValue<MedicalExamCommonRow>(1);
            });



            builder.Entity<CompanyRcpGenerationRole>(entity =>
            {
                // One row per company and role.
                entity.HasKey(e => new { e.CompanyId, e.RoleId });

                entity
                    .HasOne(e => e.Company)
                    .WithMany(c => c.RcpGenerationRoles)
                    .HasForeignKey(e => e.CompanyId)
                    .OnDelete(DeleteBehavior.Cascade);

                // WithMany() gives roles no inverse navigation, and Restrict blocks deleting a
                // role that still has entries here, while removing the company clears them through
                // cascade.
                entity
                    .HasOne(e => e.Role)
                    .WithMany()
                    .HasForeignKey(e => e.RoleId)
                    .OnDelete(DeleteBehavior.Restrict);
            });



            builder.Entity<ApplicationBonusConfiguration>(entity =>
            {
                // Shares its key with the application, so each application has at most one bonus
                // configuration, removed together with it.
                entity.HasKey(e => e.ApplicationId);

                entity
                    .HasOne(e => e.Application)
                    .WithOne(e => e.BonusConfiguration)
                    .HasForeignKey<ApplicationBonusConfiguration>(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // A complex property maps its members to columns of this entity's own table;
                // IsRequired means the value must not be null when saved.
                entity.ComplexProperty(e => e.MaxEngagementHrElement)
                    .IsRequired();

                entity.ComplexProperty(e => e.AcceptedBonusAmountHrElement)
                    .IsRequired();
            });

            builder.Entity<ApplicationDecisionUserDataPreview>(entity =>
            {
                // The application owns its decision previews, so deleting it deletes them too.
                entity
                    .HasOne(e => e.Application)
                    .WithMany(e => e.DecisionUserDataPreviews)
                    .HasForeignKey(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.ComplexProperty(e => e.HrComponent)
                    .IsRequired();
            });


            builder.Entity<BonusWorkflowData>(entity =>
            {
                // Shares its key with the user application: one workflow record per application,
                // deleted with it.
                entity.HasKey(e => e.UserApplicationId);

                entity
                    .HasOne(e => e.UserApplication)
                    .WithOne(e => e.BonusWorkflowData)
                    .HasForeignKey<BonusWorkflowData>(e => e.UserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            builder.Entity<BonusWorkflowLine>(entity =>
            {
                entity.HasKey(e => e.Id);

                // BonusWorkflowDataUserApplicationId refers to the parent's key,
                // UserApplicationId. Deleting the workflow data removes its lines, and each line's
                // attachments cascade from the line.
                entity
                    .HasOne(e => e.BonusWorkflowData)
                    .WithMany(e => e.Lines)
                    .HasForeignKey(e => e.BonusWorkflowDataUserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict keeps a user from being deleted while any bonus line names them as the
                // employee.
                entity
                    .HasOne(e => e.Employee)
                    .WithMany()
                    .HasForeignKey(e => e.EmployeeId)
                    .OnDelete(DeleteBehavior.Restrict);

                // 450 characters is the default length of the Identity user key, so this column
                // can hold any user Id.
                entity.Property(e => e.EmployeeId).HasMaxLength(450);
                // Precision 8 with scale 4 allows four integer and four fractional digits, for
                // example 12.3456, up to 9999.9999.
                entity.Property(e => e.EngagementBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.FirstLevelBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.SecondLevelBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.BoardBonusPercent).HasPrecision(8, 4);
                entity.Property(e => e.FinalBonusPercent).HasPrecision(8, 4);

                entity
                    .HasMany(e => e.Attachments)
                    .WithOne(a => a.BonusWorkflowLine)
                    .HasForeignKey(a => a.BonusWorkflowLineId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            builder.Entity<BonusWorkflowLineAttachment>(entity =>
            {
                entity.HasKey(e => e.Id);

                // An attachment's creator cannot be deleted while the attachment exists; the user
                // type gets no inverse navigation.
                entity
                    .HasOne(e => e.CreatedByUser)
                    .WithMany()
                    .HasForeignKey(e => e.CreatedByUserId)
                    .OnDelete(DeleteBehavior.Restrict);
            });


        }
    }
}
