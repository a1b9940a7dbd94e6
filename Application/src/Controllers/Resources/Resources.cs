/*
 * Collects request and response shapes for several HR screens: overtime month summaries, grouped
 * users, groups, component value history, dictionaries and component imports. Almost all of them
 * are plain property bags. Collection properties are created empty in constructors or
 * initializers, so callers can add to them without null checks. Two group types serialize through
 * Newtonsoft.Json with null members omitted. HrComponentImportDictionaryElement is the one type
 * with behavior: it trims its name and shortcut, and it treats a missing name differently from a
 * missing shortcut.
 */
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.Hr;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Overtime month summary for one user. Most figures arrive as preformatted strings, often
    /// paired with a matching Title caption, while DaysToCollect is numeric. The
    /// Collect*ApplicationId members hold optional application ids, and the CanCollect* members are
    /// boolean flags.
    /// </summary>
    public class GetOvertimeMonthViewMonthParams
    {
        public UserDetails UserDetails { get; set; }
        public string TotalWorkHoursTitle { get; set; }
        public string TotalWorkHours { get; set; }
        public string TotalNightHours { get; set; }
        public string WeekendHourBalanceTitle { get; set; }
        public string WeekendHourBalance { get; set; }
        public string DaysToCollectTitle { get; set; }
        public double DaysToCollect { get; set; }
        public string OvertimeToCollectByWorkerTitle { get; set; }
        public string OvertimeToCollectByWorker { get; set; }
        public string ScheduleTotalTitle { get; set; }
        public string ScheduleTotal { get; set; }
        public string NightHoursFromWorkedDays { get; set; }
        public string NightHoursFromHolidays { get; set; }
        public string NightHoursFromDays { get; set; }
        public string BalanceOvertimeFromWorkedDaysTitle { get; set; }
        public string BalanceOvertimeFromWorkedDays { get; set; }
        public string BalanceOvertimeFromHolidaysTitle { get; set; }
        public string BalanceOvertimeFromHolidays { get; set; }
        public string BalanceDaysToCollectTitle { get; set; }
        public string BalanceDaysToCollect { get; set; }
        public string ReceivedOvertimeFromWorkedDaysTitle { get; set; }
        public string ReceivedOvertimeFromWorkedDays { get; set; }
        public string ReceivedOvertimeFromHolidaysTitle { get; set; }
        public string ReceivedOvertimeFromHolidays { get; set; }
        public string ReceivedDaysTitle { get; set; }
        public string ReceivedDays { get; set; }
        public string ToTransferOvertimeFromWorkedDaysTitle { get; set; }
        public string ToTransferOvertimeFromWorkedDays { get; set; }
        public string ToTransferOvertimeFromHolidaysTitle { get; set; }
        public string ToTransferOvertimeFromHolidays { get; set; }
        public string ToTransferDaysTitle { get; set; }
        public string ToTransferDays { get; set; }
        public string DaysTransferred { get; set; }
        public string WorkedHoursTransferred { get; set; }
        public string HolidayHoursTransferred { get; set; }
        public int? CollectDaysApplicationId { get; set; }
        public int? CollectHoursApplicationId { get; set; }
        public int? CollectHolidayHoursApplicationId { get; set; }
        public bool CanCollect { get; set; }
        public bool CanCollectDays { get; set; }
        public bool CanCollectHoursFromWorkDays { get; set; }
        public bool CanCollectHoursFromHolidays { get; set; }
    }

    /// <summary>
    /// Request keyed by a required user id and a parent id, with an attribute id filter list that
    /// starts empty.
    /// </summary>
    public class GetValuesGroupedElementResource
    {
        /// <summary>
        /// Data-annotations validation reports UserId as invalid when it is null, empty or
        /// whitespace only.
        /// </summary>
        [Required]
        public string UserId { get; set; }
        public int ParentId { get; set; }
        public ICollection<int> FilterByAttributeIds { get; set; }

        public GetValuesGroupedElementResource()
        {
            FilterByAttributeIds = new List<int>();
        }
    }

    /// <summary>
    /// A named group and its users, each user reduced to an id and a display name.
    /// </summary>
    public class GroupedGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<GroupedUser> Users { get; set; } = new();
    }

    public class GroupedUser
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Lightweight group shape. When it is serialized with Newtonsoft.Json, null members such as
    /// ParentGroupId are left out of the output.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GroupMinimalResource
    {
        public int Id { get; set; }

        [StringValidator]
        public string Name { get; set; }

        public int? ParentGroupId { get; set; }

        /// <summary>
        /// Użytkownicy w grupie
        /// </summary>
        public ICollection<ApplicationUserGroupMinimalResource> Users { get; set; } = new List<ApplicationUserGroupMinimalResource>();
    }

    /// <summary>
    /// Full group shape; like GroupMinimalResource, it drops null members when serialized with
    /// Newtonsoft.Json.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GroupResource
    {
        public int Id { get; set; }

        /// <summary>
        /// Reprezentacja obcego odwołania do encji (zazwyczaj z zewntrznego srdowiska na 1:1)
        /// </summary>
        public UInt128? ForeignId { get; set; }
        
        [StringValidator]
        public string Name { get; set; }

        [StringValidator]
        public string ImportName { get; set; }

        /// <summary>
        /// W jakiej firmie grupa jest dostępna
        /// </summary>
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Widoczna dla wszystkich
        /// </summary>
        public bool VisibleForAll { get; set; }

        public int? GroupId { get; set; }
        
        /// <summary>
        /// Wskazuje, czy grupa jest dostępna
        /// </summary>
        public bool IsAvailable { get; set; }
        
        /// <summary>
        /// Użytkownicy w grupie
        /// </summary>
        public ICollection<ApplicationUserGroupResource> Users { get; set; }

        public GroupResource()
        {
            Users = new List<ApplicationUserGroupResource>();
        }
    }

    /// <summary>
    /// History of one HR component's values, together with the presentation options for them:
    /// decimal pipe, separator space, percent, currency, and hours and minutes.
    /// </summary>
    public class HistoryHrComponentValue
    {
        /// <summary>
        /// Id elementu słownika
        /// </summary>
        public int? HrComponentDictionaryId { get; set; }

        /// <summary>
        /// Występuje dla elementów Selektor i SelektorFunction oraz Slider
        /// </summary>
        public int? ElementId { get; set; } //wymagane dla SliderVariable i Selektor

        public ComponentValueType ValueType { get; set; }
        public string DecimalPipe { get; set; }
        public bool DecimalSeparatorSpace { get; set; }
        public bool Procent { get; set; }
        public bool Currency { get; set; }
        public bool PresentHoursAndMinutes { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Starts empty and holds the individual dated values.
        /// </summary>
        public ICollection<HrComponentUserValueResource> Values { get; set; }

        public HistoryHrComponentValue()
        {
            Values = new List<HrComponentUserValueResource>();
        }
    }

    public class HrComponentContactGroupResource
    {
        public int Id { get; set; }

        [StringValidator]
        public string Name { get; set; }

        /// <summary>
        /// Grupa z módul Zewnętrznego Kadrowego
        /// </summary>
        public string FromLanguage { get; set; }
    }

    public class HrComponentDictionaryResource
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class HrComponentDictionaryValueResource
    {
        public int Id { get; set; }

        [StringValidator]
        public string Value { get; set; }

        public string ElementShortcut { get; set; }
        public bool Hide { get; set; }
        public int? ErpId { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Named group of contact elements; Elements starts as an empty list.
    /// </summary>
    public class HrComponentGroupDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ICollection<ContactElementDto> Elements { get; set; }

        public HrComponentGroupDto()
        {
            Elements = new List<ContactElementDto>();
        }
    }

    /// <summary>
    /// Dictionary entry as it arrives in a component import, with IdERP, Lp, a name and a shortcut.
    /// </summary>
    public class HrComponentImportDictionaryElement
    {
        public int IdERP { get; set; }
        public int Lp { get; set; }
        public string ElementName { get; set; }
        public string ElementShortcut { get; set; }

        /// <summary>
        /// Returns the shortcut trimmed, or null when there is none. Unlike GetValue, it does not
        /// substitute an empty string.
        /// </summary>
        public string GetShortcut()
        {
            return ElementShortcut?.Trim();
        }

        /// <summary>
        /// Returns the trimmed name, or an empty string when the name is null. Example: "  Sick
        /// leave " gives "Sick leave", and null gives "".
        /// </summary>
        public string GetValue()
        {
            return ElementName?.Trim() ?? "";
        }

        /// <summary>
        /// Normalizes both fields in place through the two getters. Afterwards ElementName is
        /// non-null, while ElementShortcut stays null if it was null. Calling it a second time
        /// changes nothing.
        /// </summary>
        public void Trim()
        {
            ElementName = GetValue();
            ElementShortcut = GetShortcut();
        }
    }
    
    /// <summary>
    /// Import batch made of a synchronization timestamp and the components to import, which start
    /// as an empty list.
    /// </summary>
    public class HrComponentImportModel
    {
        public DateTime LastSynchronizationTime { get; set; }
        public List<HrComponentImport> Values { get; set; } = new();
    }
    
    /// <summary>
    /// One component to import, with its value type, MxKdTypElementu type, descriptions, element
    /// ids, dictionary id and dictionary entries.
    /// </summary>
    public class HrComponentImport
    {
        public int Id { get; set; }
        public ComponentValueType ComponentType { get; set; }
        public string Name { get; set; }
        public MxKdTypElementu Type { get; set; }
        public string Description { get; set; }
        public string PrintDescription { get; set; }
        public ICollection<int> Elements { get; set; } = new List<int>();
        public int DictionaryId { get; set; }
        public ICollection<HrComponentImportDictionaryElement> DictionaryElements { get; set; } = new List<HrComponentImportDictionaryElement>();
        public bool DisallowAddNewValues { get; set; }
        /// <summary>
        /// Defaults to true and stays true unless the incoming data sets it otherwise.
        /// </summary>
        public bool IsEditable { get; set; } = true;
    }
}
