/*
 * Runs the game with a main script that prints each dispatched event as 'got id param', drives the
 * network Lua state with send_thread_msg and waits on the log for its replies. Server launches a
 * python game-server script and reads its port from the first line the script prints; tests that
 * connect start it before the game. The last test swaps in a voice-file network.lua and copies the
 * shipped one back afterwards.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using Xunit;

// The network Lua state on its own thread (CMainwork → CNetworkMonitor), its messages
// with the main state, against the game-server stand-in (stubs/GameServer); voice files in that state.
public class NetworkTests
{
    const string Main = @"
function Execute_init(p) end
function Execute_eventDispatch(id, p) print('got ' .. id .. ' ' .. tostring(p)) end";

    /// <summary>
    /// The loopback address as text, used to build the 'host:port' string for connect.
    /// </summary>
    static readonly string Host = IPAddress.Loopback.ToString();

    // The game-server stand-in on a free loopback port.
    static Process Server(out int port)
    {
        // The script must print its port as the first line of output, or int.Parse throws.
        Process p = Process.Start(new ProcessStartInfo("python3", Path.Combine(Run.Root, "stubs/GameServer/server.py")) { RedirectStandardOutput = true });
        port = int.Parse(p.StandardOutput.ReadLine());
        // Kills the server when the test process exits, so a server a test leaves running does not
        // outlive the run.
        System.AppDomain.CurrentDomain.ProcessExit += (s, e) => p.Kill();
        return p;
    }

    static void StartNet()
    {
        Run.Start(Main);
        // Waits until the network state logs that its script is running before any message is
        // sent.
        Run.Until(() => Run.Logged("network script started"));
    }

    [Fact]
    public void TheNetworkScriptConnectsSendsGetsTheAnswerAndIsToldOfTheClose()
    {
        int port;
        Server(out port);
        StartNet();
        // connect takes host and port as one 'host:port' string.
        Run.Lua("send_thread_msg('connect', '" + Host + ":" + port + "')");
        Run.Until(() => Run.Logged("got NET_STATE success"));
        // '4660:hello' is a protocol id and a body. Getting the same text back as NET_PROTOCOL
        // shows a full round trip through the server.
        Run.Lua("send_thread_msg('send', '4660:hello')");
        Run.Until(() => Run.Logged("got NET_PROTOCOL 4660:hello"));
        Run.Lua("send_thread_msg('close')");
        Run.Until(() => Run.Logged("got NET_STATE Connection Closed"));
    }

    [Fact]
    public void ARefusedConnectAPacketSentBeforeTheConnectionAndTheServersCloseAreReported()
    {
        // A free port with no listener, so the connect is refused.
        int closed = Run.FreePort();
        int port;
        Process server = Server(out port);
        StartNet();
        Run.Lua("send_thread_msg('connect', '" + Host + ":" + closed + "')");
        Run.Until(() => Run.Logged("got NET_STATE fail"));
        // sent with the connect, it waits for the connection; 2000 bytes take the long header and several reads
        Run.Lua("send_thread_msg('connect', '" + Host + ":" + port + "') send_thread_msg('send', '7:' .. string.rep('a', 2000))");
        Run.Until(() => Run.Logged("got NET_PROTOCOL 7:" + new string('a', 2000)));
        // the refused connect was reported once
        Assert.Equal(new[] { "got NET_STATE fail", "got NET_STATE success" }, Run.Log.FindAll(l => l.StartsWith("got NET_STATE")));
        server.Kill();
        // Killing the server drops the connection from the server's side, which must be reported
        // as 'close connection'.
        Run.Until(() => Run.Logged("got NET_STATE close connection"));
    }

    [Fact]
    public void BackToStartViewReleasesTheNetworkStateAndTheNextGameStartsAFreshOne()
    {
        StartNet();
        CMainwork.getInstance().backToStartView();
        // A second start message shows that a new network state was made after the first was
        // released.
        Run.Until(() => Run.Log.FindAll(l => l == "network script started").Count == 2);
    }

    [Fact]
    public void AVoiceFileBecomesABufferHandleAndGoesBackToAFile()
    {
        // The copy of network.lua under Run.Data is overwritten here and restored in finally.
        string net = Run.Data + "/StreamingAssets/lua/network.lua";
        File.WriteAllText(net, @"
function Execute_init() end
function Execute_protocol() end
function Execute_eventDispatch(id, path)
    local dir = VoiceFile.getPathVoiceCache()
    if id == 'clear' then VoiceFile.clearVoiceCache() send_thread_msg('CLEARED', tostring(VoiceFile.checkFileExists(dir .. '/out.amr'))) return end
    VoiceFile.checkDirectoryAndCreate(dir)
    local h = VoiceFile.fileToBytes(path)
    VoiceFile.BytesToFile(h, dir .. '/out.amr')
    VoiceFile.BytesToFile(h + 1000, dir .. '/none.amr')
    -- a number past 32 bits goes into a bytes buffer and comes back as the same number
    local n = CLuaGlobalBufferFilter.createBytesBuffer(9)
    CLuaGlobalBufferFilter.writenumber(n, 2^40 + 5)
    send_thread_msg('VOICE', CLuaGlobalBufferFilter.get_buffer_size(h) .. ' ' .. tostring(VoiceFile.checkFileExists(dir .. '/out.amr')) .. ' ' .. CLuaGlobalBufferFilter.readnumber(n))
end");
        try
        {
            Run.Start(Main);
            // Holds 0 and 255 bytes, so the round trip must keep the raw byte values.
            byte[] voice = { 0, 1, 2, 255, 0, 128 };
            File.WriteAllBytes(Run.Persistent + "/in.amr", voice);
            Run.Lua("send_thread_msg('voice', '" + Run.Persistent + "/in.amr')");
            // 6 is the size of the handle's buffer, true means out.amr was written, and 2^40 + 5 =
            // 1099511627781 came back intact.
            Run.Until(() => Run.Logged("got VOICE 6 true 1099511627781"));
            Assert.Equal(voice, File.ReadAllBytes(GlobalPath.PATH_VOICE_CACHE + "/out.amr"));
            // h + 1000 names no buffer, so writing it logs this message and creates no file.
            Assert.True(Run.Logged("Voice Data is Missing"));
            Assert.False(File.Exists(GlobalPath.PATH_VOICE_CACHE + "/none.amr"));
            Run.Lua("send_thread_msg('clear')");
            // After the clear, out.amr no longer exists.
            Run.Until(() => Run.Logged("got CLEARED false"));
        }
        finally
        {
            // Restores the shipped network.lua even when an assertion has failed.
            File.Copy(Path.Combine(Run.Root, "data/StreamingAssets/lua/network.lua"), net, true);
        }
    }
}
