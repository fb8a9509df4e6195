/*
 * Panel kinds; HavePupupUIShow counts only Popup.
 */
namespace Project.Framework
{
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum EUIType
    {
        Fixed,
        Popup,
        CellPanel,
        MessageBox,
    }
}
