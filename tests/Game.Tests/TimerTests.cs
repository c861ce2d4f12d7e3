using LuaInterface;
using Xunit;

// Job 6: Lua timers fire as frames pass; stop, start and remove work; the clock functions answer.
public class TimerTests
{
    [Fact]
    public void ATimerFiresItsCountAndCanBeStoppedStartedAndRemoved()
    {
        Run.Start(MainScriptTests.Script);
        Run.Lua(@"
            fired, loops = 0, 0
            once = CLTimer.addTimer(0.1, function() fired = fired + 1 end, false, 3)
            forever = CLTimer.addTimer(0.1, function() loops = loops + 1 end, false, 0)");
        Run.Frames(30);
        Assert.Equal(3.0, Run.Lua("return fired")[0]);
        double loops = (double)Run.Lua("CLTimer.stopTimer(forever) return loops")[0];
        Assert.True(loops >= 9);
        Run.Frames(10);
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
        Assert.Equal("1970", r[0]);
        Assert.Equal(1970.0, r[1]);
        Assert.Equal(true, r[2]);
        Assert.Equal(true, r[3]);
    }
}
