/*
 * Drives CLTimer from Lua, both in the test host and in a separately started player process. It
 * covers timers with a fire count, stopping, starting and removing them, the date and clock
 * helpers, and slow motion through the time scale. The time zone check runs the player with TZ set
 * and compares CLTimer's time of day with Lua's os.date in that process.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// Lua timers fire as frames pass; stop, start and remove work; the clock functions answer,
// also in another time zone; slow motion from CLTimer.
public class TimerTests
{
    [Fact]
    public void ATimerFiresItsCountAndCanBeStoppedStartedAndRemoved()
    {
        Run.Start(MainScriptTests.Script);
        // A count of 3 ends the first timer after three firings; a count of 0 keeps the second one
        // firing until it is removed.
        Run.Lua(@"
            fired, loops = 0, 0
            once = CLTimer.addTimer(0.1, function() fired = fired + 1 end, false, 3)
            forever = CLTimer.addTimer(0.1, function() loops = loops + 1 end, false, 0)");
        Run.Frames(30);
        Assert.Equal(3.0, Run.Lua("return fired")[0]);
        double loops = (double)Run.Lua("CLTimer.stopTimer(forever) return loops")[0];
        Assert.True(loops >= 9);
        Run.Frames(10);
        // A stopped timer does not fire, but startTimer brings it back; removeTimer ends it for
        // good, as the last check shows.
        Assert.Equal(loops, Run.Lua("return loops")[0]);
        Run.Lua("CLTimer.startTimer(forever)");
        Run.Frames(10);
        double resumed = (double)Run.Lua("CLTimer.removeTimer(forever) return loops")[0];
        Assert.True(resumed > loops);
        Run.Frames(10);
        Assert.Equal(resumed, Run.Lua("return loops")[0]);
    }

    [Fact]
    public void TheClockFunctionsAnswer()
    {
        Run.Start(MainScriptTests.Script);
        object[] r = Run.Lua(@"
            local t = CLTimer.getOneTimeArray('86400')
            local now = CLTimer.getDateTimeNow()
            return CLTimer.formatTime(86400, 'yyyy'), t[0], now.Year > 2000, CLTimer.getSystemSeconds() > 0");
        // 86400 seconds is one day after the Unix epoch, which is still 1970 in any time zone.
        Assert.Equal("1970", r[0]);
        Assert.Equal(1970.0, r[1]);
        Assert.Equal(true, r[2]);
        Assert.Equal(true, r[3]);

        // Scale 0.2, held 0.4 s, with 0.3 s to cross; within 30 frames the scale reaches 0.2 and
        // is back at 1.
        Run.Lua("CLTimer.setScaleMotion(0.2, 0.4, 0.3)");
        float least = 1;
        for (int i = 0; i < 30; i++) { Run.Frames(1); least = Math.Min(least, Time.timeScale); }
        Assert.Equal(0.2f, least, 4);
        Assert.Equal(1f, Time.timeScale);

        // The player run with TZ set: seconds and milliseconds of the day agree with Lua's os.date.
        File.WriteAllText(Run.Data + "/StreamingAssets/lua/main.lua", @"function Execute_init(p) local t = os.date('*t')
            print('clock ' .. CLTimer.getSystemTimes() .. ' ' .. CLTimer.getTodayTotalMilliseconds() .. ' ' ..
                t.hour * 3600 + t.min * 60 + t.sec .. ' ' .. os.time() - os.time(os.date('!*t'))) end");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Player).Assembly.Location + " --frames 300 --data " + Run.Data + " --persistent " + Run.Persistent) { RedirectStandardOutput = true };
        start.Environment["TZ"] = "Asia/Shanghai";
        using (Process player = Process.Start(start))
        {
            string line;
            while (!(line = player.StandardOutput.ReadLine()).StartsWith("clock ")) { }
            player.Kill();
            double[] v = Array.ConvertAll(line.Substring(6).Split(' '), n => double.Parse(n, CultureInfo.InvariantCulture));
            // os.time() - os.time(os.date('!*t')) is the zone's offset from UTC in seconds: 8 h ×
            // 3600 = 28800 for Asia/Shanghai.
            Assert.Equal(28800, v[3]);
            // os.date is read before the CLTimer calls, so their seconds of the day match it or
            // run up to two seconds ahead.
            Assert.InRange(v[0] - v[2], 0, 2);
            Assert.InRange(v[1] / 1000 - v[2], 0, 2);
        }
    }
}
