/*
 * Declares the domain's enumerations for acceptance, ERP sync, operations, visibility, work time,
 * email, notifications, push tokens and grouping. Most members carry explicit numbers, so those
 * values stay fixed if members are reordered; enums without them take values by position, starting
 * at zero. A zero-initialised field takes whichever member equals 0, which is not always the
 * member named None.
 */
namespace Domain
{
    /// <summary>
    /// NothingToSend is 0, so a zero-initialised status reads as NothingToSend.
    /// </summary>
    public enum ErpSynchronizationStatus
    {
        NothingToSend = 0,
        NeedToBePostedToErp = 1,
        PostError = 2,
    }

    /// <summary>
    /// The zero value is Structure and None is 2, so an unset field reads as Structure, not None.
    /// </summary>
    public enum ApplicationAcceptanceType
    {
        Structure = 0,
        Role = 1,
        None = 2,
        Self = 3,
        ForDeputy = 4,
        UserAndRole = 5,
        ErpAccept = 6,
        EpVerification = 7,
        Indywidualna = 8,
        RoleOrLeader = 9,
        Holidays = 10,
        Substitute = 11,
        ConfirmAndSend = 12,
        AcceptAndSend = 13,
        ListedMultipleRole = 14,
        Superuser = 15,
        Complex = 16,
        Vacation = 17,
    }

    /// <summary>
    /// Empty is 0, so an unset operation reads as Empty.
    /// </summary>
    public enum OperationType
    {
        Empty = 0,
        Start = 1,
        Stop = 2,
        Create = 3,
        Update = 4,
        Delete = 5,
        LicenseAccountDeactivation = 6,
        LicenseAccountActivation = 7,
        Synchronization = 8,
        Import = 9,
    }

    public enum ApplicationDefaultVisibility
    {
        Structure = 0,
        Permitted = 1,
        Owner = 2,
        HideAlways = 3,
    }

    /// <summary>
    /// Default is 0, and the last two members keep ordinary values 4 and 5 despite their upper-case
    /// names.
    /// </summary>
    public enum ApplicationDeputyAccess
    {
        Default = 0,
        DefaultPlusUsersFromMyDepartment = 1,
        DefaultPlusUsersFromMyDepartmentAndAllWorkersOnTheSameLevel = 2,
        AllUsers = 3,
        BY_GROUPS = 4,
        BY_HIERARCHY = 5,
    }

    public enum ApplicationCalculationType
    {
        WorkDay = 0,
        CalendarDay = 1,
    }

    /// <summary>
    /// Members have no explicit values and are numbered 0 to 18 by position. Inserting or
    /// reordering a member changes the number of every member after it.
    /// </summary>
    public enum HrComponentType
    {
        Element,
        GroupedElement,
        Attribute,
        SimpleElement,
        ChildComponent,
        DateType,
        Virtual,
        EmbededFields,
        Calculated,
        Spot,
        PersonalData,
        MutltiValue,
        SingleValue,
        ComplexObject,
        BaseSalaryUop,
        BaseSalaryMandatoryContract,
        ElementCounterGroup,
        Logical,
        Operation,
    }

    /// <summary>
    /// Beyond the levels 0 to 3, True and False take 4 and 5.
    /// </summary>
    public enum LogStatus
    {
        Success = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        True = 4,
        False = 5,
    }

    public enum NoteFieldOptions
    {
        None = 0,
        Required = 1
    }

    /// <summary>
    /// An unset value reads as Normal; None is 2.
    /// </summary>
    public enum ApplicationDateType
    {
        Normal = 0,
        OneDay = 1,
        None = 2,
        Reason = 3,
    }

    /// <summary>
    /// Required is 0, so a zero-initialised field reads as Required; None is 1 and Optional is 2.
    /// </summary>
    public enum ApplicationFieldAccess
    {
        Required = 0,
        None = 1,
        Optional = 2
    }

