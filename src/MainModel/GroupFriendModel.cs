/*
 * Friend group with an observable member list and a display name. Only ShowGroupName raises
 * PropertyChanged, so changes to GroupID or GroupName are not announced to bindings.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solredex.CC.MainModel
{
    /// <summary>
    ///     好友分组；GroupID 为负数的是陌生人等系统分组
    /// </summary>
    public class GroupFriendModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public long? GroupID { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// The list is get-only, so members are added to this one instance. Adding members does not
        /// update ShowGroupName until TreeViewInfoHelper refreshes it.
        /// </summary>
        public ObservableCollection<AccountInfoModel> FriedList { get; } = new ObservableCollection<AccountInfoModel>();

        public string ShowGroupName
        {
            get => field;
            set
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ShowGroupName)));
            }
        }
    }
}
