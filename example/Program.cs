/*
 * Builds one demo window that puts twelve controls from the _ChatPanel and _CustomChatPanel
 * namespaces on a four-column, three-row grid, fills each with sample items made from solid-colour
 * squares, and wires their events to a console logger. Place sets each control's bounds from its
 * grid cell and adds it to the form. Square supplies every placeholder image. Log turns an event
 * argument into one console line by reflecting over its public fields. Main runs on an STA thread
 * and ends in Application.Run, which blocks until the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.ChatSet;
using _ChatPanel.HaveSelectedItem;
using _ChatPanel.PathExpand;
using _ChatPanel.PhoneCombox;
using _ChatPanel.RelatedIssues;
using _ChatPanel.RichTextBoxEX;
using _CustomChatPanel;
using CloudSearchItem = _ChatPanel.CompanyCloudSearch.CloudSearchItem;
using GroupImageControl = _CustomChatPanel.GroupImage.GroupImage;
using Row = _ChatPanel.ChatSet.GroupDeatail.GroupDetailItemState;
using SetRow = _ChatPanel.ChatSet.ChatSetItem.ChatSetListItemState;

/// <summary>
/// One form hosting each control of the library, filled with a few items; every event is
/// written to the console.
/// </summary>
static class Program
{
    /// <summary>
    /// Returns a new size-by-size bitmap filled with one colour. The Graphics is disposed right
    /// after Clear, while the bitmap stays with the caller.
    /// </summary>
    static Image Square(int size, Color color)
    {
        var b = new Bitmap(size, size);
        using (var g = Graphics.FromImage(b)) g.Clear(color);
        return b;
    }

    /// <summary>
    /// Writes one line: the control name, then "(no args)" for null, the string itself when e is a
    /// string, or else every public field of e as name=value separated by spaces. Only fields are
    /// read, not properties, so an argument type that exposes just properties prints nothing after
    /// the colon.
    /// </summary>
    static void Log(string control, object e)
    {
        var parts = new List<string>();
        if (e != null)
            foreach (FieldInfo f in e.GetType().GetFields())
            {
                object v = f.GetValue(e);
                // Strings are IEnumerable of char, so they are excluded here to keep them whole.
                // Any other sequence is flattened to a comma list, so a list of "1" and "2" prints
                // as 1,2. A null field prints as name= with nothing after it.
                if (v is System.Collections.IEnumerable && !(v is string)) v = string.Join(",", ((System.Collections.IEnumerable)v).Cast<object>());
                parts.Add(f.Name + "=" + v);
            }
        Console.WriteLine(control + ": " + (e == null ? "(no args)" : e is string ? e : string.Join(" ", parts)));
    }

    /// <summary>
    /// Each cell is 310 by 250, with a 300-by-240 control at its top left, which leaves 10-pixel
    /// gaps. Column 3, row 2 lands at (940, 510) and ends at (1240, 750), inside the 1250-by-760
    /// client area. The same control is returned so the caller can keep configuring it.
    /// </summary>
    static T Place<T>(Form form, T c, int column, int row) where T : Control
    {
        c.Bounds = new Rectangle(10 + column * 310, 10 + row * 250, 300, 240);
        form.Controls.Add(c);
        return c;
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread, for example for the
    /// clipboard and drag-and-drop.
    /// </summary>
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "_ChatPanel controls", ClientSize = new Size(1250, 760), BackColor = Color.WhiteSmoke };
        Font font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        // These two 18-pixel squares are shared by the ChatSet and GroupDeatail rows and their
        // SlectedStatus properties, so both controls draw the very same bitmaps.
        Image off = Square(18, Color.Silver), on = Square(18, Color.LimeGreen);

        var menu = Place(form, new MenuClassify(new Dictionary<string, string> { { "产品", "" }, { "服务", "" } }, new List<string> { "手机", "电脑", "平板", "配件", "其他" }), 0, 0);
        // Setting Height after Place overrides the 240 that Place gave, so this control is shorter
        // than its grid cell.
        menu.Height = 108;
        menu.AddSubitem("服务", new List<string> { "维修", "咨询" });
        menu.ClickMenu += (s, e) => Log("MenuClassify", e);

        var quick = Place(form, new QuickEntryControl(), 1, 0);
        quick.Items.Add(new QuickEntryItem(Square(52, Color.Gray), "默认入口", true));
        for (int i = 0; i < 5; i++)
            quick.Items.Add(new QuickEntryItem(Square(52, Color.FromArgb(40 * i, 120, 200)), "快捷入口" + i, false, "0", "menu", "id" + i, "http://localhost/" + i, i % 2));
        quick.ClickSend += (s, e) => Log("QuickEntryControl", e);

        var members = Place(form, new GroupImageControl(), 2, 0);
        members.QingChuStatus1 = Square(12, Color.Gray);
        members.QingChuStatus2 = Square(12, Color.Red);
        members.ManagerMemid = "m0";
        // Twelve members, m0 to m11, are added, and ManagerMemid was set to m0, the first of them.
        for (int i = 0; i < 12; i++) members.Items.Add(new GroupImageItem("m" + i, "成员" + i, Square(38, Color.SteelBlue)));
        members.ClickVScroll += (s, e) => Log("GroupImage", e);

        var cloud = Place(form, new CompanyCloudSearch(), 3, 0);
        for (int i = 0; i < 8; i++) cloud.Items.Add(new CloudSearchItem("c" + i, "一家名字很长的企业" + i, Square(40, Color.Teal)));
        cloud.ClickVScroll += (s, e) => Log("CompanyCloudSearch", e);

        var picked = Place(form, new SelectedListBox(), 0, 1);
        picked.QingchuStatus1 = Square(24, Color.Gray);
        picked.QingchuStatus2 = Square(24, Color.Red);
        picked.QingchuStatus3 = Square(24, Color.DarkRed);
        picked.Items.Add(new SelectedItem("1", "张三", false, null));
        picked.Items.Add(new SelectedItem("g", "项目讨论组", true, new List<string> { "1", "2" }));
        // ClickImage's argument is logged as a composed string, so Log prints it unchanged instead
        // of reflecting over fields.
        picked.ClickImage += (s, e) => Log("SelectedListBox", e.EnterInfo.pubActName + " " + e.EnterInfo.pubActId + " " + e.Type);

        var path = Place(form, new PathExpandControl { ImageNext = Square(6, Color.Gray), Companyid = "co" }, 1, 1);
        // Each item's third argument is the first argument of the item before it, and the first
        // item has an empty one, giving the chain d0, d1, d2.
        path.Items.Add(new PathExpandItem("d0", "总公司", ""));
        path.Items.Add(new PathExpandItem("d1", "研发中心", "d0"));
        path.Items.Add(new PathExpandItem("d2", "客户端开发组", "d1"));
        path.ClickVScroll += (s, e) => Log("PathExpandControl", e);

        var phone = Place(form, new PhoneCombox("巴基斯坦", "+5523"), 2, 1);
        phone.Items.Add(new ChatListPhoneItem("常用", "", ChatListPhoneItem.ComboxType.MainTitle));
        phone.Items.Add(new ChatListPhoneItem("中国", "+86", ChatListPhoneItem.ComboxType.Two));
        phone.Items.Add(new ChatListPhoneItem("", "", ChatListPhoneItem.ComboxType.FenGexian));
        for (int i = 0; i < 8; i++) phone.Items.Add(new ChatListPhoneItem("国家" + i, "+" + (10 + i), ChatListPhoneItem.ComboxType.Two));
        phone.ClickItem += (s, e) => Log("PhoneCombox", e);
        // ClickVScroll on the phone list is logged with a fixed string, so the console only
        // records that it fired.
        phone.ClickVScroll += (s, e) => Log("PhoneCombox", "load more");

        var related = Place(form, new RelatedIssues { QuestionImage1 = null, QuestionImage2 = null, QuestionImage3 = null }, 3, 1);
        related.Items.Add(new ChatListReleatedIssuesItem("相关问题"));
        related.Items.Add(new ChatListReleatedIssuesItem("如何修改登录密码"));
        related.Items.Add(new ChatListReleatedIssuesItem("为什么收不到验证码短信，已经等了很久了"));
        related.Height = 90;
        related.ClickQuestionItem += (s, q) => Log("RelatedIssues", q);

        var text = Place(form, new RichRextBox { MessageContent = "这是一段会按控件宽度自动换行的说明文字，超过三行以后可以用滚轮或者滚动条查看剩下的内容。" }, 0, 2);
        int rows = 0;
        text.GetActureHeight(ref rows);

        // CloseStatus1 is set in the initializer so the title row below can read it back through
        // set.CloseStatus1. The Check rows take the shared off and on squares.
        var set = Place(form, new ChatSet { SlectedStatus1 = off, SlectedStatus2 = off, SlectedStatus4 = on, SlectedStatus5 = on, CloseStatus1 = Square(16, Color.Gray) }, 1, 2);
        set.Items.Add(new ChatSetItem("聊天设置", 40, 0, font, Color.Black, 1, set.CloseStatus1, SetRow.Title));
        set.Items.Add(new ChatSetItem("聊天置顶", 30, 10, font, Color.Black, 1, off, SetRow.Check));
        set.Items.Add(new ChatSetItem("消息免打扰", 30, 10, font, Color.Black, 4, on, SetRow.Check));
        set.Items.Add(new ChatSetItem("一周", 40, 10, font, Color.Black, 1, Square(20, Color.Gray), SetRow.XiaLaKuang));
        // Height is cut to 120 after the four rows are added; Place had set it to 240.
        set.Height = 120;
        set.ClickImage += (s, e) => Log("ChatSet", e);

        var group = Place(form, new GroupDeatail("产品组", "某公司", true, false, Square(38, Color.Orange)), 2, 2);
        group.GroupID = "g1";
        group.Edit1 = Square(15, Color.Purple);
        group.QunZhuName = "老王";
        group.MyNickName = "小李";
        group.MemberCout = 3;
        group.ManagerMemid = "m0";
        group.SlectedStatus1 = off; group.SlectedStatus2 = off; group.SlectedStatus4 = on; group.SlectedStatus5 = on;
        group.QingChuStatus1 = Square(12, Color.Gray); group.QingChuStatus2 = Square(12, Color.Red); group.QingChuStatus3 = Square(12, Color.DarkRed);
        // The chained assignment makes the three DuanKai properties one shared 118-pixel bitmap,
        // which the exit row then receives through DuanKai1.
        group.DuanKai1 = group.DuanKai2 = group.DuanKai3 = Square(118, Color.MistyRose);
        group.Items.Add(new GroupDetailItem("", 60, 0, font, Color.Black, 1, null, Row.QunTitle));
        group.Items.Add(new GroupDetailItem("", 40, 10, font, Color.Black, 1, null, Row.QunZhu));
        group.Items.Add(new GroupDetailItem("我在本群的昵称", 40, 0, font, Color.Black, 1, null, Row.MyNickName));
        group.Items.Add(new GroupDetailItem("消息免打扰", 40, 0, font, Color.Black, 1, off, Row.Check));
        group.Items.Add(new GroupDetailItem("", 30, 10, font, Color.Black, 1, Square(14, Color.Gray), Row.SearchBox));
        group.Items.Add(new GroupDetailItem("", 30, 10, font, Color.Black, 1, null, Row.Label));
        for (int i = 0; i < 3; i++) group.Items.Add(new GroupDetailItem("m" + i, "成员" + i, Square(38, Color.SteelBlue), Row.HeadImage, 62));
        group.Items.Add(new GroupDetailItem("退出群", 50, 20, font, Color.Red, 1, group.DuanKai1, Row.Exit));
        group.ClickVScroll += (s, e) =>
        {
            Log("GroupDeatail", e);
            // The two edit click types are answered by calling ClearSelected with true and the
            // group name, or with false and the nickname. Any other click type is only logged.
            if (e.clicktype == GroupDeatail.GroupImageClickType.XiuGaiQunBeiZhu) group.ClearSelected(true, group.GroupName);
            if (e.clicktype == GroupDeatail.GroupImageClickType.XiuGaiMyNickName) group.ClearSelected(false, group.MyNickName);
        };

        var notice = Place(form, new GroupNotice { ShowNotice = true, Title = "群公告" }, 3, 2);
        notice.NoticeText = "本周五下午三点在三楼会议室开会。\n\n请各位准时参加，带上本周的工作总结和下周计划，会议大约持续一个小时。";

        // Application.Run shows the form and pumps messages until the form closes, so Main returns
        // only then.
        Application.Run(form);
    }
}
