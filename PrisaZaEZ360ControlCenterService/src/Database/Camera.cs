/*
 * Row shape for a camera: numeric ID and nullable GUID, owning controller and model IDs, IP and
 * port, stream and audio flags, a status character and created/modified audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class Camera
    {
        public long CameraID { get; set; }

        /// <summary>
        /// Nullable, so a row can exist without a GUID.
        /// </summary>
        public Guid? CameraGUID { get; set; }

        public string Name { get; set; }

        public string DisplayAs { get; set; }

        public long ControllerID { get; set; }

        /// <summary>
        /// A short here, while Video.CameraInfo.Number is an int.
        /// </summary>
        public short Number { get; set; }

        public long ModelID { get; set; }

        public string IP { get; set; }

        public int Port { get; set; }

        public bool VideoHQ { get; set; }

        public bool VideoLQ { get; set; }

        public bool Audio { get; set; }

        public short AudioChannel { get; set; }

        public string UUID { get; set; }

        public bool Is360 { get; set; }

        public char Status { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long ModifiedBy { get; set; }
    }
}
