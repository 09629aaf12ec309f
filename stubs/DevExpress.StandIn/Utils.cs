// Stand-in for the commercial WinForms suite's appearance and tooltip helpers: a small working
// replacement on System.Windows.Forms with only the members that DLP's forms call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;

        public FormatType FormatType { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }

        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }

        public TextOptions TextOptions { get; } = new TextOptions();

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object @object, string text)
        {
            Object = @object;
            Text = text;
        }

        public object Object { get; }

        public string Text { get; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, Point controlMousePosition)
        {
            SelectedControl = selectedControl;
            ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; }

        public Point ControlMousePosition { get; }

        public ToolTipControlInfo Info { get; set; }
    }

    /// <summary>
    /// When the pointer rests on a control that uses this controller, asks GetActiveObjectInfo
    /// what to show, and shows the text of the info that a handler sets.
    /// </summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// The pointer must rest for a fixed 400 ms before GetActiveObjectInfo is raised, and no
        /// property changes this delay, unlike the suite's ToolTipController, which exposes it as
        /// InitialDelay.
        /// </summary>
        private readonly Timer _restTimer = new Timer { Interval = 400 };
        private Control _control;
        private Point _position;
        private string _shownText;

        public ToolTipController()
        {
            _restTimer.Tick += OnPointerRests;
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        public int AutoPopDelay { get; set; } = 5000;

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        internal void Attach(Control control)
        {
            control.MouseMove += (sender, e) =>
            {
                if (_control == control && _position == e.Location)
                    return;
                _control = control;
                _position = e.Location;
                _restTimer.Stop();
                _restTimer.Start();
            };
            control.MouseLeave += (sender, e) => Hide();
        }

        private void OnPointerRests(object sender, EventArgs e)
        {
            _restTimer.Stop();
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(_control, _position);
            GetActiveObjectInfo?.Invoke(this, args);
            if (args.Info == null || string.IsNullOrEmpty(args.Info.Text))
            {
                Hide();
                return;
            }
            if (args.Info.Text == _shownText)
                return;
            _shownText = args.Info.Text;
            // Mono neither wraps a tooltip nor keeps it on the screen, so a long message ran off
            // it: lines are broken at spaces to fit the screen, and the tooltip is moved left, or
            // above the pointer, where it would not fit.
            var screen = Screen.FromControl(_control).WorkingArea;
            var lines = new List<string>();
            foreach (var line in _shownText.Split('\n'))
            {
                var current = string.Empty;
                foreach (var word in line.Split(' '))
                {
                    var longer = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && TextRenderer.MeasureText(longer, Control.DefaultFont).Width > screen.Width - 16)
                    {
                        lines.Add(current);
                        longer = word;
                    }
                    current = longer;
                }
                lines.Add(current);
            }
            var text = string.Join("\n", lines);
            var size = TextRenderer.MeasureText(text, Control.DefaultFont) + new Size(8, 8);
            var at = _control.PointToScreen(new Point(_position.X + 12, _position.Y + 18));
            at.X = Math.Max(screen.Left, Math.Min(at.X, screen.Right - size.Width));
            if (at.Y + size.Height > screen.Bottom)
                at.Y -= size.Height + 24;
            at = _control.PointToClient(at);
            _toolTip.Show(text, _control, at.X, at.Y, AutoPopDelay);
        }

        private void Hide()
        {
            _restTimer.Stop();
            if (_control != null && _shownText != null)
                _toolTip.Hide(_control);
            _shownText = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _restTimer.Dispose();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
