using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using NUnit.Framework;

namespace LabelCloud.WPFUI.Tests
{
    [TestFixture]
    public class RoleManagerWindowTests
    {
        /// <summary>
        /// The role list's rows call the window's static commands (x:Static, which the compiled page keeps by member name)
        /// and hold the role's member list.
        /// </summary>
        [Test]
        public void RoleRowsBindTheWindowsCommandsAndHoldTheMembers()
        {
            var assembly = Assembly.Load("LabelCloud.WPFUI");
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("LabelCloud.WPFUI.g.resources")))
            {
                reader.GetResourceData("src/rolemanagerwindow.baml", out _, out var data);
                var baml = Encoding.UTF8.GetString(data);
                Assert.That(new[] { "RoleDetailCmd", "PermissionCmd", "RoleStateCmd", "RoleDeleteCmd", "LabelCloud.WPFUI.RoleMemberControl" },
                    Has.All.Matches<string>(baml.Contains));
            }
        }
    }
}
