/*
 * Checks that BasicFormatter, used through IFormatter, turns a Request and a Response into bytes
 * and back without losing their contents. The request carries a service key, a MethodDescriptor
 * for IRecordService.Save and one IgnoreCaseHashtable argument. After the round trip, the
 * descriptor must resolve to the same MethodInfo, keys must still match in any letter case, and a
 * DBNull entry must come back as DBNull.Value. The response wraps the same record and must come
 * back with no exception.
 */
using System;
using Furious;
using Furious.Common;
using Furious.Communication;
using NUnit.Framework;

namespace Furious.Core.Tests
{
    /// <summary>
    /// Gives MethodDescriptor a real method to describe and resolve; no class in these tests
    /// implements it.
    /// </summary>
    public interface IRecordService
    {
        IgnoreCaseHashtable Save(IgnoreCaseHashtable record);
    }

    [TestFixture]
    public class FormatterTests
    {
        [Test]
        public void RequestAndResponseWithHashtableRoundTrip()
        {
            IFormatter formatter = new BasicFormatter();
            var record = new IgnoreCaseHashtable { { "FErpType", 1 }, { "FParentErpID", DBNull.Value } };

            var request = new Request("Erp", null, new MethodDescriptor(typeof(IRecordService).GetMethod("Save")), new object[] { record });
            var requestBack = (Request)formatter.ToObject(formatter.ToBytes(request));
            var argument = (IgnoreCaseHashtable)requestBack.Arguments[0];
            Assert.That(requestBack.ServiceKey, Is.EqualTo("Erp"));
            Assert.That(requestBack.MethodDescriptor.GetMethod(typeof(IRecordService)), Is.EqualTo(typeof(IRecordService).GetMethod("Save")));
            Assert.That(argument["ferptype"], Is.EqualTo(1));
            // DBNull.Value is compared by value, so the formatter must keep it as DBNull rather
            // than turning it into null.
            Assert.That(argument["FPARENTERPID"], Is.EqualTo(DBNull.Value));

            var responseBack = (Response)formatter.ToObject(formatter.ToBytes(new Response(record)));
            var value = (IgnoreCaseHashtable)responseBack.ReturnValue;
            Assert.That(value.GetValue<int>("FERPTYPE"), Is.EqualTo(1));
            Assert.That(responseBack.Exception, Is.Null);
        }
    }
}
