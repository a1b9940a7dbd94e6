/*
 * Change history entries with user, timestamp and note; the generic form adds a status of any
 * type.
 */
using System;

namespace Application.Core.Models;

public class ChangeHistoryResource<T>
{
    public string User { get; set; }
    public long DateTime { get; set; }
    public string Note { get; set; }
    /// <summary>
    /// The status type is chosen by the caller, for example an enum of the tracked object.
    /// </summary>
    public T Status { get; set; }
}

public class ChangeHistoryResource
{
    public string User { get; set; }
    public long DateTime { get; set; }
    public string Note { get; set; }
}
