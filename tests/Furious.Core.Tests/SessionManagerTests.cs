/*
 * Tests SessionManagerBase's login limit when no License.licx sits in Global.CurrentDirectory. A
 * nested subclass supplies the two members the base leaves open: a passport with a fresh Session
 * id, and the base's own Passports dictionary. The test expects one open session to be allowed and
 * a second login to throw InvalidLicenseException. Logging the first out must free the slot again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Furious.Authentication;
using Furious.Authorize;
using Furious.Common;
using NUnit.Framework;

namespace Furious.Core.Tests
{
    [TestFixture]
    public class SessionManagerTests
    {
        private class SessionManager : SessionManagerBase
        {
            protected override Passport CreatePassport(AuthenticationInfo authenticationInfo)
            {
                return new Passport(new Session(Guid.NewGuid()), authenticationInfo);
            }

            public override Dictionary<Guid, Passport> GetAllPassport()
            {
                return Passports;
            }
        }

        [Test]
        public void WithoutLicenceFileASecondLoginIsRefused()
        {
            // The test depends on this precondition; with a licence file present the second login
            // could succeed.
            Assert.That(File.Exists(Path.Combine(Global.CurrentDirectory, "License.licx")), Is.False);
            var manager = new SessionManager();

            Passport first = manager.Login(new AuthenticationInfo());
            Assert.That(manager.IsOnline(first.Session.SessionId), Is.True);
            Assert.Throws<InvalidLicenseException>(() => manager.Login(new AuthenticationInfo()));

            manager.Logout(first.PassportId);
            Assert.That(manager.Login(new AuthenticationInfo()), Is.Not.Null);
        }
    }
}