    /// <summary>
    /// Its single member has the implicit value 0.
    /// </summary>
    public enum ApplicationUserLocationType
    {
        RemotePlaceToWork
    }

    /// <summary>
    /// ByDefault is 0, the value of an unset period.
    /// </summary>
    public enum OvertimeClosurePeriod
    {
        ByDefault = 0,
        EveryMonth = 1,
    }

    /// <summary>
    /// None is 5, so an unset field reads as Hr.
    /// </summary>
    public enum ApplicationDecisionUserDataPreviewType 
    {
        Hr = 0,
        BillingPeriodDelays = 1,
        BillingPeriodUnexcusedAbsences = 2,
        PreviousMonthsUnsettledDelegations = 3,
        CurrentMonthWorkedTimeSummary = 4,
        None = 5,
    }

    public enum DelegationAcceptanceQueueType
    {
        WorkTime = 0,
        Delegations = 1
    }

    /// <summary>
    /// Section numbers match their names from 1 to 6, with None at 0.
    /// </summary>
    public enum DelegationAttachmentDefinitionSection
    {
        None = 0,
        FirstSection = 1,
        SecondSection = 2,
        ThirdSection = 3,
        FourthSection = 4,
        FifthSection = 5,
        SixthSection = 6,
    }

    /// <summary>
    /// Values run without gaps from 0 to 86. Reusing a number would make two names share one value.
    /// </summary>
    public enum WorkTimeType
    {
        Default = 0,
        BreakHour = 1,
        BusinessExit = 2,
        PrivateExit = 3,
        Delegation = 4,
        Imported = 5,
        RemoteWork = 6,
        Presence = 7,
        RemoteWorkOccasional = 8,
        PresenceRemoteWork = 9,
        PresenceRemoteWorkOccasional = 10,
        PresenceHybrid = 11,
        PresenceByDayNorm = 12,
        SpecialExit = 13,
        PresenceRemoteWorkByDayNorm = 14,
        PresenceRemoteWorkOccasionalByDayNorm = 15,
        Wolne = 16,
        Wypadek = 17,
        Przesunięty = 18,
        E = 19,
        OP = 20,
        EO = 21,
        JJ = 22,
        ON = 23,
        UW = 24,
        UC = 25,
        UM = 26,
        UR = 27,
        UŻ = 28,
        UO = 29,
        UD = 30,
        UN = 31,
        UK = 32,
        NP = 33,
        SŚ = 34,
        WorkTime = 35,
        ServiceTime = 36,
        SpecialLeave = 37,
        WorkInOffice = 38,
        WorkExcused = 39,
        RemoteWorkExcused = 40,
        RemoteWorkOccasionalExcused = 41,
        HybridWorkExcused = 42,
        WorkPerNormExcused = 43,
        RemoteWorkPerNormExcused = 44,
        RemoteWorkOccasionalPerNormExcused = 45,
        NieobecneWykonywanePracy = 46,
        Office = 47,
        HomeOffice = 48,
        OnSite = 49,
        OnJobDelegation = 50,
        OnJobDelegationHomeOffice = 51,
        OnBusinessTrip = 52,
        OnBusinessTripHomeOffice = 53,
        OvertimeOrLongerWork = 54,
        ProfessionalDevelopment = 55,
        OnDelegationByEmployer = 56,
        OnDelegationByEmployerHomeOffice = 57,
        OnCallDuty = 58,
        WorkingTime = 59,
        Training = 60,
        Job = 61,
        None = 62,
        InPrivateOpportunity = 63,
        DelegationTimeStart = 64,
        DelegationTimeEnd = 65,
        WorkFromOutside = 66,
        AcceptedLateness = 67,
        AcceptedOvertime = 68,
        Punch = 69,
        InProgramOpportunity = 70,
        OutOfHoursWorkWithReason = 71,
        ExitBeforeEnd = 72,
        EntrancePrivateExit = 73,
        Absence = 74,
        BusinessEntrance = 75,
        WorkFromHome = 76,
        OccasionalWorkFromHome = 77,
        WorkingRemotely = 78,
        OccasionalWorkingRemotely = 79,
        SickLeave = 80,
        SickLeaveOnDemand = 81,
        Timesheet = 82,
        NormalWork = 83,
        HourlyScheduleDrinkCoffee = 84,
        HourlyScheduleSmoking = 85,
        HourlyScheduleBreak = 86,
    }


