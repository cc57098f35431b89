/*
 * Tests for how screen components come from a screen's markup and go back into it. Each test
 * builds a project with a default English and a Dutch language and a screen s1 whose Html wraps
 * the given component markup in a content div. They then check parsing, the rewriting of markup
 * after a property changes, duplication, renaming and the reading back of quoted values. Texts are
 * looked up on the project by screen id and component id, so several tests check that a text
 * follows a component whose id changes. Reparsed writes a component's generated markup into its
 * Html and parses it again.
 */
using System.Linq;
using FenreVan.Project;
using FenreVan.Project.Components;
using Xunit;

namespace FenreVan.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// String.Format in NewScreen puts the component markup in the {0} slot. The body id
        /// matches the screen Id s1 that the translation lookups use.
        /// </summary>
        private const string Page =
            "<html><head></head><body id=\"s1\"><div id=\"content\">{0}</div></body></html>";

        /// <summary>
        /// The style attribute holds the position that the tests expect back as Style, and the
        /// value attribute holds OK, which is expected as the default-language text.
        /// </summary>
        private const string Button =
            "<div id=\"Component1\" class=\"component CTButton\" data-role=\"CTButton\" style=\"top:5px;left:10px;position:absolute;\">" +
            "<input type=\"button\" style=\"\" value=\"OK\" /></div>";

        /// <summary>
        /// A group with the caption Pick and one radio item, Component1_1, labelled Yes. The item
        /// id is the group id plus _1, the form that the duplicate test expects to be renumbered.
        /// </summary>
        private const string RadioGroup =
            "<div id=\"Component1\" class=\"component CTRadioGroup\" data-role=\"CTRadioGroup\" style=\"\">" +
            "<div class=\"caption\">Pick</div>" +
            "<div class=\"item\" style=\"\"><input isvisible=\"True\" type=\"radio\" value=\"1\" id=\"Component1_1\" name=\"Component1\" data-role=\"CTRadioButton\" style=\"\" /><label for=\"Component1_1\">Yes</label></div>" +
            "</div>";

        /// <summary>
        /// Html is set last, after the screen has its parent, its id and its place in
        /// project.Screens, because the tests read Components and translations through the project
        /// by screen id s1.
        /// </summary>
        private static CTScreen NewScreen(string content)
        {
            CTProject project = new CTProject();
            project.Languages.Add(new CTLanguage() { Id = "en", IsDefault = true });
            project.Languages.Add(new CTLanguage() { Id = "nl" });
            CTScreen screen = new CTScreen() { Parent = project };
            screen.Id = "s1";
            project.Screens.Add(screen);
            screen.Html = string.Format(Page, content);
            return screen;
        }

        [Fact]
        public void ScreenMarkupBecomesComponentsOncePerId()
        {
            // Two copies of Button give two divs with the same id, Component1, and Assert.Single
            // then requires that only one component comes out.
            CTScreen screen = NewScreen(Button + Button);

            CTButton button = Assert.IsType<CTButton>(Assert.Single(screen.Components));
            Assert.Equal("Component1", button.Id);
            Assert.Equal("top:5px;left:10px;position:absolute;", button.Style);
            // The value attribute OK is stored as the default-language text under screen s1 and
            // component Component1.
            Assert.Equal("OK", screen.Parent.GetDefaultComponentTranslation("s1", "Component1"));
        }

        [Fact]
        public void PropertyChangeRewritesTheComponentDiv()
        {
            CTScreen screen = NewScreen(Button);

            ((CTButton)screen.Components[0]).MainElementStyle = "color:red;";

            // After the style change, Html must carry no XML declaration or namespace. Reading it
            // back must give one button whose new MainElementStyle sits beside the unchanged
            // position Style and label.
            Assert.DoesNotContain("xmlns", screen.Html);
            Assert.DoesNotContain("<?xml", screen.Html);
            CTButton button = Assert.IsType<CTButton>(Assert.Single(screen.Components));
            Assert.Equal("color:red;", button.MainElementStyle);
            Assert.Equal("top:5px;left:10px;position:absolute;", button.Style);
            Assert.Equal("OK", button.DefaultLabel);
        }

        [Fact]
        public void DuplicateGetsNewIdsAndTexts()
        {
            CTScreen screen = NewScreen(RadioGroup);
            // The Dutch text is set on the item id so that the test can check the copy carries it
            // over under the item's new id.
            screen.Parent.SetComponentTranslation("s1", "Component1_1", "Ja", "nl");
            CTRadioGroup group = (CTRadioGroup)screen.Components[0];

            // The copy takes the next number, Component2, and its item becomes Component2_1, while
            // the original item keeps Component1_1.
            CTRadioGroup copy = Assert.IsType<CTRadioGroup>(group.Duplicate("", true, null));

            Assert.Equal("Component2", copy.Id);
            Assert.Equal("Component2_1", Assert.Single(copy.Items).Id);
            Assert.Equal("Pick", screen.Parent.GetDefaultComponentTranslation("s1", "Component2"));
            Assert.Equal("Ja", screen.Parent.GetComponentTranslation("s1", "Component2_1", "nl"));
            Assert.Equal("Component1_1", group.Items[0].Id);
        }

        [Fact]
        public void NewVariableChoiceAddsAProjectVariable()
        {
            CTScreen screen = NewScreen("");
            // With var_1 taken, choosing New * is expected to add var_2 as a string variable and
            // store that name in the field.
            screen.Parent.Variables.Add(new CTVariable() { Name = "var_1" });
            CTTextfield field = new CTTextfield() { Parent = screen };

            field.Variable = "New *";

            Assert.Equal("var_2", field.Variable);
            Assert.Contains(screen.Parent.Variables, v => v.Name == "var_2" && v.VariableType == (int)CTVariable.VarType.String);
        }

        [Fact]
        public void RenamedComponentKeepsItsText()
        {
            CTScreen screen = NewScreen("");
            CTLabel label = new CTLabel() { Parent = screen, Id = "Component1" };
            label.DefaultLabel = "Name";

            // The text was stored under Component1, so after the rename to NameLabel it must still
            // be found under the new id.
            label.Id = "NameLabel";

            Assert.Equal("NameLabel", label.Id);
            Assert.Equal("Name", label.DefaultLabel);
        }

        /// <summary>The component is written out as the screen holds it and read back from there.</summary>
        private static T Reparsed<T>(T comp) where T : CTComponent
        {
            // Html is replaced by the generated element's OuterHtml before ParseHTML, so every
            // property read afterwards comes from the markup alone. The same object is returned so
            // that a call can be nested in an assertion.
            comp.Html = comp.GenerateHTML().OuterHtml;
            comp.ParseHTML();
            return comp;
        }

        [Fact]
        public void QuotesInTextsValuesAndStylesComeBackFromTheMarkup()
        {
            // A double quote inside a style value, and later inside texts and values, must survive
            // being written into an attribute and parsed back.
            const string style = "font-family:\"Times New Roman\";";
            CTScreen screen = NewScreen(Button);
            ((CTButton)screen.Components[0]).DefaultLabel = "Say \"hi\" & go";
            ((CTButton)screen.Components[0]).MainElementStyle = style;
            Assert.Equal("Say \"hi\" & go", screen.Parent.GetDefaultComponentTranslation("s1", "Component1"));
            Assert.Equal(style, screen.Components[0].MainElementStyle);

            CTTextfield field = Reparsed(new CTTextfield() { Parent = screen, Id = "Field", DefaultLabel = "6\" pipe", MainElementStyle = style });
            Assert.Equal("6\" pipe", field.DefaultLabel);
            Assert.Equal(style, field.MainElementStyle);
            CTDateTime date = Reparsed(new CTDateTime() { Parent = screen, Id = "Date", DefaultLabel = "\"today\"", MainElementStyle = style });
            Assert.Equal("\"today\"", date.DefaultLabel);
            Assert.Equal(style, date.MainElementStyle);

            // Each of these components gets its class name as Id and only the quoted style, which
            // is checked after one round trip.
            foreach (CTComponent other in new CTComponent[] { new CTLabel(), new CTTextarea(), new CTLink(), new CTIframe(), new CTImage() })
            {
                other.Parent = screen;
                other.Id = other.GetType().Name;
                other.MainElementStyle = style;
                Assert.Equal(style, Reparsed(other).MainElementStyle);
            }

            // The groups and the list each get one child whose value and style hold quotes, and
            // the grid gets one column with the quoted style. Each child is added with a Parent
            // but no Id.
            CTRadioGroup radios = new CTRadioGroup() { Parent = screen, Id = "Radios", MainElementStyle = style };
            radios.Items.Add(new CTRadioButton() { Parent = screen });
            radios.Items[0].Val = "a\"b";
            radios.Items[0].MainElementStyle = style;
            CTCheckboxGroup checks = new CTCheckboxGroup() { Parent = screen, Id = "Checks", MainElementStyle = style };
            checks.Items.Add(new CTCheckBox() { Parent = screen });
            checks.Items[0].Val = "a\"b";
            checks.Items[0].MainElementStyle = style;
            CTListbox list = new CTListbox() { Parent = screen, Id = "List", MainElementStyle = style };
            list.Items.Add(new CTOption() { Parent = screen });
            list.Items[0].Val = "a\"b";
            list.Items[0].MainElementStyle = style;
            CTDatagrid grid = new CTDatagrid() { Parent = screen, Id = "Grid" };
            grid.Columns.Add(new CTDatagridColumn() { Parent = screen });
            grid.Columns[0].MainElementStyle = style;
            // read back twice, as a parse of a component that holds its items already
            for (int i = 0; i < 2; i++)
            {
                Reparsed(radios);
                Reparsed(checks);
                Reparsed(list);
                Reparsed(grid);
            }
            // After two round trips each container must still hold exactly one child, so a second
            // parse must not add to the items it already has.
            Assert.Equal(style, radios.MainElementStyle);
            Assert.Equal("a\"b", Assert.Single(radios.Items).Val);
            Assert.Equal(style, radios.Items[0].MainElementStyle);
            Assert.Equal(style, checks.MainElementStyle);
            Assert.Equal("a\"b", Assert.Single(checks.Items).Val);
            Assert.Equal(style, checks.Items[0].MainElementStyle);
            Assert.Equal(style, list.MainElementStyle);
            Assert.Equal("a\"b", Assert.Single(list.Items).Val);
            Assert.Equal(style, list.Items[0].MainElementStyle);
            Assert.Equal(style, Assert.Single(grid.Columns).MainElementStyle);
        }

        [Fact]
        public void NewItemsOfAGroupWhoseIdHoldsAnUnderscoreGetIdsOfTheirOwn()
        {
            CTScreen screen = NewScreen("");
            // Each container id contains an underscore. Items added without an Id must get the
            // whole container id with _1 and _2 appended, in the order they were added.
            CTRadioGroup radios = new CTRadioGroup() { Parent = screen, Id = "q_radios" };
            CTCheckboxGroup checks = new CTCheckboxGroup() { Parent = screen, Id = "q_checks" };
            CTListbox list = new CTListbox() { Parent = screen, Id = "q_list" };
            CTDatagrid grid = new CTDatagrid() { Parent = screen, Id = "q_grid" };
            for (int i = 0; i < 2; i++)
            {
                radios.Items.Add(new CTRadioButton() { Parent = screen });
                checks.Items.Add(new CTCheckBox() { Parent = screen });
                list.Items.Add(new CTOption() { Parent = screen });
                grid.Columns.Add(new CTDatagridColumn() { Parent = screen });
            }
            Assert.Equal(new[] { "q_radios_1", "q_radios_2" }, radios.Items.Select(i => i.Id));
            Assert.Equal(new[] { "q_checks_1", "q_checks_2" }, checks.Items.Select(i => i.Id));
            Assert.Equal(new[] { "q_list_1", "q_list_2" }, list.Items.Select(i => i.Id));
            Assert.Equal(new[] { "q_grid_1", "q_grid_2" }, grid.Columns.Select(i => i.Id));
        }
    }
}
