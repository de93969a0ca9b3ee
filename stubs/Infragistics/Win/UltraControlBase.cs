// Stand-in for Infragistics.Win.UltraControlBase (third-party UI library): the common base of the list view
// and grid. Here it is a Control hosting one inner WinForms control docked Fill; the inner control's mouse,
// key and drag events are raised again by this control (sender = this control, same coordinates, since the
// inner control fills it), and its context menu and drop flag are pushed down.
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract partial class UltraControlBase : Control
    {
        private Control hostedControl;

        // The inner control doing the real work; null until a derived class calls HostControl.
        protected Control HostedControl { get { return hostedControl; } }

        // Puts the inner control in this control (docked Fill) and forwards its events.
        protected void HostControl(Control inner)
        {
            hostedControl = inner;
            inner.Dock = DockStyle.Fill;
            inner.ContextMenu = ContextMenu;
            inner.AllowDrop = base.AllowDrop;
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.DragEnter += (s, e) => OnDragEnter(e);
            inner.DragOver += (s, e) => OnDragOver(e);
            inner.DragDrop += (s, e) => OnDragDrop(e);
            inner.DragLeave += (s, e) => OnDragLeave(e);
            inner.GiveFeedback += (s, e) => OnGiveFeedback(e);
            inner.QueryContinueDrag += (s, e) => OnQueryContinueDrag(e);
            Controls.Add(inner);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                if (hostedControl != null)
                    hostedControl.AllowDrop = value;
            }
        }

        protected override void OnContextMenuChanged(EventArgs e)
        {
            if (hostedControl != null)
                hostedControl.ContextMenu = ContextMenu;
            base.OnContextMenuChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (hostedControl != null && hostedControl.CanFocus)
                hostedControl.Focus();
        }
    }
}
