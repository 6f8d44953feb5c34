/*
 * Holds two settable references and no logic; both start as null.
 */
namespace Solredex.CC.MainModel
{
    /// <summary>
    ///     异步下载文件的状态：下载到哪个文件，完成后写回哪个账户
    /// </summary>
    public class AccountInfoAndFile
    {
        public AccountInfoModel AccountInfoModel { get; set; }
        public string DowanlFileName { get; set; }
    }
}
