using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EventScavenger.Tests
{
    /// <summary>
    /// Drives forms under Mono. Run answers the modal windows an action opens (MessageBox,
    /// ShowDialog forms, file dialogs): a WinForms timer, ticking inside their modal loops, hands
    /// each new window in turn to the next answer. A window beyond the answers is closed, so a
    /// test never hangs; its text is still recorded (prefixed "!"). An answer may open windows
    /// in turn: they take the next answers.
    /// </summary>
    public static class Ui
    {
        public static List<string> Run(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int next = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !known.Contains(f));
                    if (form == null)
                        return;
                    known.Add(form);
                    if (next < answers.Length)
                    {
                        seen.Add(TextOf(form));
                        // Answered after the tick returns: Mono does not tick a timer again inside its
                        // own Tick, so a window the answer opens would never be seen.
                        int index = next++;
                        form.BeginInvoke((Action)(() => answers[index](form)));
                    }
                    else
                    {
                        seen.Add("!" + TextOf(form));
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        /// <summary>
        /// "caption: message" for a MessageBox, else the window's title.
        /// </summary>
        public static string TextOf(Form form)
        {
            object message = Field(form, "msgbox_text");
            return message == null ? form.Text : form.Text + ": " + message;
        }

        /// <summary>
        /// Runs the answer once ready holds, checked by a timer from the window's own loop: an
        /// answer that waited inside itself could run inside the window's loading (which pumps
        /// messages) and wait forever.
        /// </summary>
        public static Action<Form> When(Func<Form, bool> ready, Action<Form> answer)
        {
            return form =>
            {
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    if (!ready(form))
                        return;
                    timer.Dispose();
                    form.BeginInvoke((Action)(() => answer(form)));
                };
                timer.Start();
            };
        }

        /// <summary>
        /// Clicks the button whose text (without '&amp;') is text.
        /// </summary>
        public static Action<Form> Click(string text)
        {
            return form => All<Button>(form).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Sets the window's controls, then clicks the button.
        /// </summary>
        public static Action<Form> Fill(Action<Form> set, string button)
        {
            return form => { set(form); Click(button)(form); };
        }

        /// <summary>
        /// Answers a file dialog with the given path.
        /// </summary>
        public static Action<Form> SaveAs(string path)
        {
            return form =>
            {
                object dialog = Field(form, "owner");
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            };
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }

        /// <summary>
        /// A field, private or not, of the object or its base classes; null when there is none.
        /// </summary>
        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field.GetValue(target);
            }
            return null;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)Field(target, name);
        }

        /// <summary>
        /// Pumps messages until the condition holds or the seconds run out; returns the condition.
        /// </summary>
        public static bool Wait(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }
    }
}
