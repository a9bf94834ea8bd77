using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Test helpers: pump the message loop, answer message boxes, raise a control's events.</summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

    static FieldInfo Field(Type type, string name) => type.GetField(name, Any) ?? Field(type.BaseType, name);

    /// <summary>Raises a control's event through its protected On method, as the message loop would.</summary>
    public static void Raise(Control control, string name, EventArgs e = null)
    {
        e = e ?? EventArgs.Empty;
        control.GetType().GetMethod("On" + name, Any, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }

    /// <summary>Forgets the windows and the engine stand-in's state of the last test.</summary>
    public static void Reset()
    {
        Field(typeof(AxaFormBase.BaseSimpleForm), "theInstance").SetValue(null, null);
        Field(typeof(KH1Form.KH1Form), "theInstance").SetValue(null, null);
        foreach (FieldInfo f in typeof(KH1View).GetFields(Any).Where(f => !f.IsInitOnly))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        KH1View.vm.showingMessage = false;
        Module1.calls.Clear();
        Module1.bad = false;
    }

    /// <summary>
    /// Answers every message box this thread shows, while it is not disposed, with the button of
    /// that text; Messages collects their texts and onShow runs while each box is up.
    /// </summary>
    public class Answer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Answer(string button, Action onShow = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)).ToList())
                {
                    Messages.Add((string)Get(box, "msgbox_text"));
                    onShow?.Invoke();
                    box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }

    /// <summary>Keeps the settings folder as it was found: its files are restored when disposed.</summary>
    public class Hd28 : IDisposable
    {
        public const string Folder = "/hd28";
        readonly bool existed = Directory.Exists(Folder);
        readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();

        public Hd28()
        {
            foreach (string name in new[] { "Setting.txt", "Language.txt", "savedata.bin" })
            {
                string path = Path.Combine(Folder, name);
                saved[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            if (!existed)
            {
                Directory.Delete(Folder, true);
                return;
            }
            foreach (var file in saved)
            {
                if (Directory.Exists(file.Key)) Directory.Delete(file.Key, true);
                if (file.Value == null) File.Delete(file.Key);
                else File.WriteAllBytes(file.Key, file.Value);
            }
        }
    }
}
