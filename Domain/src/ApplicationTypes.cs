namespace Domain;

// Kinds of request-type definitions that the calendar table tells apart. The model builds every
// definition as Application, so no definition is of one of these kinds.

public abstract class ApplicationTypeEvent : ApplicationBase;

public abstract class ApplicationTypeLeave : ApplicationBase;

public abstract class ApplicationTypeWorkHour : ApplicationBase;

public abstract class ApplicationTypeWorkHourUserWorkTime : ApplicationBase;
