/*
 * Gives product tests a common base. Before each test it deletes the product's registry keys,
 * creates a new temp folder and makes it the current folder. Afterwards it stops the box answerer,
 * disposes every open form, deletes the keys again, restores the current folder and removes the
 * temp folder. Its reflection helpers read, write and call members of any visibility, and they
 * search base types for fields. Its crypt helpers round-trip files through the tray's ModuleCrypt
 * with a fixed password and key. MessageBoxes answers and records message boxes through a WinForms
 * timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share the registry, the current folder and the forms' thread state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataBackup.Tests
{
    /// <summary>
    /// Each test starts with none of the product's settings (HKCU\Software\DrariLix, HKLM\SOFTWARE\DrariLix)
    /// and runs in a new empty folder, which is also the current folder for relative paths.
    /// </summary>
    public abstract class ProductTest : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format gives 32 hex digits, so every test gets its own folder.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "databackup-" + Guid.NewGuid().ToString("N"));
        protected readonly MessageBoxes Boxes = new MessageBoxes();
        /// <summary>
        /// Captured by the field initializer, before the constructor changes the current folder.
        /// </summary>
        private readonly string oldCurrentDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// Non-public instance members are included so private fields and methods can be reached.
        /// Static members are not.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected ProductTest()
        {
            // Settings are reset before the test runs, so values left by an aborted earlier run do
            // not leak in.
            ResetSettings();
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
        }

        public void Dispose()
        {
            Boxes.Dispose();
            // ToList takes a copy because disposing forms changes OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            ResetSettings();
            Environment.CurrentDirectory = oldCurrentDirectory;
            // The current folder is restored first because Windows will not delete a folder that
            // is a process's current directory.
            Directory.Delete(Dir, true);
        }

        private static void ResetSettings()
        {
            // Passing false means no error when the key is already absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\DrariLix", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DrariLix", false);
        }

        /// <summary>Answers for the next message boxes that offer a choice.</summary>
        protected void Answer(params DialogResult[] answers)
        {
            foreach (DialogResult answer in answers)
            {
                // MessageBoxes consumes the queued answers in order, one for each box that offers
                // a choice.
                Boxes.Answers.Enqueue(answer);
            }
        }

        protected static void SetUser(string name, string value)
        {
            // CreateSubKey opens the key or creates it, so setting a value works on a freshly
            // cleaned registry.
            Registry.CurrentUser.CreateSubKey(@"Software\DrariLix\RansomShield").SetValue(name, value);
        }

        protected static object GetUser(string name)
        {
            return Registry.CurrentUser.CreateSubKey(@"Software\DrariLix\RansomShield").GetValue(name);
        }

        protected static void SetProductType(int value)
        {
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DrariLix\RansomShield").SetValue("ProductType", value);
        }

        /// <summary>A file or folder in the test folder; its name may hold '\' as the code builds it.</summary>
        protected string At(string name)
        {
            // For example, At("T") gives the folder T inside Dir.
            return Path.Combine(Dir, name);
        }

        protected static object Get(object target, string field)
        {
            return FindField(target, field).GetValue(target);
        }

        protected static void Set(object target, string field, object value)
        {
            FindField(target, field).SetValue(target, value);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            // The method is picked by name and argument count alone. Single throws when zero
            // overloads match, or more than one.
            MethodInfo info = target.GetType().GetMethods(Members).Single(m => m.Name == method && m.GetParameters().Length == args.Length);
            return info.Invoke(target, args);
        }

        private static FieldInfo FindField(object target, string field)
        {
            // Walks base types because GetField with these flags does not return private fields
            // declared in a base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info != null)
                {
                    return info;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        protected static string Decrypt(string storedFile)
        {
            string plain = storedFile + ".plain";
            // Decrypts into a sibling ".plain" file, reads it and deletes it, so only the stored
            // file remains.
            NAMESPACE_TRAY_EXE.ModuleCrypt.Base128DecryptFile(storedFile, plain, "password", 12345678);
            string text = File.ReadAllText(plain);
            File.Delete(plain);
            return text;
        }

        protected static void Encrypt(string text, string storedFile)
        {
            string plain = storedFile + ".plain";
            File.WriteAllText(plain, text);
            NAMESPACE_TRAY_EXE.ModuleCrypt.Base128EncryptFile(plain, storedFile, "password", 12345678);
            // The ".inf" gets the text length, matching what the backup tests read from ".inf"
            // files.
            File.WriteAllText(storedFile + ".inf", text.Length.ToString());
            File.Delete(plain);
        }

        protected static string B64(string text)
        {
            return NAMESPACE_TRAY_EXE.ModuleCrypt.Base64Encoding(text);
        }
    }

    /// <summary>
    /// Answers the message boxes that the code under test shows on this thread and keeps their
    /// texts: OK boxes with OK, boxes with a choice with the queued answers, then No.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        /// <summary>
        /// Box texts, in the order the boxes were seen.
        /// </summary>
        public readonly List<string> Texts = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>
        /// Boxes already answered. A box can stay visible for more than one tick, and this set
        /// keeps it from being answered or recorded twice.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on this thread's message loop, which keeps running inside a modal
        /// box, so boxes shown by the code under test get answered.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };

        public MessageBoxes()
        {
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A box is recognized by its type name and read through its non-public fields.
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && answered.Add(form))
                {
                    Texts.Add((string)Field(form, "msgbox_text"));
                    // OK-only boxes get OK. Boxes with a choice take the next queued answer, or No
                    // when the queue is empty.
                    form.DialogResult = (MessageBoxButtons)Field(form, "msgbox_buttons") == MessageBoxButtons.OK ? DialogResult.OK
                        : Answers.Count > 0 ? Answers.Dequeue() : DialogResult.No;
                }
            }
        }

        private static object Field(Form form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public void Dispose()
        {
            // Disposing the timer stops any further answering.
            timer.Dispose();
        }
    }
}
