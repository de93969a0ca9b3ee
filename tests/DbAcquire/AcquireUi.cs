using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests.DbAcquire
{
    /// <summary>
    /// Runs a call of the program on a UI thread of its own while the dialogs it opens are
    /// answered in order: each step waits for an open form of the given type (its class name)
    /// and acts on it once it is ready and enabled (no dialog of its own open). The check is
    /// posted to the UI thread every 50 ms, so it also runs while the program only pumps
    /// messages with DoEvents. A dialog nobody answers fails the test after a minute.
    /// </summary>
    internal static class AcquireUi
    {
        public sealed class Step
        {
            public string FormType;
            public Func<Form, bool> Ready;
            public Action<Form> Act;
        }

        public static Step On(string formType, Action<Form> act, Func<Form, bool> ready = null)
        {
            return new Step { FormType = formType, Act = act, Ready = ready ?? (f => true) };
        }

        /// <summary>Answers a message box with the given button, keeping its caption in messages.</summary>
        public static Step Answer(DialogResult result, List<string> messages)
        {
            return On("MessageBoxForm", f => { messages.Add(f.Text); f.DialogResult = result; });
        }

        public static void Run(Action call, params Step[] steps)
        {
            Queue<Step> queue = new Queue<Step>(steps);
            Exception error = null;
            bool done = false;
            int pending = 0;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            Control pump = null;
            Action check = () =>
            {
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList();
                if (DateTime.Now > deadline)
                {
                    error = new TimeoutException("Unanswered: " + string.Join(", ", open.Select(f => f.GetType().Name + " " + f.Text)));
                    open.ForEach(f => f.Close());
                }
                Form form = queue.Count == 0 ? null : open.FirstOrDefault(f => f.GetType().Name == queue.Peek().FormType);
                if (form != null && form.Enabled && queue.Peek().Ready(form))
                {
                    Step step = queue.Dequeue();
                    // Acted on after this check returns, so a dialog the action opens runs its
                    // own loop while the checks go on.
                    form.BeginInvoke(new Action(() => step.Act(form)));
                }
                pending = 0;
            };
            Thread ui = new Thread(() =>
            {
                pump = new Control();
                pump.CreateControl();
                Thread poll = new Thread(() =>
                {
                    while (!done)
                    {
                        Thread.Sleep(50);
                        if (Interlocked.Exchange(ref pending, 1) == 0)
                            pump.BeginInvoke(check);
                    }
                });
                poll.IsBackground = true;
                poll.Start();
                try
                {
                    call();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done = true;
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(120000), "the program did not return");
            if (error != null)
                throw new Exception("Failed: " + error.Message, error);
            Assert.True(queue.Count == 0, "Dialogs not shown: " + string.Join(", ", queue.Select(s => s.FormType)));
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }
    }
}
