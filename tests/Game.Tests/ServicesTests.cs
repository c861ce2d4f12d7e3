using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using UnityEngine;
using Xunit;

// The service classes from Lua through the wraps, HTTP and check points against the
// loopback server, the debug console, and engine collections read and written from Lua.
public class ServicesTests
{
    const string Script = "function Execute_init(p) end function Execute_eventDispatch(id, p) ev = p print('got ' .. id .. ' ' .. tostring(p)) end";

    [Fact]
    public void LuaUsesTheServiceClassesThroughTheWraps()
    {
        Run.Start(Script);
        object[] r = Run.Lua(@"
            local ini = IniFile.New()
            ini:open_string('[a]\nk=v\nn=3')
            GlobalConfigure.set_value('SERVICES_TEST', 'on')
            local face = CFaceManager.getInstance():getFaceData(CFaceManager.Chr(CFaceManager.startAscii + 3), 0)
            return GlobalPath.PATH_LUA, GlobalPath.Settings:getString('app settings', 'language', ''), ini:getString('a', 'k', ''),
                ini:getInt('a', 'n', 0), CMathX.Distance({x=0,y=0,z=0}, {x=3,y=4,z=0}), Helper.md5('abc'), face.face,
                GlobalLanguage.LValue('LAN_Confirm'), CHttpHelper.getInstance() ~= nil");
        Assert.Equal(new object[] { GlobalPath.PATH_LUA, "en", "v", 3.0, 5.0, "900150983CD24FB0D6963F7D28E17F72", 1.0, GlobalLanguage.LAN_Confirm, true }, r);
        Assert.Equal("on", GlobalConfigure.get_value("SERVICES_TEST"));
    }

    [Fact]
    public void HttpRepliesFromTheLoopbackServerReachTheLuaCallbacksAndCheckPointsAreConfirmed()
    {
        // The boot's check points go to a server of our own, which answers each with its id.
        Run.Clean();
        int port = Run.FreePort();
        List<string> points = new List<string>();
        TcpListener server = CheckPointServer(port, points);
        string ini = Run.Data + "/StreamingAssets/Settings.ini", shipped = File.ReadAllText(ini);
        File.WriteAllText(ini, shipped.Replace("check_point_url=", "check_point_url=http://127.0.0.1:" + port + "/cp?game=1"));
        try { Run.Start(Script); }
        finally { File.WriteAllText(ini, shipped); }
        File.WriteAllText(Run.Server + "/hello.txt", "hi");
        Run.Lua(@"res = {}
            local h, base = CHttpHelper.getInstance(), GlobalPath.ASSET_UPGRADE_PATH
            h:AsynWebRequest(base .. 'hello.txt', function(code, text) res.ok = code .. ' ' .. text end)
            h:AsynWebRequest(base .. 'missing.txt', 2000, function(code, text) res.missing = code end)
            h:getRequest(base .. 'hello.txt', function(text) res.body = text end)
            h:PingAsyn('127.0.0.1', 1000, function(failed, ip, ms) res.ping = ip end)
            res.bad = select(2, pcall(h.AsynWebRequest, h, base, 'not a function'))
            CHttpHelper.SendInformationPoint('lua', 'v 1', 'info')");
        Run.Until(() => (bool)Run.Lua("return res.ok ~= nil and res.missing ~= nil and res.body ~= nil and res.ping ~= nil")[0]);
        Assert.Equal(new object[] { "200 hi", 404.0, "hi", "127.0.0.1" }, Run.Lua("return res.ok, res.missing, res.body, res.ping"));
        Assert.Contains("HttpRequsetCallback", (string)Run.Lua("return res.bad")[0]);

        string log = Run.Persistent + "/process.log";
        Run.Until(() => File.Exists(log) && File.ReadAllText(log).Contains("lua=1"));
        // Confirmed points are not sent again: the server hears nothing for two resend rounds. A point
        // is sent each round until its answer is handled, so a slow round may bring it twice before that.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        int heard = -1;
        Run.Until(() =>
        {
            lock (points)
                if (points.Count != heard) { heard = points.Count; clock.Restart(); }
            return clock.ElapsedMilliseconds > 1200;
        });
        lock (points)
        {
            Assert.Contains("?game=1&platform=0&playerid=0&funcid=lua&imei=&funcvalue=v%201&crash=info", points);
            Assert.Contains(points, q => q.Contains("funcid=3.2&"));
            foreach (string q in points)
                Assert.Contains(HttpUtility.ParseQueryString(q)["funcid"] + "=1\n", File.ReadAllText(log));
        }

        // With the server down a point stays queued, and is sent again once it is back.
        server.Stop();
        Run.Lua("CHttpHelper.SendInformationPoint('later')");
        clock.Restart();
        Run.Until(() => clock.ElapsedMilliseconds > 1200);
        server = CheckPointServer(port, points);
        Run.Until(() => File.ReadAllText(log).Contains("later=1"));
        server.Stop();
        lock (points) Assert.Contains(points, q => q.Contains("funcid=later&"));
    }

    // Answers each check point with its id (funcid), which confirms it; keeps each query. A plain
    // listener on a thread of its own: CHttpHelper's requests wait on pool threads, so a server that
    // needs the pool would answer late and points would be sent again.
    static TcpListener CheckPointServer(int port, List<string> points)
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, port);
        server.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient c = server.AcceptTcpClient())
                    {
                        StreamReader request = new StreamReader(c.GetStream());
                        string query = request.ReadLine().Split(' ')[1];
                        while (request.ReadLine() != "") { }
                        query = query.Substring(query.IndexOf('?'));
                        lock (points) points.Add(query);
                        string id = HttpUtility.ParseQueryString(query)["funcid"];
                        c.GetStream().Write(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + id.Length + "\r\nConnection: close\r\n\r\n" + id));
                    }
            }
            catch (System.Exception) { }     // stopped
        }) { IsBackground = true }.Start();
        return server;
    }

    [Fact]
    public void TheDebugConsoleKeepsCAndLuaLogsShowsThemAndWritesItsFileOnPause()
    {
        Run.Start(Script);
        Run.Lua("GlobalConfigure.set_value('NET_LOG_IP', '127.0.0.1')");
        // SHOW_LOG=0: the scene's console is off until each corner is held over 4 s (left top, right bottom,
        // left bottom, right top), each pressed within 2 s of the last
        Assert.False(DebugConsole.IsActive);
        foreach (string corner in new[] { "100 600", "1180 100", "100 100", "1180 600" })
        {
            Player.Input("1 touch 0 " + corner + " began");
            Run.Frames(1);
            Thread.Sleep(4200);
            Player.Input("2 touch 0 " + corner + " ended");
            Run.Frames(2);
        }
        Assert.True(DebugConsole.IsActive);
        Player.Input("1 gui Console");
        Run.Frames(2);
        Assert.True(DebugConsole.IsHide);
        Assert.True(Run.Logged("got DEBUG_DISPLAY_CONSOLE true"));

        // The net log shows every kept message on a PC viewer at NET_LOG_IP:8001.
        using (UdpClient viewer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8001)))
        {
            viewer.Client.ReceiveTimeout = 5000;
            Player.Input("1 gui set net log");
            Run.Frames(1);
            Debug.Log("from C#");
            Run.Lua("DebugConsole.Log('from Lua', 1) DebugConsole.logIO('saved line', 'services_io')");
            IPEndPoint from = null;
            Assert.Equal("1|Log: from C#\n", Encoding.UTF8.GetString(viewer.Receive(ref from)));
            Assert.Equal("1|Log: from Lua\n", Encoding.UTF8.GetString(viewer.Receive(ref from)));
        }
        Assert.False((bool)Run.Lua("DebugConsole.IsLogNet = false DebugConsole.IsHide = false return pcall(DebugConsole.Log, 'one argument')")[0]);

        Player.Input("1 pause");
        Run.Frames(1);
        Assert.Equal("saved line\n", File.ReadAllText(Run.Persistent + "/services_io.txt"));
    }

    [Fact]
    public void LuaReadsAndWritesAViewsDataTableAndItsList()
    {
        Run.Start(Script);
        CMonViewBase view = new GameObject("BagView").AddComponent<CMonViewBase>();
        view.createOneProperty("gold", 10, null);
        view.createOneProperty("items", CMyDataTable.CreateList("string"), null);
        view.sendEvent("OPEN_BAG", null, null, 0, "MAIN");

        object[] r = Run.Lua(@"
            local d = ev.m_dicViewData
            local items = TableData.GetKeyValue(d, 'items')
            TableData.AddListValue(items, 'sword') TableData.AddListValue(items, 'shield') TableData.AddListValue(items, 'bow')
            TableData.RemoveListValue(items, 1)
            TableData.AddKeyValue(d, 'gold', 25) TableData.AddKeyValue(d, 'name', 'bag') TableData.RemoveKeyValue(d, 'name')
            local t = TableData.GetListTable(items)
            return TableData.GetKeyValue(d, 'gold'), TableData.GetListValue(items, 1), t.Count, t[0], TableData.GetDictionaryTable(d).Count,
                TableData.GetKeyValue(d, 'none'), TableData.GetCount('not a collection')");
        Assert.Equal(new object[] { 25.0, "bow", 2.0, "sword", 2.0, null, 0.0 }, r);
        Assert.Equal(new[] { "sword", "bow" }, (System.Collections.Generic.List<string>)view.dataDic["items"]);
    }

    [Fact]
    public void TableCellsConvertToTheirColumnTypes()
    {
        System.Reflection.MethodInfo getOneValue = typeof(CMyDataTable).Assembly.GetType("CDataRead").GetMethod("getOneValue");
        object Cell(System.Type t, object v) { return getOneValue.Invoke(null, new[] { t, v }); }
        Assert.Equal(2.5, Cell(typeof(double), "2.5"));
        Assert.Equal(7, Cell(typeof(int), 7.0));
        Assert.Equal(new Vector3(1, 2, 3), Cell(typeof(Vector3), "1,2,3"));
        Assert.Equal(LogType.Warning, Cell(typeof(LogType), "warning"));
        Assert.Equal(false, Cell(typeof(bool), "1"));
        Assert.Null(Cell(typeof(string), null));
    }
}
