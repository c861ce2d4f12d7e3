using System.IO;
using UnityEngine;
using Xunit;

// Views from placeholder bundles, refresh by event, pooled grids, the message box, paging,
// drag and drop, links, bars, atlases and tooltips, with their events reaching the main script.
public class UITests
{
    const string Script = @"
function Execute_init() end
function Execute_eventDispatch(id, p)
    if type(p) == 'userdata' and p.m_strBtnKey then print('got ' .. id .. ' ' .. p.m_strBtnKey .. ' ' .. tostring(p.param) .. ' ' .. p.pos)
    else print('got ' .. id .. ' ' .. tostring(p)) end
end";

    // A placeholder bundle in the UI folder, where ResourceMgr.load('ui_...') and getAtlas look.
    static void Bundle(string name, string lines)
    {
        Run.Bundle(GlobalPath.TAG_UI + "/" + name, "[" + name + "]\n" + lines);
    }

    static GameObject Lua(string chunk) { return ((Component)Run.Lua(chunk)[0]).gameObject; }

    [Fact]
    public void AViewIsRefreshedAndItsClicksReachTheMainScript()
    {
        Run.Start(Script);
        Bundle("ui_Login", ". : UIPanel, CMonViewBase, CRefreshView\nname : UILabel\nok : UIButton, BoxCollider\nnick : UIInput, BoxCollider, Transform(localPosition=(0, 100, 0))\nnick/label : UILabel(refreshEvent=NICK)\n");
        Run.Lua(@"local go = ResourceMgr.load('ui_Login') go.transform:SetParent(CMonUIManager.getInstance().m_goRoot.transform, false)
            view, rv = go:GetComponent('CMonViewBase'), go:GetComponent('CRefreshView')
            view.cRefreshView = rv rv.strViewName = 'Login' CMonUIManager.AddViewBase('Login', view) view:init()
            name = go.transform:Find('name'):GetComponent('UILabel') rv:addEvent('NAME', name)
            rv:refresh('NAME', {'text', 'Bob'})
            ok = go.transform:Find('ok'):GetComponent('UIButton') ok.eventID = 'LOGIN' ok.param = 'x' ok.sendType = 1");
        Assert.Equal("Bob", Lua("return name").GetComponent<UILabel>().text);
        // a tap on the button's screen position (the view sits at the centre)
        Player.Input("1 touch 0 640 360 began\n2 touch 0 640 360 ended\n3 touch");
        Run.Frames(3);
        Assert.True(Run.Logged("got LOGIN ok x 0"));
        // a tap selects the text field above it and the keyboard's text reaches the view's data
        Player.Input("1 touch 0 640 460 began\n2 touch 0 640 460 ended\n3 type Bob Lee");
        Run.Frames(3);
        Assert.Equal("Bob Lee", Run.Lua("return TableData.GetKeyValue(view.dataDic, 'NICK')")[0]);

        object[] r = Run.Lua(@"local ui = CMonUIManager.getInstance()
            ui:sendEvent('Login', 'BOTH_EV', nil, 'y', 3, 'BOTH') ui:sendEvent('Nobody', 'LOST', nil, 'y', 3, 'MAIN')
            return pcall(CMonUIManager.AddViewBase, 'x', 5), pcall(ui.sendEvent, ui, 'Login', 'E', 4, nil, 0, 'MAIN')");
        Assert.True(Run.Logged("got BOTH_EV  y 3"));
        Assert.False(Run.Logged("LOST"));
        Assert.Equal(new object[] { false, false }, new object[] { r[0], r[1] });
    }

    [Fact]
    public void AGridPlacesPoolsRefreshesAndRenumbersItsItems()
    {
        Run.Start(Script);
        // the grid's panel has no scroll view
        Bundle("ui_List", ". : UIPanel, CMonViewBase, CRefreshView\ngrid : CMonGrid(parentPanel=@.)\nback : UISprite\n");
        Bundle("ui_Row", ". : UIWidget, CRefreshItem, CRefreshView\nname : UILabel\nbtn : UIButton\n");
        object[] r = Run.Lua(@"local go = ResourceMgr.load('ui_List')
            local view, rv = go:GetComponent('CMonViewBase'), go:GetComponent('CRefreshView')
            view.cRefreshView = rv rv.strViewName = 'List' CMonUIManager.AddViewBase('List', view)
            grid = go.transform:Find('grid'):GetComponent('CMonGrid')
            grid.itemFileName = 'Row' grid.size = 3 grid.lineCount = 2 grid.spaceRow = 10 grid.spaceColumn = 30
            grid.widgetBack = go.transform:Find('back'):GetComponent('UISprite') grid.isCenter = true rv:addEvent('ROWS', grid)
            view:init()
            for i = 0, 2 do
                local item = grid.lstItems[i]
                item:GetComponent('CRefreshView'):addEvent('ROW', item.transform:Find('name'):GetComponent('UILabel'))
                local b = item.transform:Find('btn'):GetComponent('UIButton') b.eventID = 'PICK' b.sendType = 1
            end
            rv:refresh('ROWS', {'ROW', 2, 'text', 'two'})
            local p, c = grid.lstItems[2].transform.localPosition, grid.transform.localPosition
            return p.x, p.y, grid.widgetBack.width, grid.widgetBack.height, c.x, c.y, grid.lstItems[1].transform:Find('name'):GetComponent('UILabel').text");
        // two columns 110 apart and two rows 130 apart, growing down: the background and the centring follow
        Assert.Equal(new object[] { 0.0, -130.0, 210.0, 230.0, -110.0, 130.0, "two" }, r);

        // the first item goes back to the pool: the others move up and report their new place
        Run.Lua("grid:delItemIndex(0)");
        Lua("return grid.lstItems[0].transform:Find('btn')").SendMessage("OnClick");
        Assert.True(Run.Logged("got PICK btn  1"));

        // five items in columns of two: three columns wide, two rows high
        r = Run.Lua("grid.m_eExtendType = 1 grid:addToCount(5) grid:updateAllItemPlace() return grid.widgetBack.width, grid.widgetBack.height, grid.lstItems[4].transform.localPosition.x");
        Assert.Equal(new object[] { 320.0, 230.0, 220.0 }, r);
        // at half scale the background and the centring take the items' drawn size
        r = Run.Lua("grid.scale = 0.5 grid:updateAllItemPlace() local c = grid.transform.localPosition return grid.widgetBack.width, grid.widgetBack.height, grid.lstItems[4].transform.localPosition.x, c.x, c.y");
        Assert.Equal(new object[] { 170.0, 130.0, 120.0, -90.0, 80.0 }, r);
    }

    static GameObject Box { get { return GameObject.Find("UI Root/ui_MessageBox(Clone)"); } }

    [Fact]
    public void TheMessageBoxShowsInTheGameSceneAndRoutesItsButtons()
    {
        Run.Start(Script);
        CMessageBox.showLR("Sure?", "Yes", "No", "main", "BOX_YES", "BOX_NO");
        Run.Frames(2);
        Assert.Equal("Sure?", Box.transform.Find("info").GetComponent<UILabel>().text);
        // a tap on the left button, at UI (-120, -100) from the screen's centre
        Player.Input("1 touch 0 520 260 began\n2 touch 0 520 260 ended\n3 touch");
        Run.Frames(3);
        Assert.True(Run.Logged("got BOX_YES nil"));
        Assert.Null(Box);

        // a script error box from Lua: its button goes back to the start, and the next game scene shows boxes again
        Run.Lua("DebugConsole.LogError('boom', 2, 'CMainwork', 'backToStartView')");
        Run.Frames(2);
        Assert.Equal(GlobalLanguage.LAN_ERROR_Script_Exception, Box.transform.Find("info").GetComponent<UILabel>().text);
        Player.Input("1 touch 0 640 260 began\n2 touch 0 640 260 ended\n3 touch");
        Run.Frames(2);
        Assert.Null(CMainwork.getInstance());
        Run.Until(() => CMainwork.getInstance() != null && CLuaMain.getInstance().luaBase != null);
        CMessageBox.show("Again", "OK", "main", "AGAIN");
        Run.Frames(2);
        Assert.Equal("Again", Box.transform.Find("info").GetComponent<UILabel>().text);
    }

    [Fact]
    public void PagesDragsLinksAndBarsReportToTheMainScript()
    {
        // the network script shows what reaches it; the shipped one is back once it is read
        string net = Run.Data + "/StreamingAssets/lua/network.lua";
        File.WriteAllText(net, "function Execute_init() print('net ready') end\nfunction Execute_eventDispatch(id, p) print('net ' .. id .. ' ' .. tostring(p[1]) .. ' ' .. tostring(p[2])) end");
        Run.Start(Script);
        Run.Until(() => Run.Logged("net ready"));
        File.Copy(Path.Combine(Run.Root, "data/StreamingAssets/lua/network.lua"), net, true);
        Bundle("ui_Bag", ". : CMonViewBase, CRefreshView\npages : UIPanel, CDragPageView\npages/area : CDragPage, BoxCollider\nlink : UILabel, CMonClickLabel\nbar : UISlider\n" +
            "item : CMonDragDropItem(m_strEventID=DROP; eventData=sword), BoxCollider, Transform(localPosition=(-200, 0, 0))\nslot : CMonDragDropItem(m_strEventID=SLOT), BoxCollider, Transform(localPosition=(200, 0, 0))\n" +
            "move : CMonDragDropItem(m_strEventID=MOVE; eventData=shield; dropModel=false), BoxCollider, Transform(localPosition=(-200, -150, 0))\nmove/icon : CDragHide\n" +
            "count : CNumChangeExf(startNumLbl=@count/n; eventID=COUNTED; sendType=MAIN)\ncount/n : UILabel\n");
        Run.Lua("go = ResourceMgr.load('ui_Bag') go.transform:SetParent(CMonUIManager.getInstance().m_goRoot.transform, false)");
        Run.Frames(1);
        Run.Lua(@"pages = go.transform:Find('pages'):GetComponent('CDragPageView') pages.strEventID = 'PAGE' pages.sendType = 'MAIN' pages:setPageSize(2)
            link = go.transform:Find('link'):GetComponent('CMonClickLabel') link.strEventID = 'LINK' link.sendType = 'BOTH'
            link.lblTarget = link.gameObject:GetComponent('UILabel') link.lblTarget.text = '[url=hero]Hero[/url] x' link.lblTarget.width = 32 link.lblTarget.height = 16
            bar = go.transform:Find('bar'):GetComponent('UISlider') bar.value = 0
            bar:smoothToVaule(0.2, 0.5, function(b) print('bar at ' .. b.value) end)
            go.transform:Find('count'):GetComponent('CNumChangeExf'):startCount(10, -3)");
        // a swipe to the left turns to page 2
        Player.Input("1 touch 0 640 360 began\n2 touch 0 590 360 moved\n3 touch 0 540 360 ended\n4 touch");
        Run.Frames(4);
        // a drag from the item starts a copy for the script to dress; the copy follows the finger and,
        // dropped on the slot, tells the network script and goes
        Player.Input("1 touch 0 440 360 began\n2 touch 0 640 400 moved\n3 touch 0 840 360 moved\n4 touch 0 840 360 ended\n5 touch");
        Run.Frames(3);
        Assert.Equal(new Vector3(200, 0, 0), GameObject.Find("CMonDragDropItem").transform.localPosition);
        Run.Frames(2);
        Assert.Null(GameObject.Find("CMonDragDropItem"));
        Run.Until(() => Run.Logged("net DROP sword SLOT"));
        // an item that drags itself is kept when dropped, and its child hidden during the drag shows again
        Player.Input("1 touch 0 440 210 began\n2 touch 0 640 290 moved\n3 touch 0 840 360 moved\n4 touch 0 840 360 ended\n5 touch");
        Run.Frames(5);
        Run.Until(() => Run.Logged("net MOVE shield SLOT"));
        Assert.NotNull(GameObject.Find("UI Root/ui_Bag/move/icon"));
        // a click on the link's text sends its url
        UICamera.lastHit = new RaycastHit();
        Lua("return link").SendMessage("OnClick");
        Run.Frames(60);
        Assert.True(Run.Logged("got PAGE 2"));
        Assert.True(Run.Logged("got DRAG_DROP_MODEL CMonDragDropItem"));
        Assert.True(Run.Logged("got LINK hero"));
        Assert.True(Run.Logged("bar at 0.5"));
        // with no total time set, a negative add counts down in one step and then reports
        Assert.Equal("7", GameObject.Find("UI Root/ui_Bag/count/n").GetComponent<UILabel>().text);
        Assert.True(Run.Logged("got COUNTED "));
    }

    [Fact]
    public void AtlasesAreCachedTooltipsStayOnScreenAndTextIsSaved()
    {
        Run.Start(Script);
        Bundle("atlas_icons", ". : UIAtlas\n");
        object[] r = Run.Lua(@"local ui = CMonUIManager.getInstance()
            local a = ui:getAtlas('atlas_icons')
            local right, low = ui:GetShowPlace({x = 1270, y = 10, z = 0}, {x = 50, y = 50}, {x = 10, y = 10}), ui:GetShowPlace(100, 100, 0, 50, 50, 10, 10)
            ui:SaveFile('local t = 1', 'ui_saved')
            return tostring(a), a == ui:getAtlas('atlas_icons'), ui:getAtlas('atlas_none') == nil, right.x, right.y, low.x, low.y");
        // flipped to the left of and above a point near the bottom-right corner; right of and below a point inside
        Assert.Equal(new object[] { "atlas_icons (UIAtlas)", true, true, 590.0, -270.0, -510.0, -250.0 }, r);
        Assert.Equal("local t = 1", File.ReadAllText(Application.dataPath + "/ui_saved.lua"));
    }
}
