/*
 * Wraps WinForms drag and drop for Infragistics controls behind two small interfaces, with one
 * manager per control and role. The IDragSource constructor watches mouse down, move and up on the
 * source's control to decide when a drag begins. It then asks the source for the data, runs
 * DoDragDrop, reports the continuing and completing steps, and picks the feedback cursor. The
 * IDropTarget constructor turns DragOver and DragDrop into DropTargetNotifyInfo calls and copies
 * the effect the target chooses back into the event. Only the field matching the constructor that
 * ran is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace DbScanner
{
    /// <summary>
    /// Connects a drag source or a drop target to a control through WinForms drag and drop. A
    /// source is asked for the data when the mouse moves past the drag size with the left button
    /// held; a target is told about every DragOver and DragDrop and sets the allowed effect.
    /// </summary>
    public class DragDropManager
    {
        public interface IDragSource
        {
            UltraControlBase Control { get; }
            Cursor DragMoveCursor { get; }
            Cursor DragCopyCursor { get; }
            Type HitTestElementType { get; }
            void OnDragOperationStarting(DragOperationStartingInfo info);
            void OnDragOperationContinuing(DragOperationContinuingInfo info);
            void OnDragOperationCompleting(DragOperationCompletingInfo info);
        }

        public interface IDropTarget
        {
            UltraControlBase Control { get; }
            void OnDropTargetNotify(DropTargetNotifyInfo info);
        }

        public enum DropTargetNotification
        {
            DragOver,
            DragDrop
        }

        public class DragOperationStartingInfo
        {
            public object Data { get; set; }
            public UIElement[] DragImageElements { get; set; }
        }

        public class DragOperationContinuingInfo
        {
        }

        public class DragOperationCompletingInfo
        {
        }

        public class DropTargetNotifyInfo
        {
            public DropTargetNotification DropTargetNotification { get; set; }
            /// <summary>Mouse position in screen coordinates.</summary>
            public Point Point { get; set; }
            public IDataObject Data { get; set; }
            public DragDropEffects Effect { get; set; }
            public bool IsControlKeyPressed { get; set; }
        }

        /// <summary>
        /// Only one of these two is set per instance, and only the handlers hooked by that
        /// constructor read it.
        /// </summary>
        private readonly IDragSource source;
        private readonly IDropTarget target;
        /// <summary>
        /// Empty means no drag is armed. It is set empty on a press of any button other than the
        /// left one, on mouse up, and as soon as a drag starts.
        /// </summary>
        private Rectangle dragBox = Rectangle.Empty;

        public DragDropManager(IDragSource dragSource)
        {
            source = dragSource;
            Control control = source.Control;
            control.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                // The drag starts once the mouse leaves this box with the button still down.
                Size size = SystemInformation.DragSize;
                // With a 4x4 drag size, a left press at (100,50) gives a box covering x 98 to 101
                // and y 48 to 51. A move to (102,50) is then outside the box and starts the drag.
                dragBox = e.Button == MouseButtons.Left
                    ? new Rectangle(new Point(e.X - size.Width / 2, e.Y - size.Height / 2), size)
                    : Rectangle.Empty;
            };
            control.MouseUp += delegate { dragBox = Rectangle.Empty; };
            control.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                if ((e.Button & MouseButtons.Left) == 0 || dragBox == Rectangle.Empty || dragBox.Contains(e.X, e.Y))
                    return;
                // The box is cleared before the source is asked, so one press starts at most one
                // drag, even when the source returns no data.
                dragBox = Rectangle.Empty;
                DragOperationStartingInfo starting = new DragOperationStartingInfo();
                source.OnDragOperationStarting(starting);
                // A source that leaves Data null cancels the drag before any WinForms drag call is
                // made.
                if (starting.Data == null)
                    return;
                // DoDragDrop blocks until the drop ends or is cancelled, so
                // OnDragOperationCompleting runs afterwards whatever the outcome.
                control.DoDragDrop(starting.Data, DragDropEffects.Move | DragDropEffects.Copy);
                source.OnDragOperationCompleting(new DragOperationCompletingInfo());
            };
            control.QueryContinueDrag += delegate(object sender, QueryContinueDragEventArgs e)
            {
                source.OnDragOperationContinuing(new DragOperationContinuingInfo());
            };
            control.GiveFeedback += delegate(object sender, GiveFeedbackEventArgs e)
            {
                // Copy wins when both bits are set. When neither bit is set, or the source's
                // cursor is null, the default cursors stay in use.
                Cursor cursor = (e.Effect & DragDropEffects.Copy) != 0 ? source.DragCopyCursor
                              : (e.Effect & DragDropEffects.Move) != 0 ? source.DragMoveCursor : null;
                if (cursor == null)
                    return;
                e.UseDefaultCursors = false;
                Cursor.Current = cursor;
            };
        }

        public DragDropManager(IDropTarget dropTarget)
        {
            target = dropTarget;
            Control control = target.Control;
            // Without AllowDrop the control raises no DragOver or DragDrop events.
            control.AllowDrop = true;
            control.DragOver += delegate(object sender, DragEventArgs e) { Notify(DropTargetNotification.DragOver, e); };
            control.DragDrop += delegate(object sender, DragEventArgs e) { Notify(DropTargetNotification.DragDrop, e); };
        }

        private void Notify(DropTargetNotification notification, DragEventArgs e)
        {
            DropTargetNotifyInfo info = new DropTargetNotifyInfo();
            info.DropTargetNotification = notification;
            info.Point = new Point(e.X, e.Y);
            info.Data = e.Data;
            info.Effect = e.Effect;
            // Bit 8 of KeyState is the CTRL key.
            info.IsControlKeyPressed = (e.KeyState & 8) != 0;
            target.OnDropTargetNotify(info);
            // Writing the target's choice back is how it allows or refuses the drop: the effect
            // set on DragOver drives the cursor, and an effect of None means DragDrop is not
            // raised.
            e.Effect = info.Effect;
        }
    }
}
