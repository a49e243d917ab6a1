/*
 * Watches free space on one logical disk by polling WMI on a timer and calls MakeAction when the
 * free megabytes reach or drop below a configured minimum. The constructor only keeps the XML tag.
 * SetUp parses it through LoadXML, then starts a check timer counted in minutes and an alive timer
 * that logs a heartbeat. SetDown stops both timers and detaches their handlers.
 */
using System;
using System.Management;
using System.Timers;
using System.Xml;
using System.Xml.Linq;
using EldeTro.Extenstions;
using EZEventHandler.Handlers;
using DalroLia;

namespace EZEventHandler.Watchers
{
    /// <summary>
    ///     Watcher detecting when the disk space goes under a threshold
    /// </summary>
    public partial class EZDiskSpaceWatcher : IEventWatcher
    {
        public static readonly Logger LOGGER = Logger.Instance;

        /// <summary>
        /// Kept from construction until SetUp, so the attributes are parsed only when the watcher
        /// is started.
        /// </summary>
        private readonly XmlNode baseXmlElement;

        /// <summary>
        /// Both this field and actionThread are reset to null together by action_OnEndOfHandling.
        /// </summary>
        private IFEHBaseAction action;
        private System.Threading.Thread actionThread;


        /// <summary>
        /// Held in milliseconds. Unless AliveInterval is set, the heartbeat timer uses int.MaxValue
        /// ms, about 24.8 days.
        /// </summary>
        private int aliveInterval = int.MaxValue;
        private Timer aliveTimer;
        private int checkInterval;

        private Timer checkTimer;
        private string className;
        private char diskLetter;
        private double minFreeSpace;
        private string name;

        public EZDiskSpaceWatcher(XElement node)
        {
            baseXmlElement = node.AsXmlNode();
        }


        public int AliveInterval
        {
            get { return aliveInterval; }
            // The setter takes seconds but stores milliseconds, and the getter returns
            // milliseconds: setting 30 stores 30000 and reads back 30000.
            set { aliveInterval = 1000*value; }
        }


        public string Name
        {
            get { return name; }
        }


        #region IEventWatcher Members

        public void SetDown()
        {
            // The null checks let SetDown run before SetUp, or after a SetUp whose LoadXML threw
            // before any timer was created.
            if (checkTimer != null)
            {
                checkTimer.Stop();
                checkTimer.Elapsed -= checkTimer_Elapsed;
            }
            if (aliveTimer != null)
            {
                aliveTimer.Stop();
                aliveTimer.Elapsed -= aliveTimer_Elapsed;
            }
            LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "Set down: " + Name);
        }


        public void SetUp()
        {
            LoadXML(baseXmlElement);

            // CheckInterval is in minutes, so CheckInterval="5" gives a 300000 ms timer.
            checkTimer = new Timer(checkInterval*60000d);
            checkTimer.Elapsed += checkTimer_Elapsed;
            checkTimer.Start();


            // AliveInterval already returns milliseconds, so it is passed through unconverted.
            aliveTimer = new Timer(AliveInterval);
            aliveTimer.Elapsed += aliveTimer_Elapsed;
            aliveTimer.Start();


            LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "Set up: " + Name);
        }

        #endregion

        private void AliveNotification()
        {
            LOGGER.Log(Logger.ALERT_ALIVE, "ezEventHandler", Name);
        }


        /// <summary>
        /// The attributes are read in order. When a required one is missing or fails to parse, the
        /// exception is logged and rethrown, so SetUp fails and the disk is not watched.
        /// </summary>
        private void LoadXML(XmlNode node)
        {
            //load config infos
            if (node.Name.ToUpper() == "DISKSPACE")
            {
                // Name is optional and gets a placeholder text when absent. DiskLetter keeps only
                // its first character, so "C:" and "C" both give C.
                try
                {
                    //Name
                    if (node.Attributes["Name"] != null)
                        name = node.Attributes["Name"].Value;
                    else
                        name = "('Name' argument missing in this disk space watcher tag)";

                    //DiskLetter
                    if (node.Attributes["DiskLetter"] != null)
                        diskLetter = node.Attributes["DiskLetter"].Value[0];
                    else
                        throw new Exception("'DiskLetter' argument is missing for disk space watcher. Disk space will not be watched.");

                    //Class
                    if (node.Attributes["Class"] != null)
                        className = node.Attributes["Class"].Value;
                    else
                        throw new Exception("'Class' argument missing for disk space to watch (disk " + diskLetter + ":\\) !\nDisk space will not be watched.");

                    //CheckInterval
                    if (node.Attributes["CheckInterval"] != null)
                        checkInterval = int.Parse(node.Attributes["CheckInterval"].Value);
                    else
                        throw new Exception("'CheckInterval' argument is missing for disk space watcher. Disk space will not be watched.");

                    //MinFreeSpace
                    if (node.Attributes["MinFreeSpace"] != null)
                        minFreeSpace = double.Parse(node.Attributes["MinFreeSpace"].Value);
                    else
                        throw new Exception("'MinFreeSpace' argument is missing for disk space watcher. Disk space will not be watched.");
                }
                catch (Exception e)
                {
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Once handling ends, clearing both references leaves the watcher with no action in
        /// progress.
        /// </summary>
        private void action_OnEndOfHandling()
        {
            actionThread = null;
            action = null;
        }


        #region Event handlers

        private void aliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            AliveNotification();
        }


        private void checkTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on thread-pool threads, so a slow WMI query could
            // overlap the next tick. The lock makes checks run one at a time.
            lock (this)
            {
                // Builds a WMI object path such as win32_logicaldisk.deviceid="C:", and Get loads
                // that instance's current properties.
                var disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + diskLetter + ":\"");
                disk.Get();

                var freeBytes = (ulong) disk["FreeSpace"];


                //Convertir bytes en MO
                var freeSpace = freeBytes/1048576D;

                // Dividing by 1048576 (2^20) gives mebibytes, so MinFreeSpace uses that unit. For
                // example, 524288000 free bytes is 500, which triggers with MinFreeSpace="500"
                // because the test includes equality.
                if (freeSpace <= minFreeSpace)
                {
                    // The threshold is truncated to a long when passed. A MinFreeSpace of 500.9 is
                    // sent as 500, even though the comparison above used 500.9.
                    MakeAction(diskLetter, diskLetter + @":\", (long) minFreeSpace, freeSpace);
                }
            }
        }

        #endregion
    }
}
