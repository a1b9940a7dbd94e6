/*
 * Declares a command carrying one news id, handled with no response value.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.News.Commands;

public sealed record TrackNewsLinkClickCommand(int NewsId) : ICommand;
