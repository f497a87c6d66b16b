namespace AutoScale.UserControls
{
    /// <summary>
    /// The menu bar of the older screens (M0402, M0804, manualscale): the rights-driven menu of
    /// ucMenu3 under the name those screens use.
    /// </summary>
    public class ucMenu : ucMenu3
    {
    }
}
