namespace Mivinex.OfflineLesson.Utility.Enum
{
    /// <summary>
    /// 证书导入状态
    /// </summary>
    public enum CertStatus
    {
        Allow = 0,
        /// <summary>
        /// This shares value 0 with Allow, so ToString on 0 may give either name.
        /// </summary>
        证书生成成功 = Allow,
        未知错误 = 1,
        证书已经导入过 = 2,
        错误的证书 = 3,
        非本机证书 = 4,
        导入证书失败 = 5
    }

    /// <summary>
    /// 课程包读取状态
    /// </summary>
    public enum PackageStatus
    {
        Success = 0,
        /// <summary>
        /// Members after Success are numbered implicitly, so inserting one renumbers everything
        /// after it wherever the numbers are stored or compared.
        /// </summary>
        PackageInfoError,
        UnknownFile,
        DemoCerFailure,
        CerFailure,
        NewPackageCerFailure,
        CerDateEnd,
        CerFailurefeee,
        LesConFailure,
        MediaAccessiveError,
        FormatIllegal,
        Timeout,
        InvalidUserInfo,
        Unauthorized,
        InvalidCertContent,
        MatchFailed,
        SqlError
    }

    /// <summary>
    /// 视频类型
    /// </summary>
    public enum VideoType
    {
        VideoOther = 0,
        Adobe_flash = 1,
        ASF_Old = 2
    }

    /// <summary>
    /// 课程格式类型
    /// </summary>
    public enum VideoFormatType
    {
        Mp4 = 0,
        Flv = 1
    }

    /// <summary>
    /// 课程窗体类型
    /// </summary>
    public enum LessonFormType
    {
        Video = 0,
        Book = 1
    }
}
