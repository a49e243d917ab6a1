/*
 * Tests the service data model: log records, queue items carrying authentication data, the queue
 * that raises an event on enqueue, and the address and delay helpers. The queue tests wait on a
 * ManualResetEvent, because the assertions may only run once the handler has drained the queue.
 * The five-second limit makes a missing event fail the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrisaZa.EZ360ControlCenterService.DataModel;
using PrisaZa.EZ360ControlCenterService.DataModel.Authentication;
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;
using PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling;
using PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers;
using PrisaZa.EZ360ControlCenterService.Interface;
using Xunit;

namespace Tests.Core
{
    public class DataModelTests
    {
        [Fact]
        public void Log_SetsLevelErrorFlagAndSource()
        {
            // The full constructor takes source, level, message and description, with a last
            // argument passed as null here. Error must follow from the Error level.
            Log error = new Log("svc", LogLevel.Error, "failed", "why", null);
            Assert.Equal(7, error.Level);
            Assert.True(error.Error);
            Assert.Equal("svc", error.Source);
            Assert.Equal(1, error.CreatedBy);

            Log info = new Log(LogLevel.Info, "ok");
            Assert.False(info.Error);
            Assert.Null(info.Source);
            Assert.Null(info.ErrorDescription);
        }

        [Fact]
        public void QueueItem_RoundTripsAuthAndAwaitingAuth()
        {
            Auth auth = new Auth(3, 2, 1, "video", "1.0") { URLAddress = "http://x", ServiceType = ServiceType.VIDEO, ServiceSuffix = "a" };
            Guid connection = Guid.NewGuid();
            QueueItem item = new QueueItem(auth, connection.ToString());
            Assert.Equal(AliveActionType.Connect, item.ActionType);
            Assert.Equal(connection, item.ConnectionGUID);
            // A blank connection string, here a single space, gives a null ConnectionGUID instead
            // of a parse error. AwaitingAuth below instead throws FormatException on text that is
            // not a GUID.
            Assert.Null(new QueueItem(auth, " ").ConnectionGUID);

            Auth back = item.GetAuth();
            // One object-array comparison checks all eight fields in a single assert. The ids come
            // back boxed as long, so the expected values must be 3L, 2L and 1L for Equals to
            // match.
            Assert.Equal(new object[] { 3L, 2L, 1L, "video", "1.0", "http://x", ServiceType.VIDEO, "a" },
                new object[] { back.SystemID, back.LocationID, back.ControllerID, back.ServiceName, back.ServiceVersion, back.URLAddress, back.ServiceType, back.ServiceSuffix });

            AwaitingAuth awaiting = item.GetAwaitingAuth();
            Assert.Equal(connection, awaiting.ConnectionGUID);
            QueueItem again = new QueueItem(new AwaitingAuth(auth, AliveActionType.Reconnect));
            Assert.Equal(AliveActionType.Reconnect, again.ActionType);
            Assert.Null(again.ConnectionGUID);
            Assert.Throws<FormatException>(() => new AwaitingAuth(auth, "not-a-guid"));
        }

        [Fact]
        public void EventQueue_RaisesOnEnqueue()
        {
            EventQueue<int> queue = new EventQueue<int>();
            List<int> taken = new List<int>();
            ManualResetEvent done = new ManualResetEvent(false);
            queue.OnEnqueue += (s, e) => { int i; while (queue.TryDequeue(out i)) taken.Add(i); done.Set(); };
            queue.Enqueue(5);
            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { 5 }, taken);
        }

        [Fact]
        public void EventQueue_RaisesAgainForAnItemAddedWhileTheHandlerHoldsTheLock()
        {
            EventQueue<int> queue = new EventQueue<int>();
            List<int> taken = new List<int>();
            ManualResetEvent done = new ManualResetEvent(false);
            queue.OnEnqueue += (s, e) =>
            {
                int i;
                while (queue.TryDequeue(out i)) taken.Add(i);
                // On the first call the handler has taken only 5. It then enqueues 6 and sleeps
                // while still inside the handler, so the test passes only if 6 reaches a second
                // handler call, which sets done.
                if (taken.Count == 1)
                {
                    // The queue is drained; 6's own task finds the lock still taken.
                    queue.Enqueue(6);
                    Thread.Sleep(500);
                }
                else done.Set();
            };
            queue.Enqueue(5);
            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { 5, 6 }, taken);
        }

        [Fact]
        public void AddressProvider_RoundRobin_SetAddressMovesToFront()
        {
            AddressProvider provider = new AddressProvider(new List<string> { "a", "b", "c" });
            Assert.Equal("a", provider.GetCurrentAddress());
            // GetNextServerAddress advances before it returns. Starting at a, the three calls give
            // b, then c, then wrap back to a.
            Assert.Equal(new[] { "b", "c", "a" }, new[] { provider.GetNextServerAddress(), provider.GetNextServerAddress(), provider.GetNextServerAddress() });
            // SetAddress moves a known address to the front, giving c, a, b. An unknown one such
            // as d is inserted at the front, giving d, c, a, b. ToString numbers them from 1 and
            // ends with a space.
            provider.SetAddress("c");
            Assert.Equal("c", provider.GetCurrentAddress());
            Assert.Equal("1. c 2. a 3. b ", provider.ToString());
            provider.SetAddress("d");
            Assert.Equal("1. d 2. c 3. a 4. b ", provider.ToString());
        }

        [Fact]
        public void DelayProvider_UsesSetDelayOnceThenComputed()
        {
            DelayProvider delay = new DelayProvider(10);
            delay.SetNextDelay(42);
            Assert.Equal(42, delay.GetDelay());
            // After the one-off value, the computed delay must equal 10000 / d + 1000 for some d
            // from 1 to 9, using integer division. d = 1 gives 11000 and d = 9 gives 1111 + 1000 =
            // 2111, the bounds of the InRange check.
            int computed = delay.GetDelay();
            Assert.InRange(computed, 2111, 11000);
            Assert.Contains(computed, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }.Select(d => 10000 / d + 1000));
        }
    }
}
