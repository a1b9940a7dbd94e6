/*
 * Exception whose message quotes the name of the conflicting calendar event.
 */
using System;

namespace Application.CaApplication.Common.Exceptions;

public class CalendarEventConflictException(string conflictedEvent) : Exception($"Created calendar event conflicted with \"{conflictedEvent}\".");
