/*
 * An exception for a lookup that finds nothing; ("report", 5) yields the message Entity "report"
 * (5) was not found.
 */
using System;

namespace Application.CaApplication.Common.Exceptions;

public class NotFoundException : Exception
{
    public NotFoundException(string message)
        : base(message)
    {
    }

    public NotFoundException(string name, object key)
        : base($"Entity \"{name}\" ({key}) was not found.")
    {
    }
}
