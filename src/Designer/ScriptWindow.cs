using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FastColoredTextBoxNS;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Code editor of a .js or .css resource. Edits are written back to the file at the resource's
    /// Location once typing pauses, like the screen editor does with the screen's Html.
    /// </summary>
    public class ScriptWindow : DockContent
    {
        private CTResource resource;
        private FastColoredTextBox codeText;
        /// <summary>
        /// The text as it is in the file, so the change raised by loading is not written back.
        /// </summary>
        private string fileText = "";

        public ScriptWindow()
        {
            codeText = new FastColoredTextBox();
            codeText.Dock = DockStyle.Fill;
            codeText.TextChangedDelayed += codeText_TextChangedDelayed;
            Controls.Add(codeText);
            Load += (sender, e) => codeText.WordWrap = MainForm.Current.Settings.WordWrap;
        }

        public bool Modified { get; set; }

        public CTResource Resource
        {
            get { return resource; }
            set
            {
                resource = value;
                if (IsScript)
                {
                    codeText.SyntaxHighlighter.InitStyleSchema(FastColoredTextBoxNS.Language.JS);
                }
                fileText = File.ReadAllText(resource.Location);
                codeText.Text = fileText;
                UpdateHighlighting();
            }
        }

        private void codeText_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            if (resource == null || codeText.Text == fileText)
            {
                return;
            }
            UpdateHighlighting();
            fileText = codeText.Text;
            File.WriteAllText(resource.Location, fileText);
            resource.SetFileInfo();
            Modified = true;
            Text = resource.Name + "*";
            CTProject project = MainForm.Current.Projects.FirstOrDefault(p => p.Resources.Contains(resource));
            if (project != null)
            {
                project.Changed = true;
                MainForm.Current.SetProjectChanged(project);
            }
        }

        private bool IsScript
        {
            get { return Path.GetExtension(resource.Location).ToLower() == ".js"; }
        }

        private void UpdateHighlighting()
        {
            if (IsScript)
            {
                codeText.BeginUpdate();
                codeText.SyntaxHighlighter.JScriptSyntaxHighlight(codeText.Range);
                codeText.EndUpdate();
            }
        }

        /// <summary>
        /// lineNumber is 0-based and must be below the count of Lines; negative values are clamped
        /// to 0.
        /// </summary>
        public void MoveCaretToLine(int lineNumber)
        {
            if (lineNumber < 0)
            {
                lineNumber = 0;
            }
            codeText.Selection = new Range(codeText, 0, lineNumber, codeText.Lines[lineNumber].Length, lineNumber);
            codeText.DoSelectionVisible();
        }
    }
}
