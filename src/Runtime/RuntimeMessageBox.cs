/*
 * Shows a custom message box styled by an options string of semicolon-separated key=value pairs.
 * The constructor parses the options into fields before InitializeComponent creates the controls.
 * The Load handler then applies those fields to the designer controls: icon, title, colors,
 * alignment, size and button panel. DoShow opens the form modally or modelessly according to the
 * modal option.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace FenreVan.Runtime
{
    public partial class RuntimeMessageBox : Form
    {
        public int Id;
        private string _text;
        private string _title;
        /// <summary>
        /// The icon code: -1 hides the icon, 0 is information, 1 is warning and 2 is error; any
        /// other value leaves the picture box empty.
        /// </summary>
        private int _icontype = 0;
        private bool _buttons = true;
        private bool _close = true;
        private bool _modal = false;
        private int _width = 0;
        private int _height = 0;
        /// <summary>
        /// Stays Color.Empty unless a color option is parsed; Load checks IsEmpty before applying
        /// it, and the same holds for _textcolor.
        /// </summary>
        private Color _color;
        /// <summary>
        /// Holds the complement of the color option, so color=200,100,0 stores 55,155,255.
        /// </summary>
        private Color _invertedcolor;
        private Color _textcolor;
        private ContentAlignment _textalign = ContentAlignment.MiddleLeft;
        private bool _resizable = false;
        private bool _topmost = false;

        public string Title
        {
            get { return _title; }
        }

        public string Message
        {
            get { return _text; }
            // Writes lblMessage directly, so it only works after the constructor has run
            // InitializeComponent.
            set
            {
                lblMessage.Text = value;
                _text = value;
            }
        }

        public RuntimeMessageBox(string text, string title, bool isWarning, string options)
        {
            // options must not be null. For example, "width=300; height=200;" yields three
            // entries, and the empty last one is skipped because it has no '='.
            foreach (string option in options.Split(';'))
            {
                string[] keyValue = option.Split('=');
                // Entries with no '=' or more than one are ignored. Keys are case-sensitive,
                // unknown keys do nothing, and a repeated key takes its last value.
                if (keyValue.Count() == 2)
                {
                    string key = keyValue[0].Trim();
                    string value = keyValue[1].Trim();

                    switch (key)
                    {
                        case "width":
                            this._width = setAsInt(value);
                            break;
                        case "height":
                            this._height = setAsInt(value);
                            break;
                        case "color":
                            this._color = setAsColor(value,Color.White);
                            this._invertedcolor = setAsColor(value, Color.Black, true);
                            break;
                        case "textalign":
                            this._textalign = setAlign(value);
                            break;
                        case "textcolor":
                            this._textcolor = setAsColor(value, Color.Black);
                            break;
                        case "modal":
                            this._modal = setAsBool(value);
                            break;
                        case "icon":
                            this._icontype = setAsInt(value);
                            break;
                        case "resizable":
                            this._resizable = setAsBool(value);
                            break;
                        case "topmost":
                            this._topmost = setAsBool(value);
                            break;
                        case "buttons":
                            this._buttons = setAsBool(value);
                            break;
                        case "close":
                            this._close = setAsBool(value);
                            break;

                    }

                }
            }

            this._text = text;
            this._title = title;

            // Runs after the parsing, so isWarning overrides any icon option.
            if (isWarning == true)
            {
                _icontype = 1;
            }


            // The designer code does not read the parsed fields; they take effect only in
            // MessageBox_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Matches only the exact lowercase names below; any other text gives MiddleLeft.
        /// </summary>
        private ContentAlignment setAlign(string setvalue)
        {
            var ret = ContentAlignment.MiddleLeft;
            switch (setvalue)
            {
                case "middleleft":
                    ret = ContentAlignment.MiddleLeft;
                    break;
                case "middleright":
                    ret =  ContentAlignment.MiddleRight;
                    break;
                case "middlecenter":
                    ret = ContentAlignment.MiddleCenter;
                    break;
                case "bottomleft":
                    ret = ContentAlignment.BottomLeft;
                    break;
                case "bottomright":
                    ret = ContentAlignment.BottomRight;
                    break;
                case "bottomcenter":
                    ret = ContentAlignment.BottomCenter;
                    break;
                case "topleft":
                    ret = ContentAlignment.TopLeft;
                    break;
                case "topright":
                    ret = ContentAlignment.TopRight;
                    break;
                case "topcenter":
                    ret = ContentAlignment.TopCenter;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// TryParse leaves 0 on failure, so "abc" gives 0; a width or height of 0 keeps the
        /// designer size.
        /// </summary>
        private int setAsInt(string val)
        {
            int ret = 0;
            int.TryParse(val,out ret);
            return ret;
        }

        /// <summary>
        /// Only "true", in any letter case, gives true; every other value, including garbage, gives
        /// false.
        /// </summary>
        private bool setAsBool(string val)
        {
            bool ret = false;
            var lowered = val.ToLower();
            if (lowered == "true")
            {
                ret = true;
            }
            if (lowered == "false")
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Needs exactly three comma-separated parts, or defaultColor is returned. A non-numeric
        /// part becomes 0, because TryParse overwrites the 255 on failure. Parts outside 0–255 make
        /// FromArgb throw. Example: "255,128,0" with invert gives 0,127,255.
        /// </summary>
        private Color setAsColor(string val, Color defaultColor, bool invert = false)
        {
            var ret = defaultColor;
            string[] rgb = val.Split(',');
            if (rgb.Count() == 3)
            {
                var r = 255;
                var g = 255;
                var b = 255;

                int.TryParse(rgb[0], out r);
                int.TryParse(rgb[1], out g);
                int.TryParse(rgb[2], out b);

                ret = System.Drawing.Color.FromArgb(r, g, b);
                if (invert) { ret = System.Drawing.Color.FromArgb(255 - r, 255 - g, 255 - b); }

            }
            return ret;
        }

        /// <summary>
        /// Runs when the form first loads, after the constructor, so every option field is final by
        /// then.
        /// </summary>
        private void MessageBox_Load(object sender, EventArgs e)
        {
            switch (_icontype)
            {
                case (-1):
                    imgIcon.Visible = false;
                    var bounds = this.lblMessage.Bounds;
                    // With the icon hidden, the label moves from x=85 to x=10 and widens by 75 to
                    // cover the icon's area; the designer's 187 px becomes 262.
                    this.lblMessage.SetBounds(10, bounds.Y, bounds.Width+75, bounds.Height);
                    break;
                case 0:
                    imgIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case 1:
                    imgIcon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case 2:
                    imgIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
            }
            this.Text = "FenreVan - "+_title;
            lblMessage.Text = _text;
            if (!_resizable)
            {
                // This overrides the designer's SizableToolWindow border unless resizable=true was
                // given.
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
            }
            if (!_textcolor.IsEmpty)
            {
                this.lblMessage.ForeColor = _textcolor;
            }
            if (!_color.IsEmpty)
            {
                this.BackColor = _color;
                lblMessage.BackColor = _color;
            }
            if (!_close)
            {
                // Removes the title-bar buttons, including close.
                this.ControlBox = false;
            }
            lblMessage.TextAlign = _textalign;
            // Repaints the panel semi-transparent (alpha 95), replacing the designer's opaque
            // gray.
            this.pnlBtn.BackColor = Color.FromArgb(95, 240, 240, 240);
            // Both width and height must be positive; giving only one keeps the designer size.
            if (this._width > 0 && this._height > 0)
            {
                this.Size = new System.Drawing.Size(_width, _height);
            }
            // The panel starts hidden in the designer and only becomes visible here.
            pnlBtn.Visible = _buttons;
            if (!_buttons)
            {
                var bounds = this.lblMessage.Bounds;
                var pnlBtnHeight = 40;
                // The label grows by 40 px into the freed panel area, reduced by any shortfall
                // below 83 px of form height. Example: height 70 gives totalheight -13, so the
                // label grows by 27.
                var totalheight = this.Height - 35 - (8 + pnlBtnHeight);
                if (totalheight < 0) { pnlBtnHeight -= (totalheight * -1); }
                this.lblMessage.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height+pnlBtnHeight);
            }

            
            
        }

        /// <summary>
        /// Centers the form on screen and applies the topmost option before showing it.
        /// </summary>
        public void DoShow()
        {
            
            this.StartPosition = FormStartPosition.CenterScreen;
            if (_topmost) { TopMost = true; }
            if (_modal)
            {
                // ShowDialog blocks until the box closes; the modeless branch returns at once and
                // puts focus on OK.
                ShowDialog();
            }
            else
            {
                this.Show();
                btnOK.Focus();
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
    }
}
