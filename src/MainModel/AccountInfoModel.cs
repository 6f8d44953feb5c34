/*
 * Client-side account record that raises PropertyChanged on every property set, so bound WPF views
 * refresh. Each property keeps its value in the backing field declared by the field keyword and
 * routes its setter through Set. Unlike the web service record, it carries a Token and holds the
 * images as byte arrays. Copying from the service record by property name therefore leaves Token
 * and the three images untouched.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Solredex.CC.MainModel
{
    /// <summary>
    ///     客户端的账户信息，属性变化时通知界面（头像、名片、Logo 下载完成后刷新）
    /// </summary>
    public class AccountInfoModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the AccountID setter raises
        /// the event for "AccountID". There is no equality check: assigning the same value still
        /// notifies, and a reflection copy raises one event per copied property.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public long? AccountID { get => field; set => Set(ref field, value); }
        public string Token { get => field; set => Set(ref field, value); }
        public string UserIdentity { get => field; set => Set(ref field, value); }
        public string RealName { get => field; set => Set(ref field, value); }
        public string NickName { get => field; set => Set(ref field, value); }
        public bool? Sex { get => field; set => Set(ref field, value); }
        public int? ActiveState { get => field; set => Set(ref field, value); }
        public long? Creator { get => field; set => Set(ref field, value); }
        public string Position { get => field; set => Set(ref field, value); }
        public string Mobile { get => field; set => Set(ref field, value); }
        public string IM { get => field; set => Set(ref field, value); }
        public string PersonCountry { get => field; set => Set(ref field, value); }
        public string PersonArea { get => field; set => Set(ref field, value); }
        public string PersonCity { get => field; set => Set(ref field, value); }
        public string PersonAddress { get => field; set => Set(ref field, value); }
        public string PersonTelephone { get => field; set => Set(ref field, value); }
        public string PersonEmail { get => field; set => Set(ref field, value); }
        public string PersonHomepage { get => field; set => Set(ref field, value); }
        public string CompanyName { get => field; set => Set(ref field, value); }
        public string CompanyCountry { get => field; set => Set(ref field, value); }
        public string CompanyArea { get => field; set => Set(ref field, value); }
        public string CompanyCity { get => field; set => Set(ref field, value); }
        public string CompanyAddress { get => field; set => Set(ref field, value); }
        public string CompanyTelephone { get => field; set => Set(ref field, value); }
        public string CompanyFax { get => field; set => Set(ref field, value); }
        public string CompanyEmail { get => field; set => Set(ref field, value); }
        public string CompanyHomepage { get => field; set => Set(ref field, value); }
        public string OperatingRange { get => field; set => Set(ref field, value); }
        /// <summary>
        /// Only assigning a new array notifies. Changing bytes inside the existing array raises no
        /// event.
        /// </summary>
        public byte[] AvatorImage { get => field; set => Set(ref field, value); }
        public byte[] CardImage { get => field; set => Set(ref field, value); }
        public byte[] LogoImage { get => field; set => Set(ref field, value); }
    }
}
