// Stand-in for the Infragistics.Win embeddable editors (third-party UI library): editor objects a grid cell
// or column uses for editing, built from owner settings (data type, value list) and optional side buttons.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public partial class DefaultEditorOwnerSettings
    {
        public Type DataType { get; set; }

        // The list offered by a combo editor: a ValueList or a control supplying one.
        public object ValueList { get; set; }
    }

    public partial class DefaultEditorOwner
    {
        public DefaultEditorOwner(DefaultEditorOwnerSettings settings)
        {
            Settings = settings;
        }

        internal DefaultEditorOwnerSettings Settings { get; private set; }
    }

    public abstract partial class EmbeddableEditorBase
    {
        private object value;

        protected EmbeddableEditorBase()
        {
        }

        protected EmbeddableEditorBase(DefaultEditorOwner owner)
        {
            Owner = owner;
        }

        internal DefaultEditorOwner Owner { get; private set; }

        // Raised when code sets Value, so the cell being edited can take the new value.
        internal event EventHandler ValueChanged;

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }
    }

    public partial class EditorWithText : EmbeddableEditorBase
    {
        public EditorWithText()
        {
            Init();
        }

        public EditorWithText(DefaultEditorOwner owner) : base(owner)
        {
            Init();
        }

        private void Init()
        {
            ButtonsRight = new EditorButtonsCollection(this);
            TextBox = new TextBox();
        }

        public EditorButtonsCollection ButtonsRight { get; private set; }

        // The text box the editor edits in; its ReadOnly/Enabled settings apply while editing.
        public TextBox TextBox { get; private set; }
    }

    public partial class EditorWithCombo : EditorWithText
    {
        public EditorWithCombo(DefaultEditorOwner owner) : base(owner)
        {
        }
    }

    public partial class EditorWithMask : EditorWithText
    {
        public EditorWithMask()
        {
        }

        // Type the entered text must convert to.
        public Type ExpectedType { get; set; }
    }

    public partial class EditorButtonsCollection
    {
        private readonly List<EditorButton> buttons = new List<EditorButton>();
        private readonly EmbeddableEditorBase editor;

        internal EditorButtonsCollection(EmbeddableEditorBase editor)
        {
            this.editor = editor;
        }

        public int Add(EditorButton button)
        {
            button.Editor = editor;
            buttons.Add(button);
            return buttons.Count - 1;
        }

        internal int Count { get { return buttons.Count; } }

        internal EditorButton this[int index] { get { return buttons[index]; } }
    }

    public partial class EditorButton
    {
        public string Text { get; set; }

        internal EmbeddableEditorBase Editor { get; set; }

        public event EditorButtonEventHandler Click;

        // Raises Click as a press of this button would.
        internal void PerformClick(object context)
        {
            if (Click != null)
                Click(this, new EditorButtonEventArgs(this, context));
        }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public partial class EditorButtonEventArgs : EventArgs
    {
        internal EditorButtonEventArgs(EditorButton button, object context)
        {
            Button = button;
            Context = context;
        }

        internal EditorButton Button { get; private set; }

        internal object Context { get; private set; }
    }
}
