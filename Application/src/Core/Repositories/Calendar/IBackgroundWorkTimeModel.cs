/*
 * Shape of one card reading that IWorkTimeRepository.RunBackgroundTask takes in a collection:
 * card, time, device and several exit flags.
 */
namespace Application.Core.Repositories.Calendar;

public interface IBackgroundWorkTimeModel
{
    string CardId { get; set; }
    DateTime DateTime { get; set; }
    bool Exit { get; set; }
    bool BreakHour { get; set; }
    bool BusinessExit { get; set; }
    bool PrivateExit { get; set; }
    bool SpecialExit { get; set; }
    string DeviceId { get; set; }
    string DeviceName { get; set; }
}
