/*
 * Builds the toolbox when it loads by scanning the executing assembly for top-level types in the
 * FenreVan.Project.Components namespace, creating each as a CTComponent and adding a flat button
 * for the visible ones under the basic or composed heading. Each button's Tag holds the component
 * type. A click adds a new instance at 0,0 to the last selected screen; a left press then a move
 * past the system drag size starts a copy drag with a fresh instance left in
 * MainForm.Current.LastDragged.
 */
using FenreVan.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    public partial class Toolbox : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        public Toolbox()
        {
            InitializeComponent();
        }

        private void Toolbox_Load(object sender, EventArgs e)
        {
            string cNamespace = "FenreVan.Project.Components";
            List<string> names = GetClasses(cNamespace);

            // Names go in descending order; WinForms places a later-added Top-docked control above
            // earlier ones, so the buttons read alphabetically from the top.
            names.Sort();
            names.Reverse();

            foreach (string s in names)
            {
                // Every non-nested type in the namespace is created here, so each needs a public
                // parameterless constructor and must cast to CTComponent, or loading throws.
                CTComponent component = (CTComponent)Activator.CreateInstance(Type.GetType(cNamespace + "." + s));

                if (component.ToolboxVisible)
                {
                    Button button = new Button();
                    button.Tag = component.GetType();
                    button.Text = "   " + component.ToolboxCaption;
                    button.BackColor = System.Drawing.SystemColors.Control;
                    button.Dock = System.Windows.Forms.DockStyle.Top;
                    button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
                    button.FlatAppearance.BorderSize = 0;
                    button.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.InactiveCaptionText;
                    button.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                    button.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
                    button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;                  
                    button.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
                    button.Image = component.ToolboxIcon;
                    button.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
                    button.TabIndex = 8;
                    button.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                    button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
                    button.UseVisualStyleBackColor = true;

                    // A category that is neither basic nor composed puts the button in no panel.
                    if (component.ToolboxCategory == CTComponent.ToolboxType.basic)
                    {
                        panelBasicComponents.Controls.Add(button);
                    }

                    if (component.ToolboxCategory == CTComponent.ToolboxType.composed)
                    {
                        panelComposedComponents.Controls.Add(button);
                    }

                    button.Click += new EventHandler(button_Click);
                    button.MouseDown += new MouseEventHandler(button_MouseDown);
                    button.MouseUp += new MouseEventHandler(button_MouseUp);
                    button.MouseMove += new MouseEventHandler(button_MouseMove);
                }
            }
        }

        /// <summary>
        /// Set on a left press and cleared on release, so a move with the left button held out of
        /// the drag box around the press point starts a drag; a smaller move is still a click.
        /// </summary>
        bool bMouseDown = false;
        Rectangle dragBox = Rectangle.Empty;

        void button_MouseMove(object sender, MouseEventArgs e)
        {
            if (bMouseDown)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && !dragBox.Contains(e.Location))
                {
                    Button button = (Button)sender;
                    // The drag data is the button itself; the component reaches the drop side only
                    // through LastDragged.
                    CTComponent component = (CTComponent)Activator.CreateInstance((Type)((Button)sender).Tag);
                    MainForm.Current.LastDragged = component;

                    button.DoDragDrop(button, DragDropEffects.Copy);
                }
            }
        }

        void button_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                bMouseDown = false;
            }
        }

        void button_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                bMouseDown = true;
                // Centred on the press point: with a 4x4 drag size, a press at (20,10) gives a box
                // from (18,8), 4 wide and 4 high.
                dragBox = new Rectangle(e.X - SystemInformation.DragSize.Width / 2, e.Y - SystemInformation.DragSize.Height / 2, SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            AddComponent((Type)((Control)sender).Tag);
        }

        /// <summary>
        /// With no selected screen nothing happens; with X=30 and Y=40 the style becomes
        /// "top:40px;left:30px;position:absolute;".
        /// </summary>
        public void AddComponent(Type type, int X = 0, int Y = 0)
        {
            CTScreen screen = MainForm.Current.LastSelectedScreen;

            if (screen != null)
            {
                if (screen.ScreenWindow == null)
                {
                    MainForm.Current.OpenScreen(screen);
                }

                // Checked again after OpenScreen, so the insert runs only once the screen has a
                // window.
                if (screen.ScreenWindow != null)
                {
                    CTComponent component = (CTComponent)Activator.CreateInstance(type);
                    component.Parent = screen;
                    component.Id = screen.GetNewComponentId();
                    component.Style = "top:" + Y + "px;left:" + X + "px;position:absolute;";
                    screen.ScreenWindow.InsertComponent(component);
                }
            }
        }

        /// <summary>
        /// Returns only simple names of non-nested types whose namespace matches exactly, so
        /// sub-namespaces are left out and callers must prefix the namespace again.
        /// </summary>
        private static List<string> GetClasses(string nameSpace)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            List<string> classes = new List<string>();
            List<string> classNames = new List<string>();

            foreach (Type t in assembly.GetTypes())
            {
                if (t.Namespace == nameSpace && !t.IsNested)
                {
                    classes.Add(t.Name);
                }
            }

            foreach (string c in classes)
            {
                classNames.Add(c);
            }

            return classNames;
        }
    }
}
