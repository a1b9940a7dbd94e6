namespace Presentation;

/// <summary>
/// Policy names whose identifiers carry their permission code after the leading underscore.
/// </summary>
public static class PolicyTypes
{
    public static class EmployeesHours
    {
        public const string _121_TemplateAndAssigment = "121";
        public const string _124_AssigmentOfScheduleToHours = "124";
    }

    public static class My82Rights
    {
        public const string _26d_HelpDeskSubjectMenu = "26d";
        public const string _391_DataDefinitions = "39.1";
        public const string _84_ListOfSettlementTime = "84";
    }
}
