using System.Threading;
using Xunit;

// The SDK bridge (scene 1's SDKEnter) answers false with no SDK here; queued calls run on the main thread.
public class SdkTests
{
    [Fact]
    public void SdkCallsAreFalseHereAndQueuedDelegatesRunOnceOnTheMainThread()
    {
        Run.Start(MainScriptTests.Script);
        Assert.Equal(new object[] { false, false, false },
            Run.Lua("return SDKEnter.staticCall('login', 'a', nil), SDKEnter.tryCall('pay'), SDKEnter.getInstance():call('share', 1, 2)"));

        int main = Thread.CurrentThread.ManagedThreadId, ranOn = 0, runs = 0;
        Thread worker = new Thread(() => SDKEnter.getInstance().AddDelegateCall(() => { ranOn = Thread.CurrentThread.ManagedThreadId; runs++; }));
        worker.Start();
        worker.Join();
        Assert.Equal(0, ranOn);
        Run.Frames(3);
        Assert.Equal(main, ranOn);
        Assert.Equal(1, runs);
    }
}
