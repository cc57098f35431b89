using System;
using System.Collections.Generic;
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

        public static IEnumerable<object[]> FormNames => Forms.Keys.Select(name => new object[] { name });

        [Theory]
        [MemberData(nameof(FormNames))]
        public void FormWithResourcesOpens(string name)
        {
            Control control = Forms[name]();
            Form form = control as Form ?? new Form { Controls = { control } };
            try
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void DesignerOpensWithItsDefaultLayoutDocked()
        {
            var main = new Designer.MainForm(new string[0]);
            try
            {
                main.Show();
                Application.DoEvents();
                DockPanel panel = main.Controls.OfType<DockPanel>().Single();
                string[] expected = { "MultiLanguageWindow", "PropertyWindow", "ReportWindow", "ResourceExplorer", "ScriptExplorer", "Toolbox", "VariablesWindow" };
                Assert.Equal(expected.Select(n => "FenreVan.Designer." + n), panel.Contents.Select(c => c.GetType().ToString()).OrderBy(s => s));
                Assert.All(panel.Panes, pane => Assert.True(pane.Visible && pane.Width > 0 && pane.DockState != DockState.Unknown));
            }
            finally
            {
                main.Dispose();
            }
        }
    }
}
