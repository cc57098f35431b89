/*
 * Edits the six fields of a QueryObject in a fixed-size dialog. The fields are the connection
 * string, a multi-line query, parameter names, parameter values, result variables and a
 * stored-procedure flag. The constructor copies each field into its control. Only the OK click
 * copies them back, so Cancel, Escape or closing the window leaves the stored object untouched.
 * Names, values and results are kept as the text typed; nothing here parses or checks their array
 * syntax.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// Composes the arguments of RunQuery: connection string, query, the parameter names and
    /// values and the result variables as script arrays, and whether the query is a stored
    /// procedure. OK writes them back into the query object.
    /// </summary>
    public class QueryBuilder : Form
    {
        /// <summary>
        /// Holds the object passed to the constructor; btnOK_Click writes into this field.
        /// </summary>
        private QueryObject queryObject;
        private TextBox txtConnectionString, txtQuery, txtParameterNames, txtParameterValues, txtResult;
        private CheckBox chkStoredProcedure;

        /// <summary>
        /// The ref parameter is only read, never reassigned.
        /// </summary>
        public QueryBuilder(ref QueryObject queryObject)
        {
            this.queryObject = queryObject;

            Text = "Query";
            ClientSize = new Size(520, 370);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            txtConnectionString = new TextBox() { Text = queryObject.ConnectionString, Location = new Point(130, 12), Width = 380 };
            // Lines wrap at the box width and scroll vertically. AcceptsReturn keeps Enter
            // inserting line breaks in the query.
            txtQuery = new TextBox() { Text = queryObject.QueryString, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Location = new Point(130, 42), Size = new Size(380, 150) };
            txtParameterNames = new TextBox() { Text = queryObject.ParameterNames, Location = new Point(130, 202), Width = 380 };
            txtParameterValues = new TextBox() { Text = queryObject.ParameterValues, Location = new Point(130, 232), Width = 380 };
            txtResult = new TextBox() { Text = queryObject.Result, Location = new Point(130, 262), Width = 380 };
            chkStoredProcedure = new CheckBox() { Text = "Stored procedure", Checked = queryObject.StoredProcedure, Location = new Point(130, 292), Width = 380 };
            Controls.AddRange(new Control[] { txtConnectionString, txtQuery, txtParameterNames, txtParameterValues, txtResult, chkStoredProcedure });
            Controls.Add(new Label() { Text = "Connection string:", Location = new Point(12, 15), Width = 115 });
            Controls.Add(new Label() { Text = "Query:", Location = new Point(12, 45), Width = 115 });
            Controls.Add(new Label() { Text = "Parameter names:", Location = new Point(12, 205), Width = 115 });
            Controls.Add(new Label() { Text = "Parameter values:", Location = new Point(12, 235), Width = 115 });
            Controls.Add(new Label() { Text = "Result variables:", Location = new Point(12, 265), Width = 115 });
            ToolTip tip = new ToolTip();
            // The tooltips show the expected array-literal form, but the text is stored exactly as
            // typed, null included as the word.
            tip.SetToolTip(txtParameterNames, "e.g. [\"@id\", \"@name\"], or null");
            tip.SetToolTip(txtParameterValues, "e.g. [FenreVan.Variables.id, \"text\"], or null");
            tip.SetToolTip(txtResult, "an array variable for each column, e.g. [FenreVan.Variables.ids, FenreVan.Variables.names]");

            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(354, 335) };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(435, 335) };
            // A button with a DialogResult raises Click before the modal dialog returns, so the
            // object is updated by the time the caller sees OK.
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            // No AcceptButton is set, so Enter never confirms the dialog, while Escape clicks
            // Cancel.
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // All six fields are overwritten, including ones the user did not change.
            queryObject.ConnectionString = txtConnectionString.Text;
            queryObject.QueryString = txtQuery.Text;
            queryObject.ParameterNames = txtParameterNames.Text;
            queryObject.ParameterValues = txtParameterValues.Text;
            queryObject.Result = txtResult.Text;
            queryObject.StoredProcedure = chkStoredProcedure.Checked;
        }
    }
}
