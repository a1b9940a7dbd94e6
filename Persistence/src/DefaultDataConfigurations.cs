/// <summary>
/// Seeds lookup and leave-limit rows into the EF Core model via HasData, so migrations insert them.
/// Time units, request states and weekdays are registered as entity rows, then three LeaveLimit
/// rows measured in hours.
/// </summary>
public class DefaultDataConfigurations
{
    public static void MigrateData(ModelBuilder builder)
    {
        IEnumerable<PersistableEnumeration> timeUnitENums = [TimeUnit.Hour, TimeUnit.Day];
        builder.Entity<TimeUnit>().HasData(timeUnitENums);

        IEnumerable<PersistableEnumeration> AbsenceRequestStateEnums = [State.New, State.Accepted, State.Rejected, State.Cancelled];
        builder.Entity<State>().HasData(AbsenceRequestStateEnums);

        IEnumerable<Days> DaysEnums = [Days.Monday, Days.Tuesday, Days.Wednesday, Days.Thursday, Days.Friday, Days.Saturday, Days.Sunday];
        builder.Entity<Days>().HasData(DaysEnums);

        // A fixed timestamp keeps seed values identical between builds, so EF Core sees no model
        // change and generates no spurious update migration.
        var now = DateTime.UnixEpoch;
        // HasData matches rows by key, so changing these fixed Guids makes a migration delete and
        // reinsert rows.
        builder.Entity<LeaveLimit>().HasData(
            new LeaveLimit(new Guid("4252e2bb-529f-4b31-8c66-d62acc3c3644"), now, 48, TimeUnit.Hour.Value)
            );
        builder.Entity<LeaveLimit>().HasData(
            new LeaveLimit(new Guid("f54dda5b-de93-4b94-bc4f-e5b97b3902a8"), now, 61, TimeUnit.Hour.Value)
            );
        builder.Entity<LeaveLimit>().HasData(
            new LeaveLimit(new Guid("6f2969c3-61d7-41f6-aede-79abf1b99fb4"), now, 39, TimeUnit.Hour.Value)
            );

    }
}
