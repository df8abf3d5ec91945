using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using NUnit.Framework;

namespace LabelCloud.WPFUI.Tests
{
    [TestFixture]
    public class ThemeResourcesTests
    {
        /// <summary>
        /// LcResources loads its dictionaries as /LabelCloud.WPFUI;component/Themes/&lt;name&gt;.xaml, which WPF finds as the
        /// compiled page themes/&lt;name&gt;.baml (lower case) of the assembly's .g.resources.
        /// </summary>
        [Test]
        public void ThemeDictionariesAreCompiledWhereLcResourcesLoadsThem()
        {
            var assembly = Assembly.Load("LabelCloud.WPFUI");
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("LabelCloud.WPFUI.g.resources")))
            {
                var pages = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
                Assert.That(pages, Is.SupersetOf(new[] { "imagerources", "windowsstyle", "colorbrush", "combobox", "texteditor", "scrollviewer" }
                    .Select(name => "themes/" + name + ".baml")));
            }
        }
    }
}
