/*
 * Covers settings that outlive a window: the tray icon, the Options dialog, values saved in the
 * registry under Global's key, the single-instance start, Utils' registry reads and the
 * ComboBoxEdit helpers. KeepingSettings copies the key's values before a test. In finally it
 * deletes the key, writes the values back and resets Global's in-memory capacity, split position
 * and skin, so a test that saves settings leaves nothing behind. Dialog tests register a WhenOpen
 * handler before the action that opens the modal form, since Execute only returns once the form is
 * closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using QuaneLin.DLPClasses;
using Xunit;
using static QuaneLin.DLP.Tests.Ui;

namespace QuaneLin.DLP.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The key path is read by reflection from Global's non-public static AppRegKey, so the
        /// tests touch the same key the program uses.
        /// </summary>
        static readonly string AppKey = (string)typeof(Global).GetProperty("AppRegKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // Runs the body, then puts DLP's saved settings back as they were
        static void KeepingSettings(Action body)
        {
            string[] names;
            object[] values;
            // CreateSubKey also creates an absent key, so on a first run there are simply zero
            // values to restore.
            using (var key = Registry.CurrentUser.CreateSubKey(AppKey))
            {
                names = key.GetValueNames();
                values = names.Select(n => key.GetValue(n)).ToArray();
            }
            try
            {
                body();
            }
            finally
            {
                // Deleting the whole tree also drops values the test added rather than changed;
                // false means a missing key is not an error.
                Registry.CurrentUser.DeleteSubKeyTree(AppKey, false);
                using (var key = Registry.CurrentUser.CreateSubKey(AppKey))
                    for (var i = 0; i < names.Length; i++)
                        key.SetValue(names[i], values[i]);
                // These in-memory values are reset as well, because deleting the key alone does
                // not change what Global holds.
                Global.CommonListCapacity = 2000;
                Global.SnapshotsSplitPosition = 200;
                Global.SetDefaultSkin("Sky");
            }
        }

        [Fact]
        public void TrayHidesAndShowsTheWindowAndItsMenuExits() => Sta(() => KeepingSettings(() =>
        {
            {
                using (var dlp = new Dlp())
                {
                    var icon = dlp.Get<NotifyIcon>("notifyIcon");
                    // Closing the form hides it to the tray instead of exiting: the form is hidden
                    // and the icon is shown.
                    dlp.Form.Close();
                    Pump(100);
                    Assert.False(dlp.Form.Visible);
                    Assert.True(icon.Visible);
                    // A NotifyIcon has no control to click, so its protected OnDoubleClick is
                    // raised; this shows the window and hides the icon again.
                    Raise(icon, "OnDoubleClick", EventArgs.Empty);
                    Pump(100);
                    Assert.True(dlp.Form.Visible);
                    Assert.False(icon.Visible);

                    dlp.Form.Close();
                    Raise(icon, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                    // The pmTray popup's items are reached through PopupMenu's private _menu
                    // strip, which is read here to list the items and click Exit.
                    var menu = (ContextMenuStrip)typeof(PopupMenu).GetField("_menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlp.Get<PopupMenu>("pmTray"));
                    Assert.Equal(new[] { "Show", "-", "Options", "-", "Exit" }, menu.Items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Text));
                    var closed = false;
                    dlp.Form.FormClosed += (s, e) => closed = true;
                    // Exit, item 4 counting separators, really closes the form, and closing saves
                    // the settings, WindowState among them.
                    menu.Items[4].PerformClick();
                    Pump(100);
                    Assert.True(closed);
                    using (var key = Registry.CurrentUser.OpenSubKey(AppKey))
                        Assert.NotNull(key.GetValue("WindowState"));
                }
            }
        }));

        [Fact]
        public void OptionsPreviewASkinAndCancelOrTheCloseBoxRestoresIt() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var skin = Global.GetDefaultSkin();
                object[] items = null;
                string shownCapacity = null, previewed = null;
                WhenOpen("OptionsForm", f =>
                {
                    var combo = Find<ComboBoxEdit>(f);
                    items = combo.Properties.Items.Cast<object>().ToArray();
                    var before = f.BackColor;
                    // The last skin that differs from the current one is picked, so a preview is
                    // visible. Selecting it restyles the dialog at once, and GetDefaultSkin
                    // already reports the new name.
                    combo.SelectedItem = items.Last(i => (string)i != skin);
                    previewed = f.BackColor != before ? Global.GetDefaultSkin() : null;
                    shownCapacity = Find<TextEdit>(f).Text;
                    Click(f, "Cancel");
                });
                // barButtonItem3 opens the Options dialog modally; the handler above answers it.
                dlp.Get<BarButtonItem>("barButtonItem3").PerformClick();

                Assert.Equal(new[] { "<None>", "Sky", "Sand", "Slate" }, items);
                Assert.Equal(items.Last(i => (string)i != skin), previewed);
                // The buffer length box shows the current capacity, and Cancel puts the previous
                // skin back.
                Assert.Equal(Global.CommonListCapacity.ToString(), shownCapacity);
                Assert.Equal(skin, Global.GetDefaultSkin());

                // The title-bar close box instead of Cancel
                WhenOpen("OptionsForm", f => { Find<ComboBoxEdit>(f).SelectedItem = items.Last(i => (string)i != skin); f.Close(); });
                // Closing with the title-bar box counts as Cancel: Execute returns Cancel and the
                // previewed skin is undone.
                Assert.Equal(DialogResult.Cancel, OptionsForm.Execute(dlp.Form));
                Assert.Equal(skin, Global.GetDefaultSkin());
            }
        });

        [Fact]
        public void OptionsTakeOnlyABufferLengthAboveZero() => Sta(() =>
        {
            var capacity = Global.CommonListCapacity;
            using (var dlp = new Dlp())
            {
                var refused = 0;
                WhenOpen("OptionsForm", f =>
                {
                    // Non-numeric text and 0 are both refused. OK then raises a message box while
                    // the dialog stays open, and refused is counted only if the dialog is still
                    // visible.
                    foreach (var text in new[] { "abc", "0" })
                    {
                        Find<TextEdit>(f).Text = text;
                        WhenOpen("MessageBoxForm", m => { refused += f.Visible ? 1 : 0; Click(m, "OK"); });
                        Click(f, "OK");
                    }
                    // A value above zero is accepted: OK closes the dialog with DialogResult.OK
                    // and the capacity becomes 1500.
                    Find<TextEdit>(f).Text = "1500";
                    Click(f, "OK");
                });
                Assert.Equal(DialogResult.OK, OptionsForm.Execute(dlp.Form));
                Assert.Equal(2, refused);
                Assert.Equal(1500, Global.CommonListCapacity);
            }
            Global.CommonListCapacity = capacity;
        });

        [Fact]
        public void SettingsSurviveARestart() => Sta(() => KeepingSettings(() =>
        {
            {
                using (var dlp = new Dlp())
                {
                    Global.CommonListCapacity = 1234;
                    dlp.Get<SplitContainerControl>("splitContainerControl").SplitterPosition = 170;
                    Global.SetDefaultSkin("Sand");
                    dlp.Form.Size = new System.Drawing.Size(700, 500);
                    dlp.Get<BarButtonItem>("barButtonItem2").PerformClick();
                }
                // Global is reset to the defaults, so the assertions can only pass if the values
                // come back from the registry.
                Global.CommonListCapacity = 2000;
                Global.SnapshotsSplitPosition = 200;
                Global.SetDefaultSkin("Sky");

                // The skin is reloaded by LoadDefaultSkin, and the new window brings back the
                // capacity, the splitter position and its own size.
                Global.LoadDefaultSkin();
                using (var dlp = new Dlp())
                {
                    Assert.Equal("Sand", UserLookAndFeel.Default.SkinName);
                    Assert.Equal(1234, Global.CommonListCapacity);
                    Assert.Equal(170, dlp.Get<SplitContainerControl>("splitContainerControl").SplitterPosition);
                    Assert.Equal(new System.Drawing.Size(700, 500), dlp.Form.Size);
                }
            }
        }));

        [Fact]
        public void LoadSettingsKeepsTheCurrentValueForAMissingMalformedOrNonPositiveOne() => KeepingSettings(() =>
        {
            {
                // null stands for no saved value. Each case starts from a fresh key and an
                // in-memory 77, which LoadSettings must leave as it is.
                foreach (var saved in new[] { null, "abc", "0" })
                {
                    Registry.CurrentUser.DeleteSubKeyTree(AppKey, false);
                    using (var key = Registry.CurrentUser.CreateSubKey(AppKey))
                        if (saved != null)
                            key.SetValue("CommonListCapacity", saved);
                    Global.CommonListCapacity = 77;
                    Global.LoadSettings();
                    Assert.Equal(77, Global.CommonListCapacity);
                }

                // A saved WindowsXPSkinName switches on the Windows XP theme, and GetDefaultSkin
                // reports that as "<None>".
                using (var key = Registry.CurrentUser.CreateSubKey(AppKey))
                    key.SetValue("SkinName", Global.WindowsXPSkinName);
                Global.LoadDefaultSkin();
                Assert.True(UserLookAndFeel.Default.UseWindowsXPTheme);
                Assert.Equal("<None>", Global.GetDefaultSkin());
            }
        });

        [Fact]
        public void ASecondStartEndsAtOnceAndLeavesTheFirstRunning()
        {
            var start = new ProcessStartInfo("/bin/sh", Path.Combine(Top, "stubs/start.sh")) { UseShellExecute = false };
            using (var first = Process.Start(start))
            {
                try
                {
                    var end = DateTime.Now.AddSeconds(20);
                    // Polls for up to 20 seconds until a process named DLP exists, then allows 3
                    // more seconds before the second start.
                    while (Process.GetProcessesByName("DLP").Length == 0 && DateTime.Now < end)
                        Thread.Sleep(100);
                    Thread.Sleep(3000);
                    using (var second = Process.Start(start))
                    {
                        // The second start must end by itself within 10 seconds with exit code 0,
                        // while the first is still running afterwards.
                        Assert.True(second.WaitForExit(10000));
                        Assert.Equal(0, second.ExitCode);
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // Killing the first instance in finally keeps a failed assertion from leaving
                    // it running.
                    first.Kill();
                }
            }
        }

        [Fact]
        public void UtilsReadTheDLPFolderAndNeverThrowOnWriteError()
        {
            const string key = @"Software\ZALLELIX Solutions\DLP";
            using (var subKey = Registry.CurrentUser.CreateSubKey(key))
            {
                var saved = subKey.GetValue("InstallationFolder");
                try
                {
                    subKey.DeleteValue("InstallationFolder", false);
                    // A missing value and a DWord value both give an empty string; a string value
                    // is returned as it is.
                    Assert.Equal(string.Empty, Utils.GetDLPFolder());
                    subKey.SetValue("InstallationFolder", "/opt/dlp");
                    Assert.Equal("/opt/dlp", Utils.GetDLPFolder());
                    subKey.SetValue("InstallationFolder", 5, RegistryValueKind.DWord);
                    Assert.Equal(string.Empty, Utils.GetDLPFolder());
                    // Nothing is asserted here: the call only has to return without throwing.
                    Utils.WriteError("a test error");
                }
                finally
                {
                    subKey.DeleteValue("InstallationFolder", false);
                    if (saved != null)
                        subKey.SetValue("InstallationFolder", saved);
                }
            }
        }

        [Fact]
        public void ComboBoxEditFillsWithItemsAndSelectsTheFirstMatch() => Sta(() =>
        {
            var combo = new ComboBoxEdit();
            // With true, a leading empty-string entry is added. The optional third argument gives
            // that entry's text instead, and items of any type are kept as they are.
            combo.FillWithItems(new[] { "a", "b" }, true);
            Assert.Equal(new object[] { "", "a", "b" }, combo.Properties.Items.Cast<object>());
            combo.FillWithItems(new object[] { 1, "b", "c", "cc" }, true, "(none)");
            Assert.Equal(new object[] { "(none)", 1, "b", "c", "cc" }, combo.Properties.Items.Cast<object>());

            // SelectItem picks the first string item matching the predicate, "c" before "cc". The
            // int 1 does not stop the search. When nothing matches, the selection stays as it was.
            combo.SelectItem<string>(s => s.StartsWith("c"));
            Assert.Equal("c", combo.SelectedItem);
            combo.SelectItem<string>(s => s == "none of them");
            Assert.Equal("c", combo.SelectedItem);
        });
    }
}
