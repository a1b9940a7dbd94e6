/*
 * Makes each combination of ApplicationId, ElementId and ElementParentId unique among rows whose
 * ApplicationId is set; rows with a null ApplicationId fall outside the filtered index and may
 * repeat.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class ApplicationHrItemDefaultValueRuleAdditionalParameterConfiguration : IEntityTypeConfiguration<ApplicationHrItemDefaultValueRuleAdditionalParameter> {
    public void Configure(EntityTypeBuilder<ApplicationHrItemDefaultValueRuleAdditionalParameter> builder) {
        builder.HasIndex(i => new { ApplicationId = i.ApplicationId, ElementId = i.ElementId, ElementParentId = i.ElementParentId })
            .HasFilter("[ApplicationId] IS NOT NULL")
            .IsUnique();
    }
}
