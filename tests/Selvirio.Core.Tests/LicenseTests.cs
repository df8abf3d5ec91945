/*
 * Tests Global.GetCurrLicense in a temporary directory that holds a copy of the core assembly.
 * SetUp records the current directory and then writes the temp path into Global's private static
 * currentDirectory field through reflection. TearDown restores the recorded value before deleting
 * the folder, so later tests see the original directory.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using Selvirio.Common;

namespace Selvirio.Core.Tests
{
    /// <summary>RuntimeCheck reads license.lic from Global.CurrentDirectory; the tests point that at a temp dir.</summary>
    [TestFixture]
    public class LicenseTests
    {
        /// <summary>
        /// If this private field is renamed, GetField returns null and SetUp fails on SetValue.
        /// </summary>
        private static readonly FieldInfo CurrentDirectoryField = typeof(Global).GetField("currentDirectory", BindingFlags.NonPublic | BindingFlags.Static);
        private string savedDirectory;
        private string tempDir;

        [SetUp]
        public void SetUp()
        {
            savedDirectory = Global.CurrentDirectory;
            tempDir = Path.Combine(Path.GetTempPath(), "selvirio-core-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDir);
            // The default license takes its dates from this copy's last write time.
            File.Copy(typeof(Global).Assembly.Location, Path.Combine(tempDir, "Selvirio.Core.dll"));
            CurrentDirectoryField.SetValue(null, tempDir);
        }

        [TearDown]
        public void TearDown()
        {
            CurrentDirectoryField.SetValue(null, savedDirectory);
            Directory.Delete(tempDir, true);
        }

        [Test]
        public void WithoutLicenseFileTheDefaultGrantIsOneMonthOnThisMachine()
        {
            var written = File.GetLastWriteTime(Path.Combine(tempDir, "Selvirio.Core.dll"));

            var license = Global.GetCurrLicense();

            // The start date is the write time itself, while the end date drops the time of day
            // and then adds one month.
            Assert.AreEqual(written, license.StartDate);
            Assert.AreEqual(written.Date.AddMonths(1), license.EndDate);
            Assert.AreEqual(5, license.MaxProtocol);
            Assert.AreEqual(Global.GetMachineCode(), license.MachineCode);
        }

        [Test]
        public void ALicenseFileThatCannotBeVerifiedIsRefused()
        {
            // The XML is well formed, but its signature parts cannot be verified. GetCurrLicense
            // must therefore throw rather than fall back to the default grant.
            File.WriteAllText(Path.Combine(tempDir, "license.lic"),
                "<license><activeDate value='2020010120991231'>00AB</activeDate>" +
                "<machineCode value='" + Global.GetMachineCode() + "'>00CD</machineCode>" +
                "<maxProtocol value='999'>00EF</maxProtocol><summary>0102</summary></license>");

            Assert.Catch<Exception>(() => Global.GetCurrLicense());
        }
    }
}
