using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using NUnit.Framework;

namespace LabelCloud.WPFUI.Tests
{
    /// <summary>The pages WPF compiles into the assembly's .g.resources, read without loading WPF.</summary>
    [TestFixture]
    public class CompiledPagesTests
    {
        private static ResourceReader CompiledPages()
        {
            return new ResourceReader(Assembly.Load("LabelCloud.WPFUI").GetManifestResourceStream("LabelCloud.WPFUI.g.resources"));
        }

        /// <summary>
        /// LcResources loads its dictionaries as /LabelCloud.WPFUI;component/Themes/&lt;name&gt;.xaml, which WPF finds as the
        /// compiled page themes/&lt;name&gt;.baml (lower case) of the assembly's .g.resources.
        /// </summary>
        [Test]
        public void ThemeDictionariesAreCompiledWhereLcResourcesLoadsThem()
        {
            using (var reader = CompiledPages())
            {
                var pages = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
                Assert.That(pages, Is.SupersetOf(new[] { "imagerources", "windowsstyle", "colorbrush", "combobox", "texteditor", "scrollviewer" }
                    .Select(name => "themes/" + name + ".baml")));
            }
        }

        /// <summary>
        /// The role list's rows call the window's static commands (x:Static, which the compiled page keeps by member name)
        /// and hold the role's member list.
        /// </summary>
        [Test]
        public void RoleRowsBindTheWindowsCommandsAndHoldTheMembers()
        {
            using (var reader = CompiledPages())
            {
                reader.GetResourceData("src/rolemanagerwindow.baml", out _, out var data);
                var baml = Encoding.UTF8.GetString(data);
                Assert.That(new[] { "RoleDetailCmd", "PermissionCmd", "RoleStateCmd", "RoleDeleteCmd", "LabelCloud.WPFUI.RoleMemberControl" },
                    Has.All.Matches<string>(baml.Contains));
            }
        }
    }
}
