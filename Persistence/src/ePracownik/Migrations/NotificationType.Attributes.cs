using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20200825194455_NotificationType")]
public partial class NotificationType : Migration;
