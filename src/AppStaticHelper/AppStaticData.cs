/*
 * Holds client-wide static state. The host sets the logged-in user and the friend groups. The file
 * server address is read from settings on each access. Three default images are loaded from the
 * embedded Blank.png when the type initializes.
 */
using Solredex.CC.MainModel;
using Solredex.CC.SearchContact.Properties;
using System.Collections.ObjectModel;
using System.IO;

namespace Solredex.CC.AppStaticHelper
{
    /// <summary>
    ///     客户端的全局数据：当前用户、好友分组、文件服务器地址和默认图片
    /// </summary>
    public static class AppStaticData
    {
        /// <summary>
        ///     当前登录的用户（由宿主程序在登录后设置）
        /// </summary>
        public static AccountInfoModel CurrentUserInfo { get; set; }

        /// <summary>
        ///     好友分组，第一个是默认分组
        /// </summary>
        public static ObservableCollection<GroupFriendModel> GroupFriendList { get; set; } = new ObservableCollection<GroupFriendModel>();

        /// <summary>
        ///     文件服务器地址，头像、名片、Logo 从这里下载
        /// </summary>
        public static string commonfile
        {
            get { return Settings.Default.commonfile; }
        }

        /// <summary>
        /// Each property calls ReadBlankImage separately, so each holds its own array, and changing
        /// one leaves the others unchanged.
        /// </summary>
        public static byte[] DefaultAvatorImage { get; } = ReadBlankImage();
        public static byte[] DefaultCardImage { get; } = ReadBlankImage();
        public static byte[] DefaultLogoImage { get; } = ReadBlankImage();

        private static byte[] ReadBlankImage()
        {
            // If Blank.png is not embedded, the stream is null and CopyTo throws. Because this
            // runs in static initialization, the first use of AppStaticData then fails with a
            // TypeInitializationException.
            using (Stream stream = typeof(AppStaticData).Assembly.GetManifestResourceStream("Blank.png"))
            using (MemoryStream bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
