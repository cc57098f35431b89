/*
 * Checks that designer and runtime windows can be built and that the embedded default dock layouts
 * restore. FormReadsItsResources builds each entry of Forms once, through MemberData, and fails if
 * a resource read in InitializeComponent is missing. DefaultLayoutDocksItsWindows loads each
 * layout config into a DockPanel on a shown form. It then compares the persist strings it meets
 * with the expected window types and checks the state of every pane.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace FenreVan.Tests
{
    public class ResourceTests
    {
        /// <summary>The forms and controls whose InitializeComponent reads their .resx (icons, image lists, images).</summary>
        private static readonly Dictionary<string, Func<Control>> Forms = new Dictionary<string, Func<Control>>
        {
            { "Designer.MainForm", () => new Designer.MainForm(new string[0]) },
            { "Designer.SettingsWindow", () => new Designer.SettingsWindow() },
            { "Designer.Toolbox", () => new Designer.Toolbox() },
            { "Designer.VariablesWindow", () => new Designer.VariablesWindow() },
            { "Designer.MultiLanguageWindow", () => new Designer.MultiLanguageWindow() },
            { "Designer.OutputWindow", () => new Designer.OutputWindow(null) },
            { "Designer.ScriptExplorer", () => new Designer.ScriptExplorer() },
            { "Designer.ScriptPropertyEditor", () => new Designer.ScriptPropertyEditor() },
            { "Designer.ResourceExplorer", () => new Designer.ResourceExplorer() },
            { "Designer.ExtendedTextEditor", () => new Designer.ExtendedTextEditor() },
            { "Designer.ImageWizard", () => new Designer.ImageWizard() },
            { "Designer.ReportWindow", () => new Designer.ReportWindow() },
            { "Designer.WizardForm", () => new Designer.WizardForm() },
            { "Reports.ChartsWizardControl", () => new Reports.ChartsWizardControl() },
            { "Runtime.ScriptExplorer", () => new Runtime.ScriptExplorer(null) },
            { "Runtime.ViewModeSplashWindow", () => new Runtime.ViewModeSplashWindow() },
        };

        /// <summary>
        /// One theory case per key; the key is passed rather than the factory, so each case shows a
        /// readable name.
        /// </summary>
        public static IEnumerable<object[]> FormNames => Forms.Keys.Select(name => new object[] { name });

        /// <summary>A resource missing from a form's .resx throws from its constructor; an image list short of images throws at SetKeyName.</summary>
        [Theory]
        [MemberData(nameof(FormNames))]
        public void FormReadsItsResources(string name)
        {
            // Constructing is the whole test: a missing resource throws here.
            Control control = Forms[name]();
            // A new designer MainForm becomes MainForm.Current, which other tests use: it is left undisposed.
            if (!(control is Designer.MainForm))
                control.Dispose();
        }

        /// <summary>
        /// Each case pairs an embedded layout resource with the window types whose persist strings
        /// it must hold, compared through Type.ToString, which gives the full type name.
        /// </summary>
        public static IEnumerable<object[]> Layouts => new[]
        {
            new object[] { "FenreVan.Designer.Resources.DockPanel_Designer.config", new[] { typeof(Designer.ScriptExplorer), typeof(Designer.PropertyWindow),
                typeof(Designer.Toolbox), typeof(Designer.VariablesWindow), typeof(Designer.ResourceExplorer), typeof(Designer.MultiLanguageWindow), typeof(Designer.ReportWindow) } },
            new object[] { "FenreVan.Runtime.Resources.DockPanel_Agent.config", new[] { typeof(Runtime.ScreenWindow), typeof(Runtime.CallInfoWindow),
                typeof(Runtime.ScriptExplorer), typeof(Runtime.VariablesWindow), typeof(Runtime.OutputWindow) } },
        };

        /// <summary>The main forms' default layouts dock every window they name, on a dock panel with the docking theme.</summary>
        [Theory]
        [MemberData(nameof(Layouts))]
        public void DefaultLayoutDocksItsWindows(string resource, Type[] windows)
        {
            using (var form = new Form { Size = new Size(1000, 700) })
            {
                // The theme is set when the panel is created, before it is added to the form and
                // loaded.
                var panel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow, Theme = new DockTheme.PlainDockTheme() };
                form.Controls.Add(panel);
                // Shown first, so the panes get real sizes for the width check.
                form.Show();
                var restored = new List<string>();
                using (Stream stream = typeof(Program).Assembly.GetManifestResourceStream(resource))
                    panel.LoadFromXml(stream, persistString => { restored.Add(persistString); return new DockContent { Text = persistString }; });
                // Processes pending layout messages before the pane sizes are read.
                Application.DoEvents();

                // Both sides are sorted, so restore order does not matter, but a missing or
                // repeated window does.
                Assert.Equal(windows.Select(t => t.ToString()).OrderBy(s => s), restored.OrderBy(s => s));
                // Every restored content must sit in a visible pane of nonzero width, and none may
                // float.
                Assert.All(panel.Contents, c => Assert.True(c.DockHandler.Pane.Visible && c.DockHandler.Pane.Width > 0 && c.DockHandler.DockState != DockState.Float));
            }
        }
    }
}
