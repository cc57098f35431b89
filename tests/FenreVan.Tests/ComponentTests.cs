using System.Linq;
using FenreVan.Project;
using FenreVan.Project.Components;
using Xunit;

namespace FenreVan.Tests
{
    public class ComponentTests
    {
        private const string Page =
            "<html><head></head><body id=\"s1\"><div id=\"content\">{0}</div></body></html>";

        private const string Button =
            "<div id=\"Component1\" class=\"component CTButton\" data-role=\"CTButton\" style=\"top:5px;left:10px;position:absolute;\">" +
            "<input type=\"button\" style=\"\" value=\"OK\" /></div>";

        private const string RadioGroup =
            "<div id=\"Component1\" class=\"component CTRadioGroup\" data-role=\"CTRadioGroup\" style=\"\">" +
            "<div class=\"caption\">Pick</div>" +
            "<div class=\"item\" style=\"\"><input isvisible=\"True\" type=\"radio\" value=\"1\" id=\"Component1_1\" name=\"Component1\" data-role=\"CTRadioButton\" style=\"\" /><label for=\"Component1_1\">Yes</label></div>" +
            "</div>";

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
            CTScreen screen = NewScreen(Button + Button);

            CTButton button = Assert.IsType<CTButton>(Assert.Single(screen.Components));
            Assert.Equal("Component1", button.Id);
            Assert.Equal("top:5px;left:10px;position:absolute;", button.Style);
            Assert.Equal("OK", screen.Parent.GetDefaultComponentTranslation("s1", "Component1"));
        }

        [Fact]
        public void PropertyChangeRewritesTheComponentDiv()
        {
            CTScreen screen = NewScreen(Button);

            ((CTButton)screen.Components[0]).MainElementStyle = "color:red;";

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
            screen.Parent.SetComponentTranslation("s1", "Component1_1", "Ja", "nl");
            CTRadioGroup group = (CTRadioGroup)screen.Components[0];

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

            label.Id = "NameLabel";

            Assert.Equal("NameLabel", label.Id);
            Assert.Equal("Name", label.DefaultLabel);
        }
    }
}
