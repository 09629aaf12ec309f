/*
 * Holds application-wide state and stores it per user in the registry under
 * Software\company\product: the main form, the per-session message capacity, a splitter position
 * and the DevExpress skin. LoadSettings restores the window bounds and state and the two numbers,
 * and SaveSettings writes them back along with the skin. Both methods log their start, their end
 * and any exception through Trace instead of throwing. SaveSettings always reads MainForm, and
 * LoadSettings reads it once a window state has been saved, so MainForm must be assigned before
 * either is called.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Security.AccessControl;
using DevExpress.LookAndFeel;

namespace QuaneLin.DLP
{
    public static class Global
    {
        /// <summary>
        /// A marker skin name that means the Windows XP theme is used instead of a DevExpress skin.
        /// </summary>
        public const string WindowsXPSkinName = "<None>";

        public static MainForm MainForm = null;

        /// <summary>
        /// The per-session limit DLPManager uses when trimming the common list; values loaded from
        /// the registry must be positive.
        /// </summary>
        public static int CommonListCapacity = 2000;

        public static int SnapshotsSplitPosition = 200;

        private static string AppRegKey
        {
            get { return string.Format(@"Software\{0}\{1}", Application.CompanyName, Application.ProductName); }
        }

        /// <summary>
        /// Only opens the key and never creates it; when no SkinName is stored, the current skin is
        /// applied again.
        /// </summary>
        public static void LoadDefaultSkin()
        {
            try
            {
                RegistryKey AppKey = Registry.CurrentUser.OpenSubKey(Global.AppRegKey);
                if (AppKey != null)
                {
                    SetDefaultSkin((string)AppKey.GetValue("SkinName", UserLookAndFeel.Default.SkinName));
                    AppKey.Close();
                }
            }
            catch (System.Exception exception)
            {
                Trace.TraceWarning(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Exception: " + exception);
            }
        }

        public static void SetDefaultSkin(string skinName)
        {
            if (skinName == Global.WindowsXPSkinName)
            {
                UserLookAndFeel.Default.UseWindowsXPTheme = true;
            }
            else
            {
                UserLookAndFeel.Default.SkinName = skinName;
                UserLookAndFeel.Default.UseWindowsXPTheme = false;
            }
        }

        public static string GetDefaultSkin()
        {
            // The inverse of SetDefaultSkin, so a saved XP theme round-trips through the marker
            // name.
            return UserLookAndFeel.Default.UseWindowsXPTheme ? WindowsXPSkinName : UserLookAndFeel.Default.SkinName;
        }

        public static void LoadSettings()
        {
            Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + "() called");
            try
            {
                // CreateSubKey opens the key, or creates it empty on first run.
                RegistryKey AppKey = Registry.CurrentUser.CreateSubKey(Global.AppRegKey);
                if (AppKey != null)
                {
                    string s = (string)AppKey.GetValue("WindowState", string.Empty);
                    // Bounds and state are restored only after SaveSettings has stored a
                    // WindowState once.
                    if (string.Empty != s)
                    {
                        s = (string)AppKey.GetValue("DesktopBounds", string.Empty);
                        if (string.Empty != s)
                        {
                            Rectangle DesktopBounds = StringToRectangle(s);
                            if (!DesktopBounds.IsEmpty)
                                Global.MainForm.DesktopBounds = DesktopBounds;
                        }
                        // A non-numeric stored value makes int.Parse throw; the catch below logs
                        // it, and the capacity and splitter values are then not read.
                        Global.MainForm.WindowState = (FormWindowState)int.Parse((string)AppKey.GetValue("WindowState", ((int)FormWindowState.Maximized).ToString(CultureInfo.InvariantCulture)));
                    }
                    int CommonListCapacity;
                    // A non-numeric, zero or negative value keeps the current value; for example,
                    // "0" leaves 2000.
                    if (int.TryParse((string)AppKey.GetValue("CommonListCapacity", Global.CommonListCapacity.ToString(CultureInfo.InvariantCulture)), out CommonListCapacity) && CommonListCapacity > 0)
                        Global.CommonListCapacity = CommonListCapacity;
                    int SnapshotsSplitPosition;
                    if (int.TryParse((string)AppKey.GetValue("SnapshotsSplitPosition", "200"), out SnapshotsSplitPosition) && SnapshotsSplitPosition > 0)
                        Global.SnapshotsSplitPosition = SnapshotsSplitPosition;
                    AppKey.Close();
                }
                else
                    Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Could not open registry key");
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + exception);
            }
            Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + "() done");
        }

        public static void SaveSettings()
        {
            Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + "() called");
            try
            {
                RegistryKey AppKey = Registry.CurrentUser.CreateSubKey(Global.AppRegKey);
                if (AppKey != null)
                {
                    AppKey.SetValue("SkinName", Global.GetDefaultSkin());
                    AppKey.SetValue("WindowState", ((int)Global.MainForm.WindowState).ToString(CultureInfo.InvariantCulture));
                    // When the window is minimized or maximized, RestoreBounds is saved so that
                    // the normal-size window is restored, not the maximized area.
                    AppKey.SetValue("DesktopBounds", (Global.MainForm.WindowState != FormWindowState.Normal ? RectangleToString(Global.MainForm.RestoreBounds) : RectangleToString(Global.MainForm.DesktopBounds)));

                    AppKey.SetValue("CommonListCapacity", Global.CommonListCapacity.ToString(CultureInfo.InvariantCulture));
                    AppKey.SetValue("SnapshotsSplitPosition", Global.SnapshotsSplitPosition.ToString(CultureInfo.InvariantCulture));
                    AppKey.Close();
                }
                else
                    Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Could not open registry key");
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + exception);
            }
            Trace.TraceInformation(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + "() done");
        }

        /// <summary>
        /// Parses "x;y;width;height". Anything other than four integer fields gives
        /// Rectangle.Empty, which LoadSettings ignores.
        /// </summary>
        private static Rectangle StringToRectangle(string s)
        {
            Rectangle rectangle;
            string[] array = s.Split(';');
            if (array.Length == 4)
            {
                try
                {
                    rectangle = new Rectangle(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]), int.Parse(array[3]));
                }
                catch
                {
                    rectangle = Rectangle.Empty;
                }
            }
            else
                rectangle = Rectangle.Empty;
            return rectangle;
        }

        private static string RectangleToString(Rectangle r)
        {
            // Writes the same form StringToRectangle reads, for example "10;20;800;600".
            return r.X + ";" + r.Y + ";" + r.Width + ";" + r.Height;
        }
    }

}
