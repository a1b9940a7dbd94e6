/*
 * An Entity Framework Core migration that deletes matching PatternPeriodApplicationUser rows with
 * raw SQL when applied against AppDbContext.
 */
namespace ePracownik.Migrations
{
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Migrations;
  using Persistence.Database;

  [DbContext(typeof(AppDbContext))]
  [Migration("20200908195753_RemoveSchedules")]
  public partial class RemoveSchedules : Migration
  {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      // Only rows with a non-null InstanceId and ErpStatus 0 or 2 are deleted; all others stay.
      migrationBuilder.Sql( @"
  delete
  FROM [dbo].[PatternPeriodApplicationUser]
  where InstanceId is not null AND 
  (ErpStatus = 2 OR ErpStatus = 0)
" );
    }

    /// <summary>
    /// The body is empty, so rolling back restores no deleted rows.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
  }
}
