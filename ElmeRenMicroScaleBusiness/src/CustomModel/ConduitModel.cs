/*
 * Holds one conduit's identifiers: conduit number and serial, bucket, line, and matching scale
 * conduit number and serial.
 */
namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class ConduitModel
    {
        public string ConduitNo { get; set; }
        public int ConduitSerialNo { get; set; }
        public string BucketNo { get; set; }
        public int LineNo { get; set; }
        public string ScaleConduitNo { get; set; }
        public int ScaleConduitSerialNo { get; set; }
    }
}
