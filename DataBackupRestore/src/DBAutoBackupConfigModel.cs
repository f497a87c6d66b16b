/*
 * Holds the automatic-backup settings as plain values: whether it is on, how and when it runs, the
 * local target folder, an optional network share with its credentials, and a retention period in
 * weeks. Every property only reads or writes its backing field, with no checks, conversions or
 * links between fields, so unset values stay at 0, false or null.
 */
namespace DataBackupRestore
{
    public class DBAutoBackupConfigModel
    {
        /// <summary>
        /// 自动备份策略设置
        /// </summary>
        private int _id;   //ID
        private bool _AutoBackup;   //开启
        /// <summary>
        /// The class accepts any string here; it defines no set of allowed strategy values.
        /// </summary>
        private string _ScaleType;  //策略执行方式
        /// <summary>
        /// 备份时间
        /// </summary>
        private string _BackupTime;  //备份时间    
        private string _BackupPath;  //备份路径
        /// <summary>
        /// The class does not tie this flag to the Network* fields below, so those fields keep
        /// whatever they hold even when it is false.
        /// </summary>
        private bool _NetworkStorage;  //网络储存
        private string _NetworkRootPath;  //路径
        private string _NetworkSubPath;  //  子路径
        private string _NetworkUserName;  //用户名
        private string _NetworkPwd;  //密码
        /// <summary>
        /// An int with no range check, so zero or negative counts are kept as given.
        /// </summary>
        private int _DeleteFileWeeks;  // 删除文件之前的周数

        /// <summary>
        /// The only lowercase property name; it is returned unchanged from its field.
        /// </summary>
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public bool AutoBackup
        {
            get
            {
                return _AutoBackup;
            }
            set
            {
                _AutoBackup = value;
            }
        }
        public string ScaleType
        {
            get
            {
                return _ScaleType;
            }
            set
            {
                _ScaleType = value;
            }
        }
        public string BackupTime
        {
            get
            {
                return _BackupTime;
            }
            set
            {
                _BackupTime = value;
            }
        }   //备份时间   
        public string BackupPath
        {
            get
            {
                return _BackupPath;
            }
            set
            {
                _BackupPath = value;
            }
        }
        public bool NetworkStorage
        {
            get
            {
                return _NetworkStorage;
            }
            set
            {
                _NetworkStorage = value;
            }
        }
        public string NetworkRootPath
        {
            get
            {
                return _NetworkRootPath;
            }
            set
            {
                _NetworkRootPath = value;
            }
        }
        public string NetworkSubPath
        {
            get
            {
                return _NetworkSubPath;
            }
            set
            {
                _NetworkSubPath = value;
            }
        }
        public string NetworkUserName
        {
            get
            {
                return _NetworkUserName;
            }
            set
            {
                _NetworkUserName = value;
            }
        }
        public string NetworkPwd
        {
            get
            {
                return _NetworkPwd;
            }
            set
            {
                _NetworkPwd = value;
            }
        }
        /// <summary>
        /// 删除文件之前的周数
        /// </summary>
        public int DeleteFileWeeks
        {
            get
            {
                return _DeleteFileWeeks;
            }
            set
            {
                // Any int is stored as is, with no limit or rounding.
                _DeleteFileWeeks = value;
            }
        }
    }
}
