/*
 * Holds one clock event: card id, time, exit-kind flags and the device that recorded it. The row
 * constructor copies each field from a BackgroundWorkTimeDbRowModel one to one.
 * CsvReader.ReadLineUnicard uses the parameterless constructor and sets only CardId, DateTime,
 * Exit and BusinessExit, so the other flags stay false and the device fields stay null.
 */
using System;
using Application.CaApplication.Imports;
using Application.Core.Repositories.Calendar;

namespace Application.Core.BackgroundTasks;

public class BackgroundWorkTimeModel : IBackgroundWorkTimeModel
{
    public BackgroundWorkTimeModel()
    {
    }

    public BackgroundWorkTimeModel(BackgroundWorkTimeDbRowModel model)
    {
        CardId = model.CardId;
        DateTime = model.DateTime;
        Exit = model.Exit;
        BreakHour = model.BreakHour;
        BusinessExit = model.BusinessExit;
        DeviceId = model.DeviceId;
        DeviceName = model.DeviceName;
        PrivateExit = model.PrivateExit;
        SpecialExit = model.SpecialExit;
    }

    public string CardId { get; set; }
    public DateTime DateTime { get; set; }
    public bool Exit { get; set; }
    public bool BreakHour { get; set; }
    public bool BusinessExit { get; set; }
    public bool PrivateExit { get; set; }
    public bool SpecialExit { get; set; }
    public string DeviceId { get; set; }
    public string DeviceName { get; set; }
}
