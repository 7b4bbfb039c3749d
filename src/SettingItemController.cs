namespace Draterex
{
    /// <summary>
    /// Adds nothing to the generated routing of SettingItemControllerBase.
    /// </summary>
    public class SettingItemController : SettingItemControllerBase
    {
    }
}
