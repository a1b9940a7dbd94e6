/*
 * Makes the request log's URL a required, non-nullable column; this configuration leaves its
 * length unlimited.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;
public class CurrencyRequestLogConfiguration : IEntityTypeConfiguration<CurrencyRequestLog> {
    public void Configure(EntityTypeBuilder<CurrencyRequestLog> builder) {
        builder.Property(x => x.Url)
            .IsRequired();
    }
}
