namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// 套管Model
    /// </summary>
    public class ConduitModel
    {

        /// <summary>
        /// 胶筒编码
        /// </summary>
        private string conduitNo;

        /// <summary>
        /// 胶筒编码
        /// </summary>
        public string ConduitNo
        {
            // Sleeve model: it holds the tube's code and serial number, its bucket, line, and the
            // matching spacer's code and serial number, with no checks on any field.
            get { return conduitNo; }
            set { conduitNo = value; }
        }

        /// <summary>
        /// 胶筒序号
        /// </summary>
        private int conduitSerialNo;

        /// <summary>
        /// 胶筒序号
        /// </summary>
        public int ConduitSerialNo
        {
            get { return conduitSerialNo; }
            set { conduitSerialNo = value; }
        }

        /// <summary>
        /// 桶号
        /// </summary>
        private string bucketNo;
        /// <summary>
        /// 桶号
        /// </summary>
        public string BucketNo
        {
            get { return bucketNo; }
            set { bucketNo = value; }
        }


        /// <summary>
        /// 线号:1-23
        /// </summary>
        private int lineNO;

        /// <summary>
        /// 线号:1-23
        /// </summary>
        public int LineNO
        {
            get { return lineNO; }
            set { lineNO = value; }
        }


        /// <summary>
        /// 隔套编码
        /// </summary>
        private string scaleConduitNo;
        /// <summary>
        /// 隔套编码
        /// </summary>
        public string ScaleConduitNo
        {
            // The spacer code and serial number are kept apart from the tube's, so the two must be
            // set separately.
            get { return scaleConduitNo; }
            set { scaleConduitNo = value; }
        }

        /// <summary>
        /// 隔套序号
        /// </summary>
        private int scaleConduitSerialNo;
        /// <summary>
        /// 隔套序号
        /// </summary>
        public int ScaleConduitSerialNo
        {
            get { return scaleConduitSerialNo; }
            set { scaleConduitSerialNo = value; }
        }
    }
}
