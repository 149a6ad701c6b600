namespace Mivinex.OfflineLesson.UpdateLib
{
    /// <summary>
    /// 检测结果
    /// </summary>
    public class Result
    {
        /// <summary>
        /// 强制更新
        /// </summary>
        public bool Flag { get; set; }

        /// <summary>
        /// 下载链接
        /// </summary>
        public string Url { get; set; }
    }
}
