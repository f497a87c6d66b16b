/*
 * Carries one user's fingerprint record: user number, template text and notes.
 */
namespace UserAuthority.Model
{
    /// <summary>
    /// 用户指纹
    /// </summary>
    public class UserFingerModel
    {
        public string UserNo { get; set; }
        public string FingerTemplate { get; set; }
        public string Notes { get; set; }
    }
}
