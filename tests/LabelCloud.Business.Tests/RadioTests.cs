/*
 * Tests Radio, which the tests expect to pass each notification from the container's
 * INotifyService to every decoder registered with it. SetUp builds a fresh container, registers a
 * NotifyService instance and only then creates and starts the radio, and TearDown stops it after
 * each test. The first test checks that a decoder sees only its own actionId and that nothing
 * arrives after Stop. The second checks that decoder keys ignore case for both adding and
 * removing, and that a throwing decoder does not keep a later one from being called.
 */
using System;
using System.Collections.Generic;
using LabelCloud.Business.Messages;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Common;
using Unity;

namespace LabelCloud.Business.Tests
{
    [TestFixture]
    public class RadioTests
    {
        /// <summary>
        /// Kept as a field so each test calls Notify on the same instance the container holds for
        /// INotifyService.
        /// </summary>
        NotifyService notifyService;
        Radio radio;

        [SetUp]
        public void SetUp()
        {
            var container = TestEnv.NewContainer("D01");
            notifyService = new NotifyService();
            container.RegisterInstance<INotifyService>(notifyService);
            radio = new Radio();
            radio.Start();
        }

        [TearDown]
        public void TearDown()
        {
            radio.Stop();
        }

        [Test]
        public void ServerNotice_ReachesTheDecoderRegisteredForIt_UntilStopped()
        {
            // Handles action 101 only, so the 309 message must be dropped by its own filter and
            // the count of 1 proves both delivery and filtering.
            var kickout = new ActionDecoder(101);
            radio.AddDecoder("Kickout", kickout);

            notifyService.Notify(new IgnoreCaseHashtable { { "actionId", 101 }, { "clientId", "c1" } });
            notifyService.Notify(new IgnoreCaseHashtable { { "actionId", 309 } });

            Assert.AreEqual(1, kickout.Handled.Count);
            Assert.AreEqual("c1", kickout.Handled[0].GetString("clientId"));

            // Stopping inside the test means the third Notify for 101 must leave the count at 1.
            radio.Stop();
            notifyService.Notify(new IgnoreCaseHashtable { { "actionId", 101 } });
            Assert.AreEqual(1, kickout.Handled.Count);
        }

        [Test]
        public void FailingDecoder_DoesNotStopTheOthers_AndKeysIgnoreCase()
        {
            var first = new ActionDecoder(301);
            var replacement = new ActionDecoder(301);
            var last = new ActionDecoder(301);
            radio.AddDecoder("inst-1", first);
            // Same key in other case: this replaces the first decoder, so the first receives
            // nothing.
            radio.AddDecoder("INST-1", replacement);
            radio.AddDecoder("broken", new ThrowingDecoder());
            // Added after the throwing decoder, so its count of 1 shows dispatch went on past the
            // failure.
            radio.AddDecoder("messageBox", last);
            var removed = new ActionDecoder(301);
            radio.AddDecoder("gone", removed);
            // Removal also matches the key regardless of case.
            radio.RemoveDecoder("GONE");

            notifyService.Notify(new IgnoreCaseHashtable { { "actionId", 301 } });

            Assert.AreEqual(0, first.Handled.Count);
            Assert.AreEqual(1, replacement.Handled.Count);
            Assert.AreEqual(1, last.Handled.Count);
            Assert.AreEqual(0, removed.Handled.Count);
        }

        /// <summary>Like the program's decoders (KickoutDecoder, NotifyDecoder): handles its own actionId only.</summary>
        class ActionDecoder : IDecoder
        {
            readonly int actionId;
            public readonly List<IgnoreCaseHashtable> Handled = new List<IgnoreCaseHashtable>();

            public ActionDecoder(int actionId)
            {
                this.actionId = actionId;
            }

            public void ReceiveNotify(IgnoreCaseHashtable message)
            {
                // Messages with any other actionId return before being recorded.
                if (message.GetValue<int>("actionId") != actionId) return;
                Handled.Add(message);
            }
        }

        class ThrowingDecoder : IDecoder
        {
            public void ReceiveNotify(IgnoreCaseHashtable message)
            {
                throw new InvalidOperationException("decoder failure");
            }
        }
    }
}
