// Stand-in for DevExpress XtraEditors (not served): only the members 002 uses, on plain WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A panel with its caption, Text, as a group box shows it.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        public int MinSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Two panels side by side (Horizontal) or one above the other. SplitterPosition is the size of
    /// the fixed panel (of Panel1 when none is fixed); the splitter between them can be dragged
    /// unless IsSplitterFixed.
    /// </summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterSize = 5;
        private int _splitterPosition = 100;
        private bool _dragging;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public SplitFixedPanel FixedPanel { get; set; } = SplitFixedPanel.Panel1;
        public bool IsSplitterFixed { get; set; }
        public bool Horizontal { get; set; } = true;

        public int SplitterPosition
        {
            get => _splitterPosition;
            set { _splitterPosition = value; UlozPanele(); }
        }

        public void BeginInit() { }
        public void EndInit() => UlozPanele();

        private int Length => Horizontal ? ClientSize.Width : ClientSize.Height;

        /// <summary>
        /// The panels take their bounds at once, also while layout is suspended, so that controls
        /// anchored in them keep the distances they are given.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UlozPanele();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            UlozPanele();
        }

        private void UlozPanele()
        {
            var fixedFirst = FixedPanel != SplitFixedPanel.Panel2;
            var first = fixedFirst ? _splitterPosition : Length - _splitterPosition - SplitterSize;
            first = Math.Max(Panel1.MinSize, Math.Min(first, Length - SplitterSize - Panel2.MinSize));
            var second = Math.Max(0, Length - first - SplitterSize);
            if (Horizontal)
            {
                Panel1.SetBounds(0, 0, first, ClientSize.Height);
                Panel2.SetBounds(first + SplitterSize, 0, second, ClientSize.Height);
            }
            else
            {
                Panel1.SetBounds(0, 0, ClientSize.Width, first);
                Panel2.SetBounds(0, first + SplitterSize, ClientSize.Width, second);
            }
            Cursor = IsSplitterFixed ? Cursors.Default : Horizontal ? Cursors.VSplit : Cursors.HSplit;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragging = !IsSplitterFixed && e.Button == MouseButtons.Left;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
            {
                var at = Horizontal ? e.X : e.Y;
                SplitterPosition = FixedPanel == SplitFixedPanel.Panel2 ? Length - at - SplitterSize / 2 : at - SplitterSize / 2;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }
    }

    /// <summary>
    /// A picture box whose image is also its EditValue. A picture given as EditValue is kept as a
    /// 32-bit copy: Mono's libgdiplus crashes rotating a 24-bit picture once it has been drawn.
    /// </summary>
    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit(this);
        }

        public RepositoryItemPictureEdit Properties { get; }
        public object MenuManager { get; set; }
        public bool IsModified { get; set; }

        public object EditValue
        {
            get => Image;
            set => Image = value is Image image ? new Bitmap(image) : null;
        }

        /// <summary>
        /// Mono's X11 driver shows a control again where its window was before it was hidden, not
        /// where it was moved meanwhile; moving it once more puts the window at its bounds.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            var bounds = Bounds;
            base.SetVisibleCore(value);
            if (value)
            {
                Bounds = bounds;
                Location = new Point(bounds.X + 1, bounds.Y);
                Location = bounds.Location;
            }
        }
    }

    public class RepositoryItemPictureEdit : ISupportInitialize
    {
        private readonly PictureEdit _owner;
        private PictureSizeMode _sizeMode;

        internal RepositoryItemPictureEdit(PictureEdit owner) => _owner = owner;

        /// <summary>Zoom scales the picture to the control keeping its proportions; Clip shows it at 100 %.</summary>
        public PictureSizeMode SizeMode
        {
            get => _sizeMode;
            set
            {
                _sizeMode = value;
                _owner.SizeMode = value == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom
                    : value == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
}
