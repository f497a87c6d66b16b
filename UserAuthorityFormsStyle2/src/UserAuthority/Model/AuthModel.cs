namespace UserAuthority.Model
{
    /// <summary>
    /// 菜单下的一项功能权限(如 M037 的 Reset)
    /// </summary>
    public class AuthModel
    {
        public string AuthNo { get; set; }
    }
}
