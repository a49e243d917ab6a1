/*
 * Deletes files when a disk runs low. The constructor reads the entry's paths, masks and time
 * filter once and throws on any missing or malformed part. EventHandlerProcess then lists each
 * existing path with every mask, removes duplicates, applies the time filter and deletes the files
 * one by one. Failures there are logged rather than thrown, and EndOfHandling is signalled last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using EldeTro;
using EZEventHandler.Handlers;
using ClassFactoryNamespace;

namespace FEHDefaultPlugins
{
  /// <summary>
  /// A handler for low disk space: deletes the files that the DiskSpace element's PathList,
  /// FileMaskList and TimeFilter (as ConfigBuilder writes them) select.
  ///
  /// Input: DiskSpace element
  /// Output: deleted files
  /// </summary>
  [ClassName("DiskCleanup")]
  public class DiskCleanup : FEHDiscSpaceAction
  {
    #region FIELDS

    // Path value and whether its sub-folders are searched too.
    private readonly List<KeyValuePair<string, bool>> _paths = new List<KeyValuePair<string, bool>>();

    /// <summary>
    /// True only when FileMaskList has Use="true"; _masks then holds its Mask values, and with no
    /// FileMask children no file matches.
    /// </summary>
    private readonly bool _useMasks;
    private readonly List<string> _masks = new List<string>();

    /// <summary>
    /// Set only when TimeFilter has Use="true"; _span and _last are read only in that case.
    /// </summary>
    private readonly bool _useTime;
    private readonly TimeSpan _span;
    // LAST selects the files written within the span, OLDERS the ones written before it.
    private readonly bool _last;
    #endregion

    #region CONSTRUCTORS
    public DiskCleanup(XmlNode baseXmlElement)
    {
      XmlNode pathList = baseXmlElement.SelectSingleNode("PathList");
      if (pathList == null)
        throw new Exception("'PathList' element is missing");

      foreach (XmlNode path in pathList.SelectNodes("Path"))
      {
        if (path.Attributes["PathValue"] == null)
          throw new Exception("'PathValue' attribute is missing");
        // SearchTree is optional and defaults to false; a value other than true or false makes
        // bool.Parse throw, and the whole entry fails.
        bool searchTree = path.Attributes["SearchTree"] != null && bool.Parse(path.Attributes["SearchTree"].Value);
        _paths.Add(new KeyValuePair<string, bool>(path.Attributes["PathValue"].Value, searchTree));
      }

      XmlNode maskList = baseXmlElement.SelectSingleNode("FileMaskList");
      if (maskList != null && maskList.Attributes["Use"] != null && bool.Parse(maskList.Attributes["Use"].Value))
      {
        _useMasks = true;
        foreach (XmlNode mask in maskList.SelectNodes("FileMask"))
        {
          if (mask.Attributes["Mask"] == null)
            throw new Exception("'Mask' attribute is missing");
          _masks.Add(mask.Attributes["Mask"].Value);
        }
      }

      XmlNode time = baseXmlElement.SelectSingleNode("TimeFilter");
      if (time != null && time.Attributes["Use"] != null && bool.Parse(time.Attributes["Use"].Value))
      {
        _useTime = true;
        try
        {
          // Example: SpanDays 1, SpanHours 2 and SpanMinutes 30 give a span of one day and 2:30
          // hours.
          _span = new TimeSpan(int.Parse(time.Attributes["SpanDays"].Value), int.Parse(time.Attributes["SpanHours"].Value),
                               int.Parse(time.Attributes["SpanMinutes"].Value), 0);
        }
        catch (Exception ex)
        {
          throw new Exception("'TimeFilter' span attributes are missing or not proper integer values", ex);
        }
        if (time.Attributes["Mode"] == null)
          throw new Exception("'TimeFilter' 'Mode' attribute is missing");
        // The compare ignores case, and any Mode other than LAST, not only OLDERS, selects the
        // older files.
        _last = time.Attributes["Mode"].Value.ToUpper() == "LAST";
      }
    }
    #endregion

    #region METHODS

    public override void EventHandlerProcess()
    {
      try
      {
        Logging.Log(this, "Disk " + DiscPath + " has " + ActualFreeSpace + " MB free, minimum " + MinFreeSpace + " MB: cleaning up.");
        foreach (KeyValuePair<string, bool> path in _paths)
        {
          if (!Directory.Exists(path.Key))
          {
            Logging.LogWarning(this, "Path " + path.Key + " does not exist.");
            continue;
          }
          SearchOption option = path.Value ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
          var files = new List<string>();
          // Without masks every file is listed through the single mask *.
          foreach (string mask in _useMasks ? _masks : new List<string> { "*" })
          {
            foreach (string file in Directory.GetFiles(path.Key, mask, option))
            {
              // A file matched by two masks, such as *.log and a*, is kept once, so it is not
              // deleted twice.
              if (!files.Contains(file))
                files.Add(file);
            }
          }

          DateTime now = DateTime.Now;
          foreach (string file in files)
          {
            // A file is skipped when its age falls on the other side of the span from the mode:
            // with LAST and a 1-day span, a file written 3 days ago gives false != true and is
            // skipped.
            if (_useTime && ((now - File.GetLastWriteTime(file)) <= _span) != _last)
              continue;
            // Each delete has its own catch, so a file that cannot be deleted is logged and the
            // remaining files are still tried.
            try
            {
              File.Delete(file);
              Logging.Log(this, "Deleted " + file);
            }
            catch (Exception ex)
            {
              Logging.LogError(this, ex);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Logging.LogError(this, ex);
      }
      finally
      {
        // In finally, so the end event fires even when listing a path throws.
        EndOfHandling();
      }
    }
    #endregion
  }
}
