/*
 * Holds a company's schedule editing settings: a day tolerance, a not-earlier-than-current-month
 * flag, roles tagged by area and a list of forward-edit options. UpdateEditOptions rewrites the
 * edit settings and their roles. UpdateForwardEditOptions validates the day, then either updates
 * the existing forward option with the given Id or appends a new one, and returns it in both
 * cases.
 */
using Domain.Enums;

namespace Domain;

/// <summary>
/// This class describe options work schedule user.
/// </summary>
public class ScheduleOption
{
    public int Id {get; set;}
    /// <summary>
    /// Is matched to Company
    /// </summary>
    public Guid CompanyId {get; set;}
    public Company Company {get; set;} = null!;
    /// <summary>
    /// Naming matches UI.
    /// </summary>
    public int ScheduleEditDayTolerance {get; set;} = 0;
    public bool ScheduleEditNotEarlierThanTheCurrentMonth {get; set;} = false;
    public List<ScheduleOptionRole> Roles {get; set;} = [];
    public List<ScheduleOptionForward> OptionsForward { get; set; } = [];

    public ScheduleOption()
    {
    }

    public ScheduleOption(Guid companyId) : this()
    {
        CompanyId = companyId;
    }

    public void UpdateEditOptions(int tolerance, bool notEarlierThanTheCurrentMonth, List<int> roles)
    {
        ScheduleEditDayTolerance = tolerance;
        ScheduleEditNotEarlierThanTheCurrentMonth = notEarlierThanTheCurrentMonth;
        // Only roles in the ScheduleEdit area are replaced; roles for other areas stay, and
        // duplicate ids in the input produce duplicate entries.
        Roles.RemoveAll(r => r.Area == ScheduleOptionRoleArea.ScheduleEdit);
        foreach (var role in roles)
        {
            Roles.Add(new ScheduleOptionRole(role, ScheduleOptionRoleArea.ScheduleEdit));
        }
    }

    public ScheduleOptionForward UpdateForwardEditOptions(int day, bool editNextMonth, List<int> roles, int? id = null)
    {
        // Checked before any change, so an out-of-range day such as 0 or 32 leaves the option
        // untouched.
        if (day is < 1 or > 31)
        {
            throw new ArgumentOutOfRangeException(nameof(day), "Day must be between 1 and 31");
        }
        
        if (id.HasValue)
        {
            // An unknown id throws instead of adding a new option; the found option's roles are
            // cleared and fully replaced.
            var forwardOption = OptionsForward.FirstOrDefault(x => x.Id == id)
                                ?? throw new KeyNotFoundException($"Option with id {id} not found");
            forwardOption.ScheduleForwardEditMonthDay = day;
            forwardOption.ScheduleForwardEditNextMonth = editNextMonth;
            forwardOption.Roles.Clear();
            forwardOption.Roles.AddRange(roles.Select(r => new ScheduleOptionForwardRole(r)));
            return forwardOption;
        }
        else
        {
            // Order is not set here and keeps its default value.
            var forwardOption = new ScheduleOptionForward
            {
                ScheduleForwardEditMonthDay = day,
                ScheduleForwardEditNextMonth = editNextMonth,
                Roles = roles.Select(r => new ScheduleOptionForwardRole(r)).ToList()
            };
            OptionsForward.Add(forwardOption);
            return forwardOption;
        }

    }
}

public class ScheduleOptionRole
{
    public ScheduleOption ScheduleOption { get; set; }
    public int ScheduleOptionId { get; set; }
    public ApplicationRole ApplicationRole { get; set; }
    public int ApplicationRoleId { get; set; }
    public ScheduleOptionRoleArea Area {get; set;}

    public ScheduleOptionRole()
    {
        
    }
    
    public ScheduleOptionRole(int roleId, ScheduleOptionRoleArea area)
    {
        ApplicationRoleId = roleId;
        Area = area;
    }
}
