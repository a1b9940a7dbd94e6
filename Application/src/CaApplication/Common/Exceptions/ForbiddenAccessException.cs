/*
 * Parameterless exception that carries no message or data beyond its type.
 */
using System;

namespace Application.CaApplication.Common.Exceptions;

public class ForbiddenAccessException : Exception
{
    public ForbiddenAccessException()
        : base()
    {
    }
}
