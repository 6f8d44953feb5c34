/*
 * Reads image bytes with an empty fallback and turns an icon stream into a WPF window icon.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Solredex.CC.DigitalHelper
{
    public static class ImageConvert
    {
        /// <summary>
        ///     读取图片文件的字节，读不到时返回空数组
        /// </summary>
        public static byte[] BindImageByte(string fileName)
        {
            // Any failure (a missing file, a bad path, denied access) gives a zero-length array
            // rather than null, so callers can test Length.
            try
            {
                return File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        /// <summary>
        ///     用保存了图标的流设置窗口图标
        /// </summary>
        public static void SetWindowIcon(Window window, Stream iconStream)
        {
            // Rewinds because the stream may already have been read or written. A stream that
            // cannot seek throws here.
            iconStream.Seek(0, SeekOrigin.Begin);
            // OnLoad decodes the image fully now, so the stream may be closed afterwards.
            window.Icon = BitmapFrame.Create(iconStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
