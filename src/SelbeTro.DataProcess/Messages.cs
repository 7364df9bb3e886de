/*
 * Holds the message texts, in Chinese, that the data process actions report when they cannot run
 * for lack of parameters, context values or data, when folder, data or XML file operations fail,
 * and when image storing or data import finish.
 */
namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Messages of the data process actions.
    /// </summary>
    public class Messages
    {
        public const string ACTION_InvalidContextParameter = "上下文中的参数无效";
        public const string ACTION_UnableToRun = "无法运行";
        public const string ACTION_UnableToOperateWithoutParameters = "缺少参数，无法执行";
        public const string ACTION_UnableToFindValidData = "找不到有效的数据";
        public const string ACTION_FailedToOperateFolderException = "无法操作文件夹";
        public const string ACTION_FailedToOperateDataException = "无法处理数据";
        public const string ACTION_StoreImageFinished = "图片保存完毕";
        public const string ACTION_SourceOrDestRepositoryNotSpecified = "未指定源或目标存储";
        public const string ACTION_XmlReadException = "无法读取XML文件";
        public const string ACTION_ImportAMessProcessException = "导入数据失败";
        public const string ACTION_ImportAMessFinished = "数据导入完毕";
    }
}
