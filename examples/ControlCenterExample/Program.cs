using System;
using System.Collections.Generic;
using PrisaZa.EZ360ControlCenterService.DataModel.Authentication;
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;
using PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling;
using PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers;
using PrisaZa.EZ360ControlCenterService.Interface;

namespace ControlCenterExample
{
    /// <summary>
    /// Example use of the control-center data model and its client helpers.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // A service logs in: the login becomes a queue item and back, and is cached by service type.
            Auth auth = new Auth(1, 2, 3, "VideoService", "1.4") { ServiceType = ServiceType.VIDEO };
            QueueItem item = new QueueItem(auth, Guid.NewGuid().ToString());
            Console.WriteLine("Queue item: {0} {1} v{2}, connection {3}", item.ActionType, item.ServiceName, item.ServiceVersion, item.ConnectionGUID);
            ServiceCache cache = new ServiceCache(item);
            Console.WriteLine("Service cache: {0} type id {1}", cache.Name, cache.ServiceTypeID);

            Log log = new Log("Example", LogLevel.Error, "Camera offline", "timeout", item.ConnectionGUID);
            Console.WriteLine("Log: level {0}, error {1}, source {2}", log.Level, log.Error, log.Source);

            // A client fails over between servers and waits before it reconnects.
            AddressProvider addresses = new AddressProvider(new List<string> { "ws://127.0.0.1:8081", "ws://127.0.0.1:8082" });
            Console.WriteLine("Current server: {0}, next: {1}", addresses.GetCurrentAddress(), addresses.GetNextServerAddress());
            addresses.SetAddress("ws://127.0.0.1:8083");
            Console.WriteLine("Servers: {0}", addresses);
            DelayProvider delay = new DelayProvider(10);
            delay.SetNextDelay(500);
            Console.WriteLine("Reconnect delays: {0} ms, then {1} ms", delay.GetDelay(), delay.GetDelay());
        }
    }
}
