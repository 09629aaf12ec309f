/*
 * Checks the data classes' rules without opening a window. It covers how DLPMessage splits its
 * text and names its type, how DLPMessageList writes itself and reads back anything, and how
 * DLPSnapshot formats its date and reason and compares. It also checks that the OCR interop
 * assembly's event provider releases its sinks when disposed. The provider test wires the provider
 * by reflection to a fake connection point that records every cookie it is asked to unadvise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Serialization.Formatters.Binary;
using QuaneLin.DLPClasses;
using Xunit;
using T = QuaneLin.DLPClasses.Constants.DLPMessageType;

namespace QuaneLin.DLP.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// When the text starts with the prefix of the first four cases followed by a name, TagText
        /// is cut at the first ':' or '(' and MessageText is what follows the ':' or ')', leading
        /// space kept. For example, "A.f() done" gives " done". If nothing follows the separator,
        /// MessageText is the whole text. With no name after the prefix, or any other start,
        /// TagText falls back to Tag and MessageText is the whole text.
        /// </summary>
        [Theory]
        [InlineData("QuaneLin.A.B: hi", "QuaneLin.A.B", " hi")]
        [InlineData("QuaneLin.A.f() done", "QuaneLin.A.f", " done")]
        [InlineData("QuaneLin.: x", "Tag", "QuaneLin.: x")]
        [InlineData("QuaneLin.A:", "QuaneLin.A", "QuaneLin.A:")]
        [InlineData("Other: x", "Tag", "Other: x")]
        public void TagTextAndMessageTextSplitAtTheFirstSeparator(string message, string tagText, string messageText)
        {
            var m = new DLPMessage { Tag = "Tag", Message = message };
            Assert.Equal(tagText, m.TagText);
            Assert.Equal(messageText, m.MessageText);
        }

        [Fact]
        public void TypeTextNamesErrorsAndWarningsAndAnythingElseInfo()
        {
            // Only Error and Warning get their own long and short names; any other type,
            // InitMessage included, reads as Info and I.
            var texts = new[] { T.Error, T.Warning, T.Info, T.InitMessage }.Select(t => new DLPMessage { Type = t }).Select(m => m.TypeText + m.TypeTextShort);
            Assert.Equal(new[] { "ErrorE", "WarningW", "InfoI", "InfoI" }, texts);
        }

        [Fact]
        public void MessageListRoundTripsAndReadsAnythingElseAsEmpty()
        {
            var stream = new MemoryStream();
            var list = new DLPMessageList();
            list.Messages.Add(new DLPMessage { SessionID = Guid.NewGuid(), Tag = "t", Type = T.Warning, Message = "m", DateTime = DateTime.Now });
            Assert.True(list.Serialise(stream));
            stream.Position = 5;
            Assert.True(list.Messages[0].Equals(new DLPMessageList(stream).Messages.Single()));

            // A stream holding some other BinaryFormatter object, such as a string or a Hashtable,
            // reads as an empty list rather than throwing, and so do bytes that hold no serialized
            // object.
            foreach (var other in new object[] { "a lone string", new Hashtable { { 1, 2 } } })
            {
                stream = new MemoryStream();
                new BinaryFormatter().Serialize(stream, other);
                Assert.Empty(new DLPMessageList(stream).Messages);
            }
            Assert.Empty(new DLPMessageList(new MemoryStream(new byte[] { 1, 2, 3 })).Messages);
        }

        [Fact]
        public void SnapshotTextsAndEquality()
        {
            var message = new DLPMessage { Message = "m" };
            // Reason 0 reads as "Error detected" and 1 as "User triggered". A snapshot from today
            // starts with "Today ", and older ones with "N day(s) ago", singular for 1.
            var snapshot = new DLPSnapshot { DateTime = DateTime.Now, Reason = 0, Description = "d", Messages = new List<DLPMessage> { message } };
            Assert.StartsWith("Today ", snapshot.DateTimeText);
            Assert.Equal("Error detected", snapshot.ReasonText);
            var days = new[] { 1, 5 }.Select(d => new DLPSnapshot { DateTime = DateTime.Now.AddDays(-d), Reason = 1 });
            Assert.Equal(new[] { "1 day ago", "5 days ago" }, days.Select(s => s.DateTimeText.Substring(0, s.DateTimeText.IndexOf(" ago") + 4)));
            Assert.Equal("User triggered", days.First().ReasonText);

            // same has a different SessionId yet is equal, so SessionId takes no part in Equals.
            // Adding a second message to same's own list, or setting that list to null, makes them
            // unequal without throwing.
            var same = new DLPSnapshot { DateTime = snapshot.DateTime, Description = "d", Messages = new List<DLPMessage> { message }, SessionId = Guid.NewGuid() };
            Assert.True(snapshot.Equals(same));
            same.Messages.Add(message);
            Assert.False(snapshot.Equals(same));
            same.Messages = null;
            Assert.False(snapshot.Equals(same));
        }

        /// <summary>
        /// Fake for the provider's connection point. It logs each cookie passed to Unadvise, and
        /// every other member throws, so any other call made during Dispose surfaces as an
        /// exception.
        /// </summary>
        sealed class ConnectionPoint : IConnectionPoint, IConnectionPointContainer
        {
            public readonly List<int> Unadvised = new List<int>();
            public void Unadvise(int dwCookie) => Unadvised.Add(dwCookie);
            public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
            public void Advise(object pUnkSink, out int pdwCookie) => throw new NotSupportedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) => throw new NotSupportedException();
        }

        [Fact]
        public void OcrEventProviderUnadvisesEverySinkWhenDisposed()
        {
            var assembly = typeof(Vs_Iris_OCR.vs_iris).Assembly;
            var point = new ConnectionPoint();
            var provider = (IDisposable)Activator.CreateInstance(assembly.GetType("Vs_Iris_OCR._IirisocrEvents_EventProvider"), point);
            var sinks = new ArrayList();
            foreach (var cookie in new[] { 5, 7 })
            {
                var sink = (Vs_Iris_OCR._IirisocrEvents_SinkHelper)Activator.CreateInstance(typeof(Vs_Iris_OCR._IirisocrEvents_SinkHelper), true);
                sink.m_dwCookie = cookie;
                sinks.Add(sink);
            }
            const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
            // The private fields are set directly, so Dispose finds a connection point and two
            // sinks with cookies 5 and 7 without any real Advise having taken place.
            provider.GetType().GetField("m_ConnectionPoint", field).SetValue(provider, point);
            provider.GetType().GetField("m_aEventSinkHelpers", field).SetValue(provider, sinks);

            provider.Dispose();
            // Dispose unadvises each sink's cookie in list order and then empties the sink list.
            Assert.Equal(new[] { 5, 7 }, point.Unadvised);
            Assert.Empty(sinks);
        }
    }
}
