/*
 * Formats a group's display name as its name followed by its member count in parentheses.
 */
using Solredex.CC.MainModel;

namespace Solredex.CC.AppStaticHelper
{
    public static class TreeViewInfoHelper
    {
        /// <summary>
        ///     刷新分组显示的名称：分组名和其中的好友数
        /// </summary>
        public static void RefreshShowGroupName(GroupFriendModel group)
        {
            // For example, "我的好友" with three friends gives "我的好友(3)".
            group.ShowGroupName = string.Format("{0}({1})", group.GroupName, group.FriedList.Count);
        }
    }
}
