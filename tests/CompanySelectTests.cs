/*
 * Drives ManualCompanySelectForm.GetCompany end to end. Each test writes a config file, loads it
 * into NavXtender.config, then runs GetCompany while a WinForms timer plays scripted steps against
 * the dialog, such as typing a company, ticking the save box, clicking Select or answering a
 * message box. Server cases start the SystemServiceStub listener on a loopback port. Parallel runs
 * are off because tests share the working directory, the static config and the in-memory log.
 */
using log4net.Appender;
using log4net.Config;
using NavXtender.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NavXtender.Tests
{
    public class CompanySelectTests
    {
        /// <summary>
        /// Static so the appender configured once in the static constructor collects events for
        /// every test; the constructor clears it so each test sees only its own events.
        /// </summary>
        private static readonly MemoryAppender logged = new MemoryAppender();
        private static readonly string configPath = Properties.Settings.Default.ConfigPath;
        /// <summary>
        /// Set by the Shown handler in Lookup; xUnit builds a fresh instance per test, so it starts
        /// false, and a test that looks up twice resets it itself.
        /// </summary>
        private bool shown;

        static CompanySelectTests()
        {
            BasicConfigurator.Configure(logged);
        }

        //each test starts in an empty folder, so the config file at ConfigPath is its own
        public CompanySelectTests()
        {
            // This changes the process-wide working directory.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            logged.Clear();
        }

        //writes the config file and loads it as Program.Main does
        private static void StartWith(Config config)
        {
            // With silent false, a write failure would open an error message box.
            config.Save(configPath, false);
            // Assigns the deserialized copy rather than config itself, so the test works with what
            // the file holds.
            NavXtender.config = Config.Load(configPath);
        }

        //runs GetCompany, taking one step a tick once the dialog is shown
        private string Lookup(params Action<Form>[] steps)
        {
            ManualCompanySelectForm form = new ManualCompanySelectForm();
            // Steps run in the order given, one per 200 ms tick; once the queue is empty, further
            // ticks do nothing.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) => { if (queue.Count > 0) queue.Dequeue()(form); };
                // The timer only starts when the dialog shows, so a lookup that answers without a
                // dialog runs no steps and leaves shown false.
                form.Shown += (s, e) => { shown = true; timer.Start(); };
                return form.GetCompany(null);
            }
        }

        /// <summary>
        /// The Controls indexer searches only the form's direct children by name.
        /// </summary>
        private static ComboBox Combo(Form form) => (ComboBox)form.Controls["UI_combo_company"];
        private static CheckBox SaveBox(Form form) => (CheckBox)form.Controls["UI_chkbox_saveCompany"];

        //clicks Select later, so a message box it opens does not hold up the timer
        private static void Select(Form form) =>
            form.BeginInvoke((Action)(() => ((Button)form.Controls["UI_btn_accept"]).PerformClick()));

        //answers the open message box with that button; false if there is none
        private static bool Answer(string button)
        {
            // Message boxes are found among open forms by the type name MessageBoxForm, and their
            // button by its caption.
            Button answer = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm")
                .SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == button);
            answer?.PerformClick();
            return answer != null;
        }

        [Fact]
        public void DialogListsKnownCompaniesAndReturnsTypedName()
        {
            // Expects the known companies listed in order, the first preselected, and typed text
            // returned even though it is not in the list.
            StartWith(new Config { knownCompanies = { "CRONUS", "Other" } });
            object[] listed = null;
            string preselected = null;
            string company = Lookup(form =>
            {
                listed = Combo(form).Items.Cast<object>().ToArray();
                preselected = Combo(form).Text;
                Combo(form).Text = "Typed Ltd";
                Select(form);
            });
            Assert.Equal(new[] { "CRONUS", "Other" }, listed);
            Assert.Equal("CRONUS", preselected);
            Assert.Equal("Typed Ltd", company);
        }

        [Fact]
        public void ClosingWithoutSelectOrCompanyIsRefused()
        {
            StartWith(new Config());
            bool refusedClose = false, refusedEmpty = false, stayedOpen = true;
            // Closing is queued with BeginInvoke so its refusal box doesn't block the tick; both
            // refusals must show an OK box and leave the dialog visible.
            string company = Lookup(
                form => form.BeginInvoke((Action)form.Close),
                form => refusedClose = Answer("OK"),
                form => { stayedOpen &= form.Visible; Select(form); },
                form => refusedEmpty = Answer("OK"),
                form => { stayedOpen &= form.Visible; Combo(form).Text = "CRONUS"; Select(form); });
            Assert.True(refusedClose && refusedEmpty && stayedOpen);
            Assert.Equal("CRONUS", company);
        }

        [Fact]
        public void SavedCompanyIsUsedWithoutDialog()
        {
            // The saved company is expected back without the dialog ever showing.
            StartWith(new Config { saveCompany = "Saved Ltd", knownCompanies = { "Other" } });
            Assert.Equal("Saved Ltd", Lookup());
            Assert.False(shown);
        }

        [Fact]
        public void AlwaysUseCompanyIsSavedOnlyWhenConfirmed()
        {
            StartWith(new Config());
            bool untickedAndOpen = false;
            // Ticking the save box and clicking Select asks for confirmation; No is expected to
            // untick the box and keep the dialog open, Yes to store the company.
            Lookup(
                form => { Combo(form).Text = "Always Ltd"; SaveBox(form).Checked = true; Select(form); },
                form => Answer("No"),
                form =>
                {
                    untickedAndOpen = !SaveBox(form).Checked && form.Visible;
                    SaveBox(form).Checked = true;
                    Select(form);
                },
                form => Answer("Yes"));
            Assert.True(untickedAndOpen);

            shown = false;
            // Reloading from the file checks that the confirmed company was written to disk.
            NavXtender.config = Config.Load(configPath);
            Assert.Equal("Always Ltd", Lookup());
            Assert.False(shown);
        }

        //starts the stand-in server naming the companies, on a free loopback port
        private static HttpListener Serve(out string url, params string[] companies)
        {
            // Port 0 has the OS pick a free port, which is released so the stub can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The stub listens on the root prefix, so this path reaches it too.
            url = "http://127.0.0.1:" + port + "/DynamicsNAV/WS/SystemService";
            return SystemServiceStub.Program.Start("127.0.0.1", port, companies);
        }

        [Fact]
        public void SingleServerCompanyIsTakenAndRemembered()
        {
            string url;
            using (Serve(out url, "Solo Ltd"))
            {
                // The single server company is expected to win over saveCompany, skip the dialog
                // and be added to known companies both in memory and in the saved file.
                StartWith(new Config { webservice = url, saveCompany = "Saved Ltd" });
                Assert.Equal("Solo Ltd", Lookup());
            }
            Assert.False(shown);
            Assert.Contains("Solo Ltd", NavXtender.config.knownCompanies);
            Assert.Contains("Solo Ltd", Config.Load(configPath).knownCompanies);
        }

        [Fact]
        public void SeveralServerCompaniesAreListedOnceWithKnownOnes()
        {
            string url;
            object[] listed = null;
            using (Serve(out url, "A Ltd", "B Ltd"))
            {
                StartWith(new Config { webservice = url, knownCompanies = { "B Ltd", "K Ltd" } });
                Lookup(form => { listed = Combo(form).Items.Cast<object>().ToArray(); Select(form); });
            }
            // Server companies come first, then known ones not already listed, so B Ltd appears
            // once.
            Assert.Equal(new[] { "A Ltd", "B Ltd", "K Ltd" }, listed);
        }

        [Fact]
        public void UnreachableServerIsLoggedAndSavedCompanyUsed()
        {
            string url;
            // Starting then stopping the stub leaves a URL with nothing listening, so the web
            // service call fails.
            Serve(out url).Stop();
            StartWith(new Config { webservice = url, saveCompany = "Saved Ltd" });
            Assert.Equal("Saved Ltd", Lookup());
            // The failure must be logged with exactly this message while the saved company is
            // still returned.
            Assert.Contains(logged.GetEvents(), e => e.RenderedMessage == "GetCompanies Failed");
        }
    }
}
