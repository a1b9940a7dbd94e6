// Stand-in for the EntityFrameworkCore.Exceptions packages (not served here): turns the database
// provider's constraint errors raised by SaveChanges into typed exceptions. It maps SQL Server's
// error numbers (2601/2627 unique, 547 reference) and PostgreSQL's SQL states (23505 unique,
// 23503 reference).
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Npgsql;

namespace EntityFramework.Exceptions.Common
{
    public class UniqueConstraintException : DbUpdateException
    {
        public UniqueConstraintException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ReferenceConstraintException : DbUpdateException
    {
        public ReferenceConstraintException(string message, Exception innerException) : base(message, innerException) { }
    }

    internal sealed class ExceptionProcessorInterceptor : SaveChangesInterceptor
    {
        public override void SaveChangesFailed(DbContextErrorEventData eventData) => Throw(eventData.Exception);

        public override Task SaveChangesFailedAsync(DbContextErrorEventData eventData, CancellationToken cancellationToken = default)
        {
            Throw(eventData.Exception);
            return Task.CompletedTask;
        }

        private static void Throw(Exception exception)
        {
            if (exception is not DbUpdateException update)
                return;
            // Only unique and reference violations become typed exceptions here. The
            // EntityFramework.Exceptions packages also map not-null, maximum-length and
            // numeric-overflow errors.
            var kind = update.InnerException switch
            {
                SqlException sql when sql.Number is 2601 or 2627 => 1,
                SqlException sql when sql.Number is 547 => 2,
                PostgresException pg when pg.SqlState == PostgresErrorCodes.UniqueViolation => 1,
                PostgresException pg when pg.SqlState == PostgresErrorCodes.ForeignKeyViolation => 2,
                _ => 0
            };
            if (kind == 1)
                throw new UniqueConstraintException("A unique constraint was violated.", update.InnerException);
            if (kind == 2)
                throw new ReferenceConstraintException("A reference constraint was violated.", update.InnerException);
        }
    }
}

namespace EntityFramework.Exceptions.SqlServer
{
    using EntityFramework.Exceptions.Common;

    public static class ExceptionProcessorExtensions
    {
        public static DbContextOptionsBuilder UseExceptionProcessor(this DbContextOptionsBuilder builder) =>
            builder.AddInterceptors(new ExceptionProcessorInterceptor());
    }
}
