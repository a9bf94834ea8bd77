using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DockPanelManager;
using Xunit;

public unsafe class DebugWindowTests : IDisposable
{
    /// <summary>
    /// Unmanaged, so the pointer the form keeps stays fixed; freed last in Dispose, after the form.
    /// </summary>
    readonly Ixnezo.AppInterface* app = (Ixnezo.AppInterface*)Marshal.AllocHGlobal(sizeof(Ixnezo.AppInterface));
    /// <summary>
    /// Field initializers run before the constructor body, so the settings folder is saved and
    /// created before Setting.txt is deleted.
    /// </summary>
    readonly Ui.Hd28 hd28 = new Ui.Hd28();
    readonly string settingFile = Path.Combine(Ui.Hd28.Folder, "Setting.txt");
    KH1Form.KH1Form form;

    public DebugWindowTests()
    {
        // With no Setting.txt the form starts with no load mode checked.
        File.Delete(settingFile);
        Start();
    }

    void Start()
    {
        // Clears the window singletons, so createInstance builds a new form rather than returning
        // the previous one.
        Ui.Reset();
        form = KH1Form.KH1Form.createInstance(app);
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        hd28.Dispose();
        Marshal.FreeHGlobal((IntPtr)app);
    }

    IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items) =>
        items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));

    ToolStripMenuItem Item(string text) => form.Controls.OfType<MenuStrip>().SelectMany(m => Items(m.Items)).Single(i => i.Text == text);

    DockPanelEx Dock => form.Controls.OfType<DockPanelEx>().Single();

    /// <summary>Clicks the item, answering its message box; returns the messages shown.</summary>
    List<string> Click(string text, Action onShow = null)
    {
        using (var boxes = new Ui.Answer("OK", onShow))
        {
            // The box is modal; the timer answers it inside its loop, so Messages is complete when
            // PerformClick returns.
            Item(text).PerformClick();
            return boxes.Messages;
        }
    }

    [Fact]
    public void StartsWithBothMenuStripsAboveTheDockPanel()
    {
        MenuStrip[] menus = form.Controls.OfType<MenuStrip>().OrderBy(m => m.Top).ToArray();
        Assert.Equal(2, menus.Length);
        Assert.Equal(new[] { "画面解像度", "デバッグ", "設定" }, menus[1].Items.Cast<ToolStripItem>().Select(i => i.Text));
        Assert.Equal(menus[1].Bottom, Dock.Top);
        Assert.Equal(form.ClientSize.Height, Dock.Bottom);
    }

    [Fact]
    public void TextureAndResourceFramesAreAttachedHidden()
    {
        Assert.Equal(new[] { "リソース", "テクスチャ" }, Dock.FormList.Select(f => f.TabText));
        Assert.All(Dock.FormList, f => Assert.Same(Dock, f.DockPanel));
        Assert.All(Dock.FormList, f => Assert.True(f.IsHidden));
    }

    [Fact]
    public void ResolutionItemMakesTheAreaUnderTheMenus512x384()
    {
        Item("512x384(PS2)").PerformClick();
        Assert.Equal(512, Dock.Width);
        Assert.Equal(384, Dock.Height);
        Assert.Equal("bvz 512 384", Module1.calls.Last());
    }

    [Fact]
    public void ResourceLoadModeIsSavedAndRestoredAtTheNextStart()
    {
        string[] items = { "ローカル→サーバー", "ローカル", "パッケージイメージ" };
        Assert.DoesNotContain(items, i => Item(i).Checked);
        string[] codes = { "#0", "#1", "#3" };
        for (int n = 0; n < items.Length; n++)
        {
            Assert.Contains("再起動", Assert.Single(Click(items[n])));
            Assert.Equal(items.Select((i, k) => k == n), items.Select(i => Item(i).Checked));
            // Each mode writes its code as the first line of Setting.txt, which the next start
            // reads back.
            Assert.Equal(codes[n], File.ReadAllLines(settingFile)[0]);
        }
        Click("ローカル");
        form.Dispose();
        Start();
        Assert.Equal(new[] { false, true, false }, items.Select(i => Item(i).Checked));
    }

    [Fact]
    public void EachLanguageChecksItselfAloneAndOutputsItsCode()
    {
        string[] items = { "japanese", "unitedStates", "france", "germany", "unitedKingdom", "spain", "italy", "Portuguese[br]", "Spanish[la]" };
        // Codes do not follow menu order: france writes 4, germany 3 and unitedKingdom 2.
        string[] codes = { "0", "1", "4", "3", "2", "5", "6", "8", "9" };
        for (int n = 0; n < items.Length; n++)
        {
            Item(items[n]).PerformClick();
            Assert.Equal(items.Select((i, k) => k == n), items.Select(i => Item(i).Checked));
            Assert.Equal(codes[n], File.ReadAllLines(Path.Combine(Ui.Hd28.Folder, "Language.txt"))[0]);
        }
    }

    [Fact]
    public void DebugItemsReachTheEngineBeforeTheirMessage()
    {
        var items = new Dictionary<string, string>
        {
            { "キャッシュセーブ", "CashSave" },
            { "イベントデータのエクスポート", "EventResourceExport" },
            { "サウンドファイル統合化", "SoundDataIntegrate" },
            { "BINファイル比較", "FolderVerify" },
        };
        foreach (var item in items)
        {
            bool reached = false;
            // onShow runs while the box is up, so the engine's last call at that moment proves it
            // came before the message.
            Assert.Single(Click(item.Key, () => reached = Module1.calls.Last() == item.Value));
            Assert.True(reached, item.Key);
        }
    }

    [Fact]
    public void SaveDataDownloadWritesTheServersSaveOrSaysItFailed()
    {
        string server = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid());
        string local = Path.Combine(Ui.Hd28.Folder, "savedata.bin");
        Directory.CreateDirectory(server);
        Environment.SetEnvironmentVariable("DEV_SERVER_ROOT", server);
        try
        {
            File.Delete(local);
            string missing = Assert.Single(Click("セーブデータダウンロード"));
            Assert.False(File.Exists(local));

            byte[] save = { 1, 2, 3, 0, 255 };
            File.WriteAllBytes(Path.Combine(server, "savedata.bin"), save);
            Assert.NotEqual(missing, Assert.Single(Click("セーブデータダウンロード")));
            Assert.Equal(save, File.ReadAllBytes(local));

            File.Delete(local);
            // A folder at the save's path makes the write fail, which must give the same message
            // as a missing save.
            Directory.CreateDirectory(local);
            Assert.Equal(missing, Assert.Single(Click("セーブデータダウンロード")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("DEV_SERVER_ROOT", null);
            Directory.Delete(server, true);
        }
    }

    [Fact]
    public void SoundOffTogglesItsCheckAndTheEngine()
    {
        Item("サウンドOFF").PerformClick();
        // It starts checked; each click flips the check and passes the new state to SoundLoadOff.
        Assert.False(Item("サウンドOFF").Checked);
        Assert.Equal("SoundLoadOff False", Module1.calls.Last());
        Item("サウンドOFF").PerformClick();
        Assert.True(Item("サウンドOFF").Checked);
        Assert.Equal("SoundLoadOff True", Module1.calls.Last());
    }

    [Fact]
    public void ResizeHandsTheAreaToTheAppAndCloseTearsDevicesDownOnce()
    {
        form.ClientSize = new System.Drawing.Size(600, 500);
        Assert.Equal("bvz " + Dock.Width + " " + Dock.Height, Module1.calls.Last());
        Assert.Equal(600, Dock.Width);

        form.Close();
        // Resizes during closing also reach bvz, so those are filtered out; bvx and bwh must each
        // appear once, in that order.
        Assert.Equal(new[] { "bvx", "bwh" }, Module1.calls.Where(c => !c.StartsWith("bvz")));
    }
}
