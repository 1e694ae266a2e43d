/*
 * Turns the current UTC date plus a day offset into a challenge seed and calendar fields.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DailySeedGenerator : MonoBehaviour
{
    public int testMod;
    public int GenerateDailySeed(int dayModifier = 0)
    {
        var date = DateTime.UtcNow.AddDays(dayModifier);
        var stampTicks = date.Date.Ticks;
        // Takes the ticks of midnight, shifts them right by 10 and casts to int, which keeps the
        // low 32 bits in an unchecked context. Every time within one UTC day gives the same seed.
        return (int)(stampTicks >> 10);
    }

    public int GenerateWeekNumber(int dayModifier = 0)
    {
        var date = DateTime.UtcNow.AddDays(dayModifier);
        var dFI = new CultureInfo("en-US");
        var cal = dFI.Calendar;
        // Weeks start on Monday, and week 1 is the week that contains January 1.
        var week = cal.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        var dayOfYear = cal.GetDayOfYear(date);
        return week;
    }

    public void SetChallengeSeed(ChallengeData challenge, int dayModifier)
    {
        var date = DateTime.UtcNow.AddDays(dayModifier);
        var dailySeed = (int)(date.Date.Ticks >> 10);
        challenge.seed = dailySeed;
        challenge.dayOfWeek = (int)date.DayOfWeek;
        challenge.dayOfYear = date.DayOfYear;
    }

    private void LogSeed()
    {
        var seed = GenerateDailySeed(testMod);
        Debug.Log($"Daly Seed is {seed}");
    }

    private void LogWeeklySeed()
    {
        var seed = GenerateWeekNumber(testMod);
        Debug.Log($"Weekly Seed is {seed}");
    }
}
