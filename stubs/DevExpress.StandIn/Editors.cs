// Stand-in for the commercial WinForms suite's editors, tabs, look-and-feel and skins: a small
// working replacement on System.Windows.Forms with only the members that DLP's forms call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum ButtonPredefines { Glyph, Ellipsis, Combo, Delete, Close, OK }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }

        // What a button of this kind shows
        internal string Glyph => new[] { "", "...", "v", "X", "X", "OK" }[(int)Kind];
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public bool Enabled { get; set; } = true;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();

        public virtual TextEditStyles TextEditStyle { get; set; }

        // Raised by the grid when the button in one of its cells is clicked
        public event EventHandler Click;

        internal void RaiseClick(object sender)
        {
            Click?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// Nothing here raises Click, so its handlers never run; in the library it is raised when
        /// the editor is clicked.
        /// </summary>
        public event EventHandler Click;
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox _owner;

        internal RepositoryItemCheckEdit(CheckBox owner)
        {
            _owner = owner;
        }

        public string Caption
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBox _owner;

        internal RepositoryItemComboBox(ComboBox owner)
        {
            _owner = owner;
            Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items { get; }

        public override TextEditStyles TextEditStyle
        {
            get { return base.TextEditStyle; }
            set
            {
                base.TextEditStyle = value;
                _owner.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }
    }

    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox _owner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            _owner = owner;
        }

        public void Add(object item) => _owner.Items.Add(item);

        public void Clear() => _owner.Items.Clear();

        public void BeginUpdate() => _owner.BeginUpdate();

        public void EndUpdate() => _owner.EndUpdate();

        public IEnumerator GetEnumerator() => _owner.Items.GetEnumerator();
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A form that takes its colours from the current skin, and follows it when it changes.
    /// </summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            UserLookAndFeel.Default.Follow(this);
        }
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// The plain system message box is shown here, not the skinned dialog that the library
        /// draws.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }

    public class SimpleButton : Button
    {
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }

        public object MenuManager { get; set; }
    }

    /// <summary>
    /// A toggle button.
    /// </summary>
    public class CheckButton : CheckBox
    {
        public CheckButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit();
        }

        public RepositoryItemTextEdit Properties { get; }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }
    }

    /// <summary>
    /// Two panels and the bar between them, which the mouse drags. Horizontal puts Panel1 left of
    /// Panel2; otherwise Panel1 stands above Panel2, and SplitterPosition is Panel1's height.
    /// </summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterWidth = 6;
        private int _splitterPosition = 100;
        private bool _isDragging;

        public SplitContainerControl()
        {
            Panel1 = new Panel();
            Panel2 = new Panel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        public Panel Panel1 { get; }

        public Panel Panel2 { get; }

        public bool Horizontal { get; set; } = true;

        public int SplitterPosition
        {
            get { return _splitterPosition; }
            set
            {
                if (_splitterPosition == value)
                    return;
                _splitterPosition = value;
                PerformLayout();
                SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SplitterPositionChanged;

        private int Length => Horizontal ? Width : Height;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var position = Math.Max(0, Math.Min(_splitterPosition, Length - SplitterWidth));
            var rest = Math.Max(0, Length - position - SplitterWidth);
            if (Horizontal)
            {
                Panel1.SetBounds(0, 0, position, Height);
                Panel2.SetBounds(position + SplitterWidth, 0, rest, Height);
            }
            else
            {
                Panel1.SetBounds(0, 0, Width, position);
                Panel2.SetBounds(0, position + SplitterWidth, Width, rest);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _isDragging = e.Button == MouseButtons.Left;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = Horizontal ? Cursors.VSplit : Cursors.HSplit;
            if (_isDragging)
                SplitterPosition = Math.Max(0, Math.Min((Horizontal ? e.X : e.Y) - SplitterWidth / 2, Length - SplitterWidth));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _isDragging = false;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (TabPages.Contains(value))
                    SelectedTab = value;
            }
        }

        // Mono creates this window, and shows the pages, before the form's first layout and at the
        // pages' default size: their anchored children would be laid out too small, Mono would keep
        // the distances that it then clamps, and they would outgrow the page (hiding a grid's
        // scrollbar). The control and its pages get their real size first.
        protected override void CreateHandle()
        {
            Parent?.PerformLayout();
            foreach (TabPage page in TabPages)
                page.Bounds = DisplayRectangle;
            base.CreateHandle();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
            UserLookAndFeel.Default.Follow(this);
        }
    }
}

namespace DevExpress.Skins
{
    public class SkinContainer
    {
        internal SkinContainer(string skinName, Color backColor)
        {
            SkinName = skinName;
            BackColor = backColor;
        }

        public string SkinName { get; }

        internal Color BackColor { get; }
    }

    public class SkinManager
    {
        public static readonly SkinManager Default = new SkinManager();

        /// <summary>
        /// Only these three skins are listed here; the library lists every skin registered with it.
        /// </summary>
        public IEnumerable<SkinContainer> Skins { get; } = new[]
        {
            new SkinContainer("Sky", Color.FromArgb(214, 226, 242)),
            new SkinContainer("Sand", Color.FromArgb(238, 228, 204)),
            new SkinContainer("Slate", Color.FromArgb(196, 200, 208)),
        };
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        private string _skinName = "Sky";
        private bool _useWindowsXPTheme;

        public string SkinName
        {
            get { return _skinName; }
            set { _skinName = value; StyleChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool UseWindowsXPTheme
        {
            get { return _useWindowsXPTheme; }
            set { _useWindowsXPTheme = value; StyleChanged?.Invoke(this, EventArgs.Empty); }
        }

        public event EventHandler StyleChanged;

        // The control takes the colours of the current skin, now and whenever it changes
        internal void Follow(Control control)
        {
            // Only BackColor follows the skin here, while the library's skins paint every element
            // of a control.
            EventHandler apply = (sender, e) => control.BackColor = BackColor;
            StyleChanged += apply;
            control.Disposed += (sender, e) => StyleChanged -= apply;
            apply(this, EventArgs.Empty);
        }

        // The Windows XP theme, or an unknown skin, draws in the system's colours
        internal Color BackColor
        {
            get
            {
                var skin = Skins.SkinManager.Default.Skins.FirstOrDefault(s => s.SkinName == _skinName);
                return _useWindowsXPTheme || skin == null ? SystemColors.Control : skin.BackColor;
            }
        }
    }
}
