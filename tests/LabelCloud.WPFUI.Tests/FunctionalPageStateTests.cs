using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Selvirio.Common;

namespace LabelCloud.WPFUI.Tests
{
    [TestFixture]
    public class FunctionalPageStateTests
    {
        /// <summary>
        /// A menu entry as the channel manager sends it: WinFormPage creates the screen by FullTypeName and the label
        /// controllers read the settings file from the record's FunctionRunArgs.
        /// </summary>
        [Test]
        public void ServerFunctionRecordGivesTheScreenTypeAndItsRunArguments()
        {
            var page = new FunctionalPageState(new IgnoreCaseHashtable
            {
                { "FRowID", Guid.NewGuid() },
                { "FNumber", "K3WS0001" },
                { "FCaption", "{\"zh-CN\":\"流水号标签\"}" },
                { "FOpenMode", 3 },
                { "FFullTypeName", "Selvirio.LabelCloudApp.KdMakingLabelControl, Selvirio.LabelCloudApp.KingdeeCommon|configFile=configs/making.xml|querySvr=K3wQuerySource" },
            });

            Assert.That(page.FullTypeName, Is.EqualTo("Selvirio.LabelCloudApp.KdMakingLabelControl, Selvirio.LabelCloudApp.KingdeeCommon"));
            Assert.That(page.CurrentInfo.GetValueByPath<string>("FunctionRunArgs.configFile"), Is.EqualTo("configs/making.xml"));
            Assert.That(page.FunctionRunArgs.GetString("querySvr"), Is.EqualTo("K3wQuerySource"));
            Assert.That(page.FCaption, Is.EqualTo("流水号标签"));
        }

        /// <summary>
        /// A group of the channel record lists its functions in menu order (FOrder), whatever order the server sends.
        /// </summary>
        [Test]
        public void GroupListsItsFunctionsInMenuOrder()
        {
            var group = new FunctionalGroupState(new IgnoreCaseHashtable
            {
                { "FRowID", Guid.NewGuid() },
                { "AppFuncs", new List<IgnoreCaseHashtable>
                    {
                        new IgnoreCaseHashtable { { "FNumber", "c" }, { "FOrder", 3 }, { "FFullTypeName", "C" } },
                        new IgnoreCaseHashtable { { "FNumber", "a" }, { "FOrder", 1 }, { "FFullTypeName", "A" } },
                        new IgnoreCaseHashtable { { "FNumber", "b" }, { "FOrder", 2 }, { "FFullTypeName", "B" } },
                    }
                },
            }, null);

            Assert.That(group.Functionals.Select(f => f.FNumber), Is.EqualTo(new[] { "a", "b", "c" }));
            Assert.That(group.Functionals.Select(f => f.OwnerGroup), Is.All.SameAs(group));
        }
    }
}
