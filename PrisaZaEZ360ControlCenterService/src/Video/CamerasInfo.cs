/*
 * Pairs a list of CameraInfo entries with a non-nullable DataReceipient GUID.
 */
using System;
using System.Collections.Generic;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class CamerasInfo
    {
        public Guid DataReceipient { get; set; }
        public List<CameraInfo> Cameras { get; set; }
    }
}
