/*
 * Parses one fixed-width Unicard line into a BackgroundWorkTimeModel by reading fields at fixed
 * character positions. The card id position comes from the caller; all other positions are
 * hardcoded.
 */
using System;

namespace Application.Core.BackgroundTasks.Readers;

public class CsvReader
{
    public static BackgroundWorkTimeModel ReadLineUnicard(
    string line, 
    int userIdStartIndex, 
    int userIdIndexLength)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return null;
        }

        // Characters 16–17 hold the day; if they do not parse as a number, the line yields null
        // rather than a model.
        var isNumber = int.TryParse(line.Substring(16, 2), out int day);
        if (!isNumber)
        {
            return null;
        }

        var model = new BackgroundWorkTimeModel();

        var userCardId = line.Substring(userIdStartIndex, userIdIndexLength);
        // Month is read from 19–20, year from 22–25, hour from 27–28 and minute from 30–31,
        // skipping one separator between each. Convert.ToInt32 throws FormatException on
        // non-digits, and Substring throws on any line shorter than 36 characters.
        var month = Convert.ToInt32(line.Substring(19, 2));
        var year = Convert.ToInt32(line.Substring(22, 4));
        var hour = Convert.ToInt32(line.Substring(27, 2));
        var minute = Convert.ToInt32(line.Substring(30, 2));

        // An impossible date, such as day 31 in month 2, throws ArgumentOutOfRangeException here.
        var workTime = new DateTime(year, month, day, hour, minute, 0);

        var isTerminalOut = Convert.ToInt32(line.Substring(33, 1));
        var isOfficialOut = Convert.ToInt32(line.Substring(35, 1));
        
        // Only the digit 1 sets a flag; any other digit at positions 33 or 35 leaves it false.
        model.Exit = isTerminalOut == 1;
        model.BusinessExit = isOfficialOut == 1;
        model.CardId = userCardId;
        model.DateTime = workTime;

        return model;
    }
}
