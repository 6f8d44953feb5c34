/*
 * Builds the client icon from the embedded resource Logo.ico each time Logo is read.
 */
using System.Drawing;
using System.IO;

namespace Solredex.CC.AppResource.Properties
{
    /// <summary>
    ///     客户端的资源；Logo 是嵌入程序集的占位空白图标
    /// </summary>
    public static class Resources
    {
        public static Icon Logo
        {
            get
            {
                // Each read opens a new stream and creates a new Icon. GetManifestResourceStream
                // returns null when no resource has that name.
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Logo.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
