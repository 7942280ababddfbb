namespace PrineLin.DradeVio.CardView
{
    /// <summary>
    /// 用于显示的数据集必须继承的接口
    /// </summary>
    public interface ICardItem
    {
        /// <summary>
        /// 是否创建
        /// </summary>
        bool IsCreate { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        bool IsSelected { get; set; }
    }
}
