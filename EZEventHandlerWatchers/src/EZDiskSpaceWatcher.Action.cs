/*
 * Turns one low-space check into handler work: ClassFactory builds the handler from
 * baseXmlElement, the disk figures are copied onto it, and its EventHandlerProcess runs on
 * actionThread, whose non-null value blocks new checks.
 */
using System.Threading;
using EZEventHandler.Handlers;
using DalroLia;

namespace EZEventHandler.Watchers
{
    public partial class EZDiskSpaceWatcher
    {
        /// <summary>
        /// Runs the disk-space handler made from this entry on its own thread. While an earlier
        /// action runs, the check is skipped.
        /// </summary>
        private void MakeAction(char discLetter, string discPath, long minFree, double actualFree)
        {
            if (actionThread != null) return;

            var discAction = ClassFactoryNamespace.ClassFactory.CreateObject(baseXmlElement) as IFEHDiscSpaceAction;
            // The as-cast makes a missing class and a class that is not a disk-space action both
            // arrive here as null.
            if (discAction == null)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "Handling class " + className + " for disk " + discPath + " not found or not a disk space action.\n" + ClassFactoryNamespace.ClassFactory.Errors);
                return;
            }

            discAction.DiscLetter = discLetter;
            discAction.DiscPath = discPath;
            discAction.MinFreeSpace = minFree;
            discAction.ActualFreeSpace = actualFree;
            // Subscribed before Start, so a handler that ends quickly cannot end unheard.
            discAction.OnEndOfHandling += action_OnEndOfHandling;
            action = discAction;
            actionThread = new Thread(discAction.EventHandlerProcess);
            actionThread.Start();
        }
    }
}
