/*
 * Shows a project's translation lines in a dockable grid, with one Item column for the label and
 * one column per project language, and writes cell edits back to the lines and their translations.
 * LoadScreen or the Load handler binds the window to a project and subscribes to its Translations,
 * Languages and TranslationChanged events. loadLanguages rebuilds the columns when a language
 * lacks one and then calls loadTranslations, which rebinds the grid to the lines of the current
 * screen, or of every screen when none is set. CellBeginEdit decides what may be edited and sets
 * isEdit, CellValidating checks labels, and the CellValueChanged handler writes values into the
 * model. The cell and column that were current before a rebind are saved and restored again once
 * binding completes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections.Specialized;
using FenreVan.Project;
using FenreVan.Project.Components;

namespace FenreVan.Designer
{
    public partial class MultiLanguageWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// The project whose events this window listens to; the grid shows its lines.
        /// </summary>
        CTProject project;
        /// <summary>
        /// The screen whose lines are shown; null shows lines from every screen and is the only
        /// view that allows new lines.
        /// </summary>
        CTScreen screen;

        /// <summary>
        /// Matches any character other than an ASCII letter, digit, hyphen or underscore, so any
        /// match makes a label invalid: "btn_ok-2" passes, while "btn ok" fails on its space.
        /// </summary>
        Regex rgxInvalidLabel = new Regex("[^a-zA-Z0-9\\-_]");

        /// <summary>
        /// Item text of the current row, saved by loadTranslations before a rebind and consumed by
        /// the DataBindingComplete handler.
        /// </summary>
        string selectedLabel = null;
        /// <summary>
        /// Language column to restore after a rebind; null means the Item column is restored.
        /// </summary>
        string selectedLanguage = null;

        /// <summary>
        /// True from CellBeginEdit until the value-changed handler finishes; while set and the cell
        /// is still in edit mode, project change events do not reload or refresh the grid under the
        /// user's edit. An edit cancelled with Escape or left unchanged raises no value change.
        /// </summary>
        bool isEdit = false;

        /// <summary>
        /// The list currently bound to the grid; label lookups search it and row deletion removes
        /// lines from it.
        /// </summary>
        ObservableCollectionEx<CTTranslationLine> translationLines;

        /// <summary>
        /// Set when the binding source creates a new line, so that the next Translations change is
        /// skipped once; the handler clears the flag as it skips.
        /// </summary>
        bool ignoreAddTranslation = false;

        public MultiLanguageWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the three project subscriptions to prj, reloads columns and lines, and then
        /// selects the row of the component selected in the main form, or the ScreenName row when
        /// no component is selected.
        /// </summary>
        public void LoadScreen(CTProject prj, CTScreen scr)
        {
            // Committing a cell can lead back here (a label's new text reloads its screen and the
            // explorer selects it again); the grid is not rebound under its own edit. Another screen
            // is loaded even so: under Mono a key such as Ctrl+S leaves a cell in edit mode.
            if (dataGridView.IsCurrentCellInEditMode && prj == project && scr == screen)
                return;

            // Detaching from the previous project first keeps its events from reloading this grid
            // after the switch.
            if (project != null)
            {
                project.Translations.CollectionChanged -= Translations_CollectionChanged;
                project.Languages.CollectionChanged -= Languages_CollectionChanged;
                project.TranslationChanged -= project_TranslationChanged;
            }

            project = prj;

            if (project != null)
            {
                project.Translations.CollectionChanged += Translations_CollectionChanged;
                project.Languages.CollectionChanged += Languages_CollectionChanged;
                project.TranslationChanged += project_TranslationChanged;
            }

            screen = scr;

            // Runs synchronously, so the rows are already bound when the selection loop below
            // runs.
            loadLanguages();

            if (scr != null)
            {
                // With a screen set, loadTranslations turns AllowNew off, so there is no new-row
                // placeholder and every row cast below is a bound line.
                string compId = MainForm.Current.GetSelectedComponentId();
                if (!string.IsNullOrEmpty(compId))
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        if (((CTTranslationLine)row.DataBoundItem).Selector == compId)
                        {
                            row.Selected = true;
                            dataGridView.FirstDisplayedScrollingRowIndex = row.Index;
                        }
                    }
                }
                else
                {
                    foreach(DataGridViewRow row in dataGridView.Rows)
                    {
                        if(((CTTranslationLine)row.DataBoundItem).Selector == "ScreenName")
                        {
                            row.Selected = true;
                            // Any exception from scrolling is swallowed, so the row remains
                            // selected even if it cannot be scrolled into view.
                            try { dataGridView.FirstDisplayedScrollingRowIndex = row.Index; } catch(Exception) { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A changed value needs only a repaint, not a rebind; the repaint is skipped while the
        /// user has a cell open for editing.
        /// </summary>
        void project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (!isEdit || !dataGridView.IsCurrentCellInEditMode)
                Refresh();
        }

        /// <summary>
        /// A language added or removed may need a new set of columns, so the whole load runs again.
        /// </summary>
        void Languages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!isEdit || !dataGridView.IsCurrentCellInEditMode)
                loadLanguages();
        }

        /// <summary>
        /// Lines added or removed require a rebind, which is posted to run after this notification
        /// rather than during it.
        /// </summary>
        void Translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ignoreAddTranslation)
            {
                ignoreAddTranslation = false;
                return;
            }
            if (!isEdit || !dataGridView.IsCurrentCellInEditMode) loadTranslationsDelayed();
        }

        /// <summary>
        /// Detaches only when prj is the project shown here, and empties the grid by binding it to
        /// a blank BindingSource.
        /// </summary>
        public void CloseProject(CTProject prj)
        {
            if (project == prj)
            {
                project.Translations.CollectionChanged -= Translations_CollectionChanged;
                project.Languages.CollectionChanged -= Languages_CollectionChanged;
                project.TranslationChanged -= project_TranslationChanged;

                dataGridView.DataSource = new BindingSource();
            }
        }

        /// <summary>
        /// Chooses the main form's last selected screen and its parent project, falling back to the
        /// active project, then hooks the grid handlers once for the life of the window.
        /// </summary>
        private void MultiLanguageWindow_Load(object sender, EventArgs e)
        {
            screen = MainForm.Current.LastSelectedScreen;
            if (screen != null)
                project = screen.Parent;

            if (project == null)
                project = MainForm.Current.ActiveProject;

            // Columns come only from loadLanguages; with auto-generation on, binding would also
            // add a column for each public property of the line.
            dataGridView.AutoGenerateColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.AllowUserToAddRows = true;
            dataGridView.AllowUserToDeleteRows = true;

            dataGridView.CellFormatting += dataGridView_CellFormatting;
            dataGridView.CellBeginEdit += dataGridView_CellBeginEdit;
            // Write-back runs on a value change, so an edit that ends without changing anything
            // writes nothing to the model.
            dataGridView.CellValueChanged += dataGridView_CellEndEdit;

            dataGridView.CellValidating += dataGridView_CellValidating;
            dataGridView.DataBindingComplete += dataGridView_DataBindingComplete;
            dataGridView.UserDeletingRow += dataGridView_UserDeletingRow;
            dataGridView.UserAddedRow += dataGridView_UserAddedRow;
            
            loadLanguages();
        }

        /// <summary>
        /// Refreshes the header of each language column that already exists; if any language has no
        /// column, the grid's columns are rebuilt from scratch. Lines are always rebound
        /// afterwards.
        /// </summary>
        private void loadLanguages()
        {
            if(project == null)
            {
                dataGridView.DataSource = new BindingSource();
                return;
            }

            bool addColumns = false;
            foreach (CTLanguage lang in project.Languages)
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(lang.Id);
                if (culture == null)
                    continue;

                bool foundCol = false;
                foreach (DataGridViewTextBoxColumn col in dataGridView.Columns)
                {
                    if (col.Name == lang.Id)
                    {
                        foundCol = true;
                        // The default language's header gets a suffix, e.g. "French (France)
                        // [Default]".
                        col.HeaderText = culture.DisplayName + (lang.IsDefault ? " [Default]" : "");
                    }
                }

                if (!foundCol)
                    addColumns = true;

                
            }

            if(addColumns)
            {
                // Rebuilds in project language order, with Item first at width 250 and each
                // language column at width 150, named by the language id that CellFormatting and
                // write-back read.
                dataGridView.Columns.Clear();
                
                DataGridViewTextBoxColumn colItem = new DataGridViewTextBoxColumn();
                colItem.Name = "Item";
                colItem.HeaderText = "Item";
                colItem.Width = 250;
                dataGridView.Columns.Add(colItem);

                foreach (CTLanguage lang in project.Languages)
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo(lang.Id);
                    if (culture == null)
                        continue;

                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name = lang.Id;
                    col.HeaderText = culture.DisplayName;
                    col.Width = 150;
                    if (lang.IsDefault)
                        col.HeaderText = culture.DisplayName + " [Default]";

                    dataGridView.Columns.Add(col);
                }
            }

            loadTranslations();
        }

        /// <summary>
        /// Rebinds after the current event has finished, through the grid's message queue; while
        /// the window is hidden nothing is reloaded until the next load.
        /// </summary>
        void loadTranslationsDelayed()
        {
            if (!Visible)
                return;

            dataGridView.BeginInvoke(new MethodInvoker(() =>
            {
                loadTranslations();
            }));
        }

        /// <summary>
        /// Saves the current row's Item text and column, then binds a fresh BindingSource over the
        /// lines returned for the screen.
        /// </summary>
        private void loadTranslations()
        {
            if (dataGridView.CurrentCell != null && dataGridView.Columns["Item"] != null)
            {
                // Uses the formatted text, such as "Main.btnOk" in the all-screens view, because
                // DataBindingComplete compares against formatted text.
                selectedLabel = (string)dataGridView[dataGridView.Columns["Item"].Index, dataGridView.CurrentCell.RowIndex].FormattedValue;
                // When the current cell is in the Item column, selectedLanguage is left as it is,
                // which is null after the last restore.
                if (dataGridView.CurrentCell.ColumnIndex != dataGridView.Columns["Item"].Index)
                    selectedLanguage = dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex].Name;
            }

            translationLines = project.GetTranslations(screen == null ? null : screen.Id);
            var bindingSource1 = new BindingSource();
            // The handler supplies the object for each new row the grid adds.
            bindingSource1.AddingNew += new AddingNewEventHandler(binding_AddingNew);
            bindingSource1.DataSource = translationLines;
            
            bindingSource1.AllowNew = screen == null; //only allow add new if editing common screen
            dataGridView.DataSource = bindingSource1;
        }

        /// <summary>
        /// New lines always get Screen "*", which marks them as custom lines whose label may be
        /// edited and which may be deleted.
        /// </summary>
        void binding_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new CTTranslationLine() { Screen = "*" };
            ignoreAddTranslation = true;
        }

        /// <summary>
        /// Null or empty labels are rejected; any other label is valid only if it contains no
        /// character that rgxInvalidLabel matches.
        /// </summary>
        private bool IsValidLabel(string label)
        {
            if (string.IsNullOrEmpty(label))
                return false;

            return !rgxInvalidLabel.IsMatch(label);
            
        }

        /// <summary>
        /// Matches on the bracketed full selector, so label "Title" finds the line whose
        /// FullSelector is "[Title]". SingleOrDefault throws if two lines share it, and validation
        /// keeps duplicates from being entered.
        /// </summary>
        private CTTranslationLine GetExistingLabel(string label)
        {
            return translationLines.SingleOrDefault(tl => tl.FullSelector == string.Format("[{0}]", label));
        }


        /// <summary>
        /// Only runs after a full Reset with a saved label: it finds the first row whose Item text
        /// matches and makes the saved column's cell current. The saved values are cleared whether
        /// or not a row matched.
        /// </summary>
        void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset && selectedLabel != null)
            {
                int selectCol = -1;
                if (selectedLanguage == null)
                    selectCol = dataGridView.Columns["Item"].Index;
                else
                    selectCol = dataGridView.Columns[selectedLanguage].Index;

                int itemCol = dataGridView.Columns["Item"].Index;
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (selectedLabel == (string)row.Cells[itemCol].FormattedValue)
                    {
                        // Deferred until binding has finished; the captured row and column index
                        // are used then.
                        dataGridView.BeginInvoke(new MethodInvoker(() =>
                        {
                            var newCell = row.Cells[selectCol];
                            dataGridView.CurrentCell = newCell;
                        }));

                        break;
                    }

                }

                selectedLabel = null;
                selectedLanguage = null;
            }
        }


        /// <summary>
        /// Only acts on a cell that is being edited: it clears the row's error and, for the Item
        /// column, rejects an invalid or duplicate label by cancelling, which keeps the editor open
        /// with the error shown.
        /// </summary>
        void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dataGridView.IsCurrentCellInEditMode)
            {
                dataGridView.CurrentRow.ErrorText = "";
                if (e.ColumnIndex == dataGridView.Columns["Item"].Index)
                {
                    // The editor's text is checked because the cell value is not yet committed at
                    // this point.
                    if (!IsValidLabel(dataGridView.EditingControl.Text))
                    {
                        dataGridView.CurrentRow.ErrorText = "Invalid label text.\nLabel shouldn't contain special characters or spaces";
                        e.Cancel = true;
                        return;
                    }

                    var selectedLine = dataGridView.Rows[e.RowIndex].DataBoundItem as CTTranslationLine;
                    var foundLabel = GetExistingLabel(dataGridView.EditingControl.Text);
                    // Finding the row's own line is allowed, so a label can be committed
                    // unchanged.
                    if (foundLabel != null && foundLabel != selectedLine)
                    {
                        dataGridView.CurrentRow.ErrorText = "Duplicate label!";
                        e.Cancel = true;

                    }
                }
            }
        }

        /// <summary>
        /// The columns are unbound, so every displayed value is computed here from the row's line;
        /// row headers are skipped, and the new-row placeholder shows empty text.
        /// </summary>
        void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            e.FormattingApplied = true;
            var line = dataGridView.Rows[e.RowIndex].DataBoundItem as CTTranslationLine;
            if(line == null)
            {
                e.Value = "";
                return;
            }

            if (e.ColumnIndex == dataGridView.Columns["Item"].Index)
            {
                // In the all-screens view, lines tied to a screen are shown with their screen as a
                // prefix: Screen "Main" and Selector "btnOk" show "Main.btnOk", while "*" lines
                // show only the selector.
                if(screen == null)
                {
                    if (line.Screen == "*")
                        e.Value = line.Selector;
                    else
                        e.Value = string.Format("{0}.{1}", line.Screen, line.Selector);
                }
                else
                    e.Value = line.Selector;
                return;
            }
            else
            {
                var langID = dataGridView.Columns[e.ColumnIndex].Name;
                // A language cell shows the translation whose Language equals the column name, or
                // empty text when there is none.
                var translation = line.Translations.SingleOrDefault(t => t.Language == langID);
                if (translation == null)
                    e.Value = "";
                else
                    e.Value = translation.Val;
                
            }
        }

        /// <summary>
        /// On the new row, only the Item column can be edited. On a bound line, language cells can
        /// always be edited, but the Item column only on "*" lines. isEdit is set whenever the edit
        /// is allowed.
        /// </summary>
        void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                if (dataGridView.Rows[e.RowIndex].DataBoundItem == null)
                {
                    if (e.ColumnIndex != dataGridView.Columns["Item"].Index)
                        e.Cancel = true;
                    else
                        isEdit = true;
                }
                else
                {
                    if(e.ColumnIndex != dataGridView.Columns["Item"].Index)
                    {
                        isEdit = true;
                        return;
                    }
                    var line = dataGridView.Rows[e.RowIndex].DataBoundItem as CTTranslationLine;
                    if(line == null || line.Screen != "*")
                    {
                        e.Cancel = true;
                        return;
                    }
                    isEdit = true;
                    
                }
            }
        }

        /// <summary>
        /// Wired to CellValueChanged, it writes the committed value into the line: the Item column
        /// sets the selector, and a language column sets or adds that language's translation.
        /// </summary>
        void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                try
                {
                    // Mono's grid reads a cell of the row being added as empty until its edit ends,
                    // so a value committed from the editor is taken as the editor holds it.
                    var cell = dataGridView[e.ColumnIndex, e.RowIndex];
                    var val = (cell.IsInEditMode ? cell.EditedFormattedValue : cell.Value) as string;
                    // An empty value writes nothing, so a cell cannot be cleared from here; the
                    // finally block still resets isEdit.
                    if (string.IsNullOrEmpty(val)) return;


                    var translationLine = dataGridView.Rows[e.RowIndex].DataBoundItem as CTTranslationLine;

                    if (translationLine == null) return;

                    if (e.ColumnIndex == dataGridView.Columns["Item"].Index)
                    {
                        translationLine.Selector = val;
                        // Ends a pending add here: Mono's grid never ends it itself and would cancel
                        // the labelled line (and crash) when Enter moves on into the next new row.
                        ((BindingSource)dataGridView.DataSource).EndEdit();

                        //auto add missing translation for new label
                        if (translationLine.Translations.Count == 0)
                        {
                            translationLine.Translations.Add(new CTTranslation()
                                {
                                    Screen = translationLine.Screen,
                                    Selector = translationLine.Selector,
                                    Language = project.DefaultLanguage,
                                    Val = ""
                                });


                        }
                        else loadTranslationsDelayed();

                        
                    }
                    else
                    {
                        var langID = dataGridView.Columns[e.ColumnIndex].Name;
                        // Each line keeps at most one translation per language id; a second match
                        // would make SingleOrDefault throw.
                        var translation = translationLine.Translations.SingleOrDefault(t => t.Language == langID);
                        if (translation == null)
                        {
                            translationLine.Translations.Add(new CTTranslation()
                            {
                                Screen = translationLine.Screen,
                                Selector = translationLine.Selector,
                                Language = langID,
                                Val = val
                            });
                        }
                        else translation.Val = dataGridView[e.ColumnIndex, e.RowIndex].Value as string;

                        //update datagrid combo columns
                        CTComponent comp = null;
                        // Looks for the line's screen in the active project; a line whose Screen
                        // matches no project screen, such as "*", falls back to the last selected
                        // screen.
                        CTScreen scr = MainForm.Current.ActiveProject.Screens.Where(s => s.Id == translationLine.Screen).SingleOrDefault();
                        if (MainForm.Current.LastSelectedScreen != null && scr == null)
                        {
                            scr = MainForm.Current.LastSelectedScreen;
                            comp = MainForm.Current.LastSelectedScreen.GetComponentById(translationLine.Selector);
                        }
                        else if (scr != null)
                            comp = scr.GetComponentById(translationLine.Selector);

                        // The property to raise on the owning component, switched to "Columns"
                        // when the label belongs to a datagrid column.
                        string prop = "Items";

                        if (comp == null && scr != null) //label not directly associated with any component, need to get by items, columns, etc
                        {
                            // Every component is scanned and a later match replaces an earlier
                            // one, so the last owning component on the screen wins.
                            foreach (CTComponent c in scr.Components)
                            {
                                if (c is CTRadioGroup)
                                {
                                    if (((CTRadioGroup)c).Items.Select(i => i.Id).Contains(translationLine.Selector))
                                        comp = c;
                                }

                                if (c is CTCheckboxGroup)
                                {
                                    if (((CTCheckboxGroup)c).Items.Select(i => i.Id).Contains(translationLine.Selector))
                                        comp = c;
                                }

                                if (c is CTListbox)
                                {
                                    if (((CTListbox)c).Items.Select(i => i.Id).Contains(translationLine.Selector))
                                        comp = c;
                                }

                                if (c is CTDatagrid)
                                {
                                    if (((CTDatagrid)c).Columns.Select(i => i.Id).Contains(translationLine.Selector))
                                    {
                                        comp = c;
                                        prop = "Columns";
                                    }
                                }

                            }

                            // Only a component found through its items or columns gets this change
                            // raised, with empty old and new values.
                            if (comp != null)
                                comp.OnPropertyChanged(prop, "", "");
                        }
                    }
                }
                finally
                {
                    // Reset on every path, including the early returns above.
                    isEdit = false;
                }
            }
        }

        void dataGridView_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Mono's grid adds a line each time it enters the new row and once more for the row it
            // has just added, leaving the earlier one behind empty. Once the grid is done, every line
            // but the new row's that has no text yet is dropped.
            BeginInvoke(new MethodInvoker(() =>
            {
                BindingSource lines = (BindingSource)dataGridView.DataSource;
                // Starts at Count - 2 so the last line, which belongs to the new row, is kept, and
                // walks backward so removals do not shift lines not yet checked; with 5 lines it
                // checks indexes 3 down to 0.
                for (int i = lines.Count - 2; i >= 0; i--)
                    if (((CTTranslationLine)lines[i]).Translations.Count == 0)
                        lines.RemoveAt(i);
            }));
        }

        //only can remove custom ones
        void dataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Only bound lines with Screen "*" can be deleted; every other row is kept by
            // cancelling.
            var line = e.Row.DataBoundItem as CTTranslationLine;
            if (line == null)
            {
                e.Cancel = true;
                return;
            }

            if (line.Screen != "*")
            {
                e.Cancel = true;
                return;
            }

            // The line is dropped from the list here, which reloads the grid; the grid's own removal
            // is cancelled, as it would remove the line at the row's index again.
            translationLines.Remove(line);
            e.Cancel = true;
        }

        /// <summary>
        /// Detaches from the project so it no longer calls into the closed window.
        /// </summary>
        private void MultiLanguageWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(project != null)
            {
                project.Translations.CollectionChanged -= Translations_CollectionChanged;
                project.Languages.CollectionChanged -= Languages_CollectionChanged;
                project.TranslationChanged -= project_TranslationChanged;
            }
        }

        /// <summary>
        /// On Shift+Insert or Ctrl+V, pastes clipboard text as a block starting at the first
        /// selected cell: rows split on CR or LF, and cells on tabs.
        /// </summary>
        private void dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
            {
                char[] rowSplitter = { '\r', '\n' };
                char[] columnSplitter = { '\t' };
                IDataObject clipboardData = Clipboard.GetDataObject();
                string clipboardText = clipboardData == null ? null : clipboardData.GetData(DataFormats.Text) as string;
                if (clipboardText == null || dataGridView.SelectedCells.Count == 0)
                    return;
                // Empty entries are dropped, so CRLF line endings give one row each and blank
                // lines are skipped.
                string[] clipboardRows =
                     clipboardText.Split
                     (rowSplitter, StringSplitOptions.RemoveEmptyEntries);
                int selRowIndex = dataGridView.SelectedCells[0].RowIndex;
                int selColumnIndex = dataGridView.SelectedCells[0].ColumnIndex;
                // The paste runs only if every clipboard row fits: with 10 grid rows and a start
                // at row 8, two rows are pasted, but three rows paste nothing at all.
                if ((dataGridView.Rows.Count) >= (selRowIndex + clipboardRows.Length))
                {
                    for (int i = 0; i < clipboardRows.Length; i++)
                    {
                        string[] clipBoardRowValue = clipboardRows[i].Split(columnSplitter);
                        for (int j = 0; j < clipBoardRowValue.Length; j++)
                        {
                            // Values beyond the last column are dropped one by one, while the rest
                            // of the row is still pasted.
                            if (((dataGridView.ColumnCount - 1) >= (selColumnIndex + j)))
                            {
                                // A label is pasted only where it could be typed: on a custom
                                // line, valid and not another line's label.
                                var line = dataGridView.Rows[selRowIndex + i].DataBoundItem as CTTranslationLine;
                                var foundLabel = GetExistingLabel(clipBoardRowValue[j]);
                                // Other columns are always written; each assigned value raises
                                // CellValueChanged and so reaches the same write-back as a typed
                                // value.
                                if (selColumnIndex + j == dataGridView.Columns["Item"].Index && (line == null || line.Screen != "*" || !IsValidLabel(clipBoardRowValue[j]) || (foundLabel != null && foundLabel != line)))
                                    continue;
                                (dataGridView.Rows[selRowIndex + i].Cells
                                     [selColumnIndex + j]).Value = clipBoardRowValue[j];
                            }
                        }
                    }
                }
            }
        }
        
    }
}