    public enum ApplicationPrintType
    {
        Default = 0,
        Terms = 1,
        MultipleConfirmation = 2,
        Accepted = 3,
    }

    /// <summary>
    /// Values run without gaps from 0 to 16.
    /// </summary>
    public enum ApplicationEmailActivityType
    {
        OwnerNew = 0,
        AcceptanceDeputy = 1,
        AcceptanceUser = 2,
        OwnerEnd = 3,
        SentToERP = 4,
        WasAcceptedByDeputy = 5,
        Rejected = 6,
        Canceled = 7,
        AcceptanceDeputyForce = 8,
        RemovedFromErp = 9,
        AttachmentUploaded = 10,
        ErpError = 11,
        DuplicateDns = 12,
        DuplicateSad = 13,
        AcceptRequest = 14,
        StatusProgress = 15,
        OwnerDelegateStatus = 16,
    }

    /// <summary>
    /// None is 0, so an unset item type reads as None.
    /// </summary>
    public enum ApplicationHrItemType
    {
        None = 0,
        HrItem = 1,
        EmployeePersonalQuestionnaire = 2,
        CandidatePersonalQuestionnaire = 3,
        Settlement = 4,
        IndependentAu = 5,
        Each = 6,
        Hours = 7,
        Calendar = 8,
        Number = 9,
    }

    public enum NotificationType
    {
        AccountCreated = 0,
        PasswordChanged = 1,
        PopUpWeb = 2,
    }

    /// <summary>
    /// Empty is 0, the value of an unset token type.
    /// </summary>
    public enum UserApplicationEmailTokenType
    {
        Empty = 0,
        Acceptance = 1,
        AcceptanceFinal = 2,
        DeputyAcceptance = 3,
        Reject = 4,
        RejectDeputy = 5,
        Cancel = 6,
        Details = 7,
        ConfirmApplicationLine = 8,
        ConfirmMultilevelApplicationLine = 9,
    }

    /// <summary>
    /// Its single member has the implicit value 0.
    /// </summary>
    public enum ScheduleOptionRoleArea
    {
        ScheduleEdit,
    }

    /// <summary>
    /// Disabled is 0, so an unset setting reads as Disabled.
    /// </summary>
    public enum SmsFallback
    {
        Disabled = 0,
        AlwaysSend = 1,
        SendOnFailOrLackOfEmail = 2
    }

    /// <summary>
    /// Stored in a short with no member at 0, so default(PushPlatform) matches no named platform
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    public  enum PushPlatform : short
    {
        Android = 1,
        Ios = 2,
        Web = 3
    }
    
    
    /// <summary>
    /// Stored in a short; Unknown is 0 and is the value of an unset reason.
    /// </summary>
    public enum TokenInvalidateReason : short
    {
        Unknown = 0,
        Unregistered = 1,
        Invalid = 2,
        UserLogout = 3,
        Replaced = 4,
        Security = 5
    }
    
    /// <summary>
    /// Enum to define the password generation type
    /// </summary>
    public enum PasswordGenerationType
    {
        Pesel = 0,
        Guid = 1,
        Standard = 2,
    }

    /// <summary>
    /// Kind of a staff group; Standard is the default of every group.
    /// </summary>
    public enum GroupType
    {
        Standard = 0,
        Predefined = 1,
        Deputy = 2
    }

    /// <summary>
    /// The system a user's foreign id belongs to; Erp is the default of every id.
    /// </summary>
    public enum ForeignIdType
    {
        Erp = 0,
        SchedulerEmployee = 1
    }
}
