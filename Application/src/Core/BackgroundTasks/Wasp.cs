/*
 * Holds one timestamped string value with its property name and an integer id.
 */
using System;

namespace Application.Core.BackgroundTasks;

public class Wasp
{
    public int Id { get; set; }
    public DateTime DateTime { get; set; }
    public string Value { get; set; }
    public string PropName { get; set; }
}
