// Stand-in for Infragistics.Win.UIElement, its child collection and the draw-filter hooks (third-party UI
// library): a light tree of rectangles laid over a control, each carrying the object it shows (its context),
// used for hit-testing and for letting a draw filter paint parts of a control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public partial class UIElement
    {
        private Rectangle rectInsideBorders;
        private bool hasInnerRect;

        public UIElement()
        {
            ChildElements = new UIElementsCollection(this);
        }

        internal UIElement(UIElement parent, object context, Rectangle rect) : this()
        {
            Context = context;
            Rect = rect;
            if (parent != null)
                parent.ChildElements.Add(this);
        }

        internal UIElement Parent { get; set; }

        // The object this element shows (an item, a row, ...).
        internal object Context { get; set; }

        public Rectangle Rect { get; internal set; }

        public Rectangle RectInsideBorders
        {
            get { return hasInnerRect ? rectInsideBorders : Rect; }
            internal set { rectInsideBorders = value; hasInnerRect = true; }
        }

        public UIElementsCollection ChildElements { get; private set; }

        public object GetContext(Type type)
        {
            return GetContext(type, true);
        }

        // The nearest context of the given type on this element or its ancestors; with resolve set, a
        // context found below this element is accepted too.
        public virtual object GetContext(Type type, bool resolve)
        {
            for (UIElement e = this; e != null; e = e.Parent)
            {
                if (type.IsInstanceOfType(e.Context))
                    return e.Context;
            }
            if (resolve)
            {
                for (int i = 0; i < ChildElements.Count; i++)
                {
                    UIElement child = ChildElements[i];
                    object found = child.GetContext(type, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = Parent; e != null; e = e.Parent)
            {
                if (type.IsInstanceOfType(e))
                    return e;
            }
            return null;
        }

        public UIElement GetDescendant(Type type)
        {
            for (int i = 0; i < ChildElements.Count; i++)
            {
                UIElement child = ChildElements[i];
                if (type.IsInstanceOfType(child))
                    return child;
                UIElement found = child.GetDescendant(type);
                if (found != null)
                    return found;
            }
            return null;
        }

        // The deepest element under the point, or null when the point is outside this element.
        public virtual UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point))
                return null;
            for (int i = ChildElements.Count - 1; i >= 0; i--)
            {
                UIElement found = ChildElements[i].ElementFromPoint(point);
                if (found != null)
                    return found;
            }
            return this;
        }
    }

    public partial class UIElementsCollection
    {
        private readonly List<UIElement> elements = new List<UIElement>();
        private readonly UIElement owner;

        internal UIElementsCollection(UIElement owner)
        {
            this.owner = owner;
        }

        internal void Add(UIElement element)
        {
            element.Parent = owner;
            elements.Add(element);
        }

        public void Clear()
        {
            elements.Clear();
        }

        internal int Count { get { return elements.Count; } }

        internal UIElement this[int index] { get { return elements[index]; } }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    public partial struct UIElementDrawParams
    {
        internal UIElementDrawParams(UIElement element, Graphics graphics) : this()
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; private set; }

        public Graphics Graphics { get; private set; }
    }
}
